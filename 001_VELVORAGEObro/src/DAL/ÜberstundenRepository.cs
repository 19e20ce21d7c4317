/*
 * Loads overtime rows through ÜberstundenQuery. When they are saved, each row is passed to the
 * payroll export and the payout is then subtracted from the balance. After loading, PersonalNr and
 * #Mitarbeiter are locked, while Ausbezahlen and Überstunden stay editable.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL
{
    public class ÜberstundenRepository : DataRowItemRepository<ÜberstundenItem, IÜberstundenItem>
    {
        private readonly ILohnExport lohnExport;
        private readonly ILohnart lohnArt;

        public ÜberstundenRepository(IDbConnector connector, ÜberstundenQuery query, ILohnExport lohnExport, ILohnart lohnArt) : base(connector, query)
        {
            this.lohnExport = lohnExport;
            this.lohnArt = lohnArt;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            dataTable.Columns[nameof(ÜberstundenItem.PersonalNr)].ReadOnly = true;
            dataTable.Columns["#Mitarbeiter"].ReadOnly = true;
            dataTable.Columns[nameof(ÜberstundenItem.Ausbezahlen)].ReadOnly = false;
            dataTable.Columns[nameof(ÜberstundenItem.Überstunden)].ReadOnly = false;
        }

        protected override void OnSaving(OleDbDataAdapter adapter)
        {
            base.OnSaving(adapter);
            // The export must run first, because CalcSaldoÜberstunden resets Ausbezahlen to zero.
            // In this order the export still receives each row with its payout filled in.
            ExportLohnDaten();
            CalcSaldoÜberstunden();
        }

        private void ExportLohnDaten()
        {
            foreach (DataRow row in DataTable.Rows)
            {
                // Each row is handed over together with the _AusgewertetBis date computed by the
                // query.
                lohnExport.ExportPersonalzeile(row, (DateTime)row["_AusgewertetBis"], lohnArt);
            }
        }

        private void CalcSaldoÜberstunden()
        {
            foreach (DataRow row in DataTable.Rows)
            {
                // Example: a balance of 20 with 5 paid out becomes 15, and Ausbezahlen goes back
                // to 0.
                row["Überstunden"] = (double)row["Überstunden"] - Convert.ToDouble(row[nameof(ÜberstundenItem.Ausbezahlen)]);
                row["Ausbezahlen"] = 0;
            }
        }
    }
}
