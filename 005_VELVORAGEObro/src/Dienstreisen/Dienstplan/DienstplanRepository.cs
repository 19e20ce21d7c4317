/*
 * Loads the roster table and adds DateTime columns Beginn and Ende, which are filled after each
 * load from the real-valued times _BeginnReal and _EndeReal.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    public class DienstplanRepository : DataTableRepository
    {
        public const string TableNameDienstplan = "Dienstplan";

        public DienstplanRepository(IDbConnector connector, ISelectQuery query) : base(connector, query)
        {
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            DataTable.Columns["#Kraftfahrzeug"].Caption = "Kfz";
            // Added at initialization so every later load finds the columns to fill.
            DataTable.Columns.Add("Beginn", typeof(System.DateTime));
            DataTable.Columns.Add("Ende", typeof(System.DateTime));
        }


        protected override void OnLoaded()
        {
            base.OnLoaded();

            foreach (DataRow row in DataTable.Rows)
            {
                SetUhrzeit(row, "_BeginnReal", "Beginn");
                SetUhrzeit(row, "_EndeReal", "Ende");
            }
        }

        private void SetUhrzeit(DataRow row, string spaltenNameReal, string spaltenNameDateTime)
        {
            // The as cast gives null for DBNull or for any value not stored as a float, such as a
            // boxed double, and the cell then gets DBNull. Otherwise the time is converted with
            // DateTime.MinValue as the base date.
            var uhrzeit = row[spaltenNameReal] as float?;
            row[spaltenNameDateTime] = uhrzeit.HasValue ? VELVORA.Core.TimeConverter.ToDateTime(System.DateTime.MinValue, uhrzeit.Value) : System.DBNull.Value;
        }
    }
}
