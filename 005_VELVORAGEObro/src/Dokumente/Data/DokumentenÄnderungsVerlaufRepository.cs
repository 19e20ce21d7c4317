/*
 * Loads the document change history without schema. After each load it adds display columns filled
 * from the raw ID, status and document columns.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Dokumente.Data
{
    /// <summary>
    /// Repository for <see cref="DokumentenVerlaufItem"/>
    /// </summary>
    public class DokumentenÄnderungsVerlaufRepository : DataRowItemRepository<DokumentenVerlaufItem, IDokumentenVerlaufItem>
    {
        #region Constructors

        /// <inheritdoc />
        public DokumentenÄnderungsVerlaufRepository(IDbConnector connector, DokumentenÄnderungsVerlaufQuery query) : base(connector, query)
        {
            LoadWithSchema = false;          
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void OnLoaded()
        {
            // Once Status exists, the extra columns have already been added, so a table that has
            // them does not get them a second time.
            if (!dataTable.Columns.Contains("Status"))
            {
                dataTable.Columns.Add("Verlauf-Id", typeof(int)).SetOrdinal(0);
                dataTable.Columns.Add("Dokument-Id", typeof(int)).SetOrdinal(3);

                dataTable.Columns.Add("Status", typeof(string)).SetOrdinal(6);
            }

            foreach (DataRow row in dataTable.Rows)
            {
                row["Verlauf-Id"] = (GEObüro.Contracts.Dokumente.DokumentStatus)row["Id"];
                row["Status"] = (GEObüro.Contracts.Dokumente.DokumentStatus)row["#Status"];
                row["Dokument-Id"] = (GEObüro.Contracts.Dokumente.DokumentStatus)row["#Dokument"];
            }

            // Accepting changes resets the row states, so the copied values are not treated as
            // pending edits.
            dataTable.AcceptChanges();

            base.OnLoaded();
        }

        #endregion
    }
}
