/*
 * Loads and saves Bemerkung rows, filling defaults on load and stamping rows just before saving.
 * OnLoaded gives new rows the load time as Datum, kind 1 and the current user as editor. The
 * Saving handler then goes over every row of the table. On modified rows last saved by another
 * user, it sets the editor to the current user while editor editing is switched off. On added rows
 * whose Datum still equals the column default, it puts in the save time.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Bemerkung
{
    public class BemerkungRepository : DataTableRepository
    {
        private readonly IGEObüroParameter parameter;
        private readonly Func<bool> getBearbeiterBemerkungEnabled;

        public BemerkungRepository(IDbConnector connector, [KeyFilter(ViewTypes.Bemerkung)]ISelectQuery query, IGEObüroParameter parameter, Func<bool> getBearbeiterBemerkungEnabled) : base(connector, query)
        {
            this.parameter = parameter;
            this.getBearbeiterBemerkungEnabled = getBearbeiterBemerkungEnabled;

            Saving += BemerkungRepository_Saving;
        }

        private void BemerkungRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
        {
            foreach (DataRow row in DataTable.Rows)
            {
                // IsCurrentUser reads the Original version, which Modified rows have. The RowState
                // test comes first, so && never reaches that read for Added rows.
                if (row.RowState == DataRowState.Modified && !IsCurrentUser(row) && !getBearbeiterBemerkungEnabled())
                {
                    row["#Benutzer#Bearbeiter"] = parameter.UserID;
                }

                if (row.RowState == DataRowState.Added && IsDefaultDate(row))
                {
                    row["Datum"] = DateTime.Now;
                }
            }
        }

        private bool IsDefaultDate(DataRow row)
        {
            // This compares against the column default set in OnLoaded. So an added row whose date
            // the user never touched is recognised and restamped.
            return row["Datum"].Equals(row.Table.Columns["Datum"].DefaultValue);
        }

        private bool IsCurrentUser(DataRow row)
        {
            return row["#Benutzer#Bearbeiter", DataRowVersion.Original].Equals(parameter.UserID);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // The default is fixed at load time, so a row added much later first carries the load
            // time until Saving replaces it.
            DataTable.Columns["Datum"].DefaultValue = DateTime.Now;
            DataTable.Columns["#Bemerkungsart"].Caption = "Art";
            DataTable.Columns["#Bemerkungsart"].DefaultValue = 1;
            DataTable.Columns["#Benutzer#Bearbeiter"].DefaultValue = parameter.UserID;
        }
    }
}
