/*
 * Produces row and column error texts for DrucklisteItem. Only a deferred item (Zurückgestellt)
 * can have an error, and then its DruckMeldung is the error unless it reads "Ausgeführt.". Column
 * errors are reported for the Meldung column only.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Drucken
{
    public class DrucklisteItemErrorInfo : IDataRowItemErrorInfo
    {
        public string GetColumnError(IDataRow dataRow, string columnName)
        {
            // Any IDataRow that is not a DrucklisteItem throws InvalidCastException.
            var drucklisteItem = (DrucklisteItem)dataRow;

            if (!drucklisteItem.IsMeldungColumn(columnName)) return null;
            return GetDruckError(drucklisteItem);
        }

        public string GetRowError(IDataRow dataRow)
        {
            var drucklisteItem = (DrucklisteItem)dataRow;

            return GetDruckError(drucklisteItem);
        }

        private string GetDruckError(DrucklisteItem drucklisteItem)
        {
            if (!drucklisteItem.IsDruckStatusZurückgestellt()) return null;
            return ConvertMeldungToDruckError(drucklisteItem);
        }

        private string ConvertMeldungToDruckError(DrucklisteItem drucklisteItem)
        {
            var meldung = drucklisteItem.Meldung;
            // Example: the message "Ausgeführt." gives no error, "Papierstau" is returned as the
            // error, and a null message also gives no error.
            if (meldung == "Ausgeführt.") return null;
            return meldung;
        }
    }
}
