/*
 * Saves DrucklisteItem rows and first clears derived fields on rows whose drucken value changed. A
 * change to true resets both the executing computer and the message. A change away from false
 * resets only the computer. After that, base saving proceeds as usual.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;

namespace VELVORA.GEObüro.DAL.Drucken
{
    public class DrucklisteRepository : DataRowItemRepository<DrucklisteItem, IDrucklisteItem>
    {
        public DrucklisteRepository(VELVORA.Core.Contracts.Data.IDbConnector connector, DrucklisteQuery query)
          : base(connector, query)
        { }

        protected override void OnSaving(System.Data.OleDb.OleDbDataAdapter adapter)
        {
            // Runs before base.OnSaving so the cleared values go out in the same update.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // A change from false to true is caught by this first branch, so the else branch
                // handles only false to null. Example: false to true clears host and message,
                // while false to null clears the host only.
                if (StatusChangedToBereit(dataRow))
                {
                    ResetAusführenderComputer(dataRow);
                    ResetDruckMeldung(dataRow);
                }
                else if (StatusChangedFromErledigt(dataRow))
                {
                    ResetAusführenderComputer(dataRow);
                }
            }

            base.OnSaving(adapter);
        }

        private bool StatusChangedFromErledigt(DataRow row)
        {
            // Only Modified rows are checked. Added and Deleted rows are skipped.
            if(row.RowState == DataRowState.Modified)
            {
                // A null original is DBNull, which false.Equals rejects, so changes from null
                // never match here.
                if(false.Equals(row["drucken", DataRowVersion.Original]))
                {
                    return !false.Equals(row["drucken"]);
                }
            }
            return false;
        }

        private bool StatusChangedToBereit(DataRow row)
        {
            if(row.RowState == DataRowState.Modified)
            {
                if(!true.Equals(row["drucken", DataRowVersion.Original]))
                {
                    return true.Equals(row["drucken"]);
                }
            }
            return false;
        }

        private void ResetAusführenderComputer(DataRow row)
        {
            row["Ausführender_Computer"] = System.DBNull.Value;
        }

        private void ResetDruckMeldung(DataRow row)
        {
            row["DruckMeldung"] = System.DBNull.Value;
        }
    }
}
