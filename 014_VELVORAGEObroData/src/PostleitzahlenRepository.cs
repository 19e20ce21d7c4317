/*
 * Loads postcode data through a PostleitzahlenQuery and gives the result columns readable
 * captions.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class PostleitzahlenRepository : DataTableRepository
    {
        public PostleitzahlenRepository(IDbConnector connector, PostleitzahlenQuery query)
            : base(connector, query)
        {

        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Each named column must exist in the loaded table, because the DataTable column
            // indexer returns null for an unknown name.
            this.DataTable.Columns["ORT_NAME"].Caption = @"Ort";
            this.DataTable.Columns["ORTSTEIL_NAME"].Caption = @"Ortsteil";
            this.DataTable.Columns["POSTLEITZAHL"].Caption = @"PLZ";
            this.DataTable.Columns["STRASSE_NAME"].Caption = @"Straße";
            this.DataTable.Columns["LAT"].Caption = @"Rechtswert";
            this.DataTable.Columns["LON"].Caption = @"Hochwert";
        }
    }
}
