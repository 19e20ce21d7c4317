/*
 * Loads and saves Tagezeile rows through the Tagezeile select query and adds the rules around
 * them. After loading, it sets captions and default values. The SetDefaultValue callback is false
 * for Datum, #Tätigkeitsart and columns beginning with #Mitarbeiter. Before each save it walks the
 * added and modified rows and asks the Tagezeilen list's Tagestamm details to set Soll hours for
 * each row's day and employee. It also saves a Vorgang for each newly added row.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auftrag.Tagezeile.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Tagezeile.Dal
{
    public class TagezeileRepository : DataRowItemRepository<TagezeileItem, ITagezeileItem>
    {
        private readonly Lazy<Windows.Forms.Controls.TagezeileListe> tagezeileListe;
        private readonly IGEObüroParameter geobüroParameter;

        public TagezeileRepository(IDbConnector connector,
                                   [KeyFilter(ViewTypes.Tagezeile)]ISelectQuery query,
                                   Lazy<Windows.Forms.Controls.TagezeileListe> tagezeileListe,
                                   IGEObüroParameter geobüroParameter) : base(connector, query)
        {
            AutoDefaultValues = true;
            SetDefaultValue = SetDefaultValueForColumns;
            // Saving runs TagezeileRepository_Saving, which reaches the Tagezeilen list only then,
            // through its Lazy.
            Saving += TagezeileRepository_Saving;

            this.tagezeileListe = tagezeileListe;
            this.geobüroParameter = geobüroParameter;


        }

        private void TagezeileRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
        {
            foreach (DataRow row in DataTable.Rows)
            {
                // Deleted rows are skipped because their current values can no longer be read, and
                // unchanged rows need nothing.
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Unchanged) continue;

                TagestammDetailRespository tagestamm = tagezeileListe.Value.TagebuchDetails;

                SetTagestammSollstunden(tagestamm, row);

                if (row.RowState == DataRowState.Added)
                    tagezeileListe.Value.SaveVorgang(row);
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            DataTable.Columns["_Ist#Dauer"].Caption = "Stunden (geleistet)";
            DataTable.Columns["Soll#Dauer"].Caption = "Stunden (abzurechnen)";

            DataTable.Columns["Start_Uhrzeit"].Caption = "Von";
            DataTable.Columns["#Rechnungsdaten"].Caption = "Ansatz";
            DataTable.Columns["#Artikelstamm"].Caption = "Leistung";

            DataTable.Columns["_Ist#Dauer"].DefaultValue = 0;
            DataTable.Columns["_Kosten"].DefaultValue = 0;

            // With no positive MitarbeiterID the column keeps its existing default.
            if(geobüroParameter.MitarbeiterID > 0)
            {
            DataTable.Columns["#Mitarbeiter"].DefaultValue= geobüroParameter.MitarbeiterID;

            }
        }

        /// <summary>
        /// Wenn das Datum nicht in der Vergangenheit liegt oder noch kein Eintrag in der Tagestamm-Tabelle vorhanden ist, dann wird der Soll-Wert gesetzt.
        /// </summary>
        private void SetTagestammSollstunden(TagestammDetailRespository tagestamm, DataRow row)
        {
            var datum = (DateTime)row["Datum"];
            var mitarbeiterId = (int)row["#Mitarbeiter"];

            // Example: a row dated yesterday whose day already has a Tagestamm entry is skipped. A
            // row dated today or later, or a day without an entry, gets its Soll set. Both casts
            // need Datum and #Mitarbeiter filled, because DBNull there makes them throw.
            if (datum >= DateTime.Today || !tagestamm.Exist(datum, mitarbeiterId))
            {
                tagestamm.SetSollFor(datum, mitarbeiterId);
            }
        }

        private bool SetDefaultValueForColumns(DataRow row, DataColumn column)
        {
            // Returns false for Datum, #Tätigkeitsart and every column starting with #Mitarbeiter,
            // which includes #Mitarbeitergruppe#abrechnen_als. Returns true for all other columns.
            return column.ColumnName != "Datum" &&
                  !column.ColumnName.StartsWith("#Mitarbeiter") &&
                   column.ColumnName != "#Tätigkeitsart";
        }

        
    }
}
