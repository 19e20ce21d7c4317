/*
 * Loads the Bemerkungen table through the keyed query, sets column defaults on load and adjusts
 * rows just before they are saved. The Datum default is the load time. This lets the Saving
 * handler recognise an untouched date on a new row and replace it with the save time. When the
 * Bearbeiter setting is off, a modified row whose original Bearbeiter is not the current user is
 * reassigned to the current user.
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

        public BemerkungRepository(IDbConnector connector, [KeyFilter(ViewTypes.GBBemerkungenAuftrag)] ISelectQuery query, IGEObüroParameter parameter, Func<bool> getBearbeiterBemerkungEnabled) : base(connector, query)
        {
            this.parameter = parameter;
            this.getBearbeiterBemerkungEnabled = getBearbeiterBemerkungEnabled;
            Saving += BemerkungRepository_Saving;
        }

        private void BemerkungRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
        {
            foreach (DataRow row in DataTable.Rows)
            {
                // RowState is tested first, so IsCurrentUser reads the Original version only on
                // modified rows. Added rows have no Original version.
                if (row.RowState == DataRowState.Modified
                    && !IsCurrentUser(row)
                    && !getBearbeiterBemerkungEnabled.Invoke())
                {
                    row["#Benutzer#Bearbeiter"] = parameter.UserID;
                }

                if (row.RowState == DataRowState.Added
                    && IsDefaultDate(row))
                {
                    row["Datum"] = DateTime.Now;
                }
            }
        }

        private bool IsDefaultDate(DataRow row) => row["Datum"].Equals(row.Table.Columns["Datum"].DefaultValue);
        private bool IsCurrentUser(DataRow row) => row["#Benutzer#Bearbeiter", DataRowVersion.Original].Equals(parameter.UserID);

        protected override void OnLoaded()
        {
            base.OnLoaded();
            DataTable.Columns["Datum"].DefaultValue = DateTime.Now;
            DataTable.Columns["#Bemerkungsart"].Caption = "Art";
            DataTable.Columns["#Bemerkungsart"].DefaultValue = 1;
            DataTable.Columns["#Benutzer#Bearbeiter"].DefaultValue = parameter.UserID;
        }
    }
}
