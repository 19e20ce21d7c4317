/*
 * Loads monitor rows through the given select query. Once the table exists, it moves the filter
 * and info columns to the front in a fixed order before base initialization runs.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Dokumente.Data
{
    /// <summary>
    /// Repository for <see cref="DokumentMonitorItem"/>
    /// </summary>
    public class DokumentMonitorRepository : DataRowItemRepository<DokumentMonitorItem, IDokumentMonitorItem>
    {
        public DokumentMonitorRepository(IDbConnector connector, ISelectQuery select) : base(connector, select)
        {
        }

        /// <inheritdoc />
        protected override void OnInitialized()
        {
            // Ordinals are set from 0 upward, so each move shifts only columns not yet placed.
            // Every named column must be present in the loaded table.
            DataTable.Columns["Überwachung_aktiv"].SetOrdinal(0);
            DataTable.Columns["#Dokument"].SetOrdinal(1);
            DataTable.Columns["#Auftrag"].SetOrdinal(2);
            DataTable.Columns["#Adresse"].SetOrdinal(3);
            DataTable.Columns["#Vorgangsart"].SetOrdinal(4);
            DataTable.Columns["Frist"].SetOrdinal(5);
            DataTable.Columns["Korrespondenznr"].SetOrdinal(6);
            DataTable.Columns["Datum"].SetOrdinal(7);
            DataTable.Columns["Computer"].SetOrdinal(8);
            DataTable.Columns["Vorhanden"].SetOrdinal(9);

            base.OnInitialized();
        }
    }
}
