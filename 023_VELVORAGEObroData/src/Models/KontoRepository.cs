/*
 * Loads the whole GBKonto table through the DataTableRepository base and adds invoice-wide checks
 * and updates on GBRechnung and GBBuchung. After a load, a KontonummerNeu column is added once,
 * filled from Kontonummer and guarded by a unique constraint, which fails if existing Kontonummer
 * values repeat. After each update the SaveItem callback runs, and assigning a different SaveItem
 * raises a property-changed notification.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.DAL;
using System;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    public class KontoRepository : DataTableRepository, IKontoRepository
    {
        public KontoRepository(IDbConnector connector) : base(connector, "SELECT * FROM GBKonto")
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            if (!dataTable.Columns.Contains("KontonummerNeu"))
            {
                var kontonummerNeuColumn = dataTable.Columns.Add("KontonummerNeu", typeof(int));

                foreach (DataRow row in dataTable.Rows)
                {
                    row["KontonummerNeu"] = row["Kontonummer"];
                }

                var constraint = new UniqueConstraint(kontonummerNeuColumn);

                dataTable.Constraints.Add(constraint);
            }
        }

        public bool ExistUngebuchteRechnungen()
        {
            // Counts invoices with UstAlt=1 that still have bookings with buchen=1 dated within
            // the last ten years, measured in Central European time.
            var sql = @"
select count(GBRechnung.ID)
from GBRechnung
join GBBuchung on GBRechnung.ID=#Rechnung
where buchen=1 and UstAlt=1 and gbbuchung.Datum > DATEADD(YEAR,-10,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))";
            return connector.ExecuteScalar<int>(sql) > 0;
        }

        public void MarkRechnungenWithUstAlt()
        {
            // Order matters: bookings of invoices already flagged UstAlt are unmarked first, then
            // every remaining invoice is flagged, so the bookings of newly flagged invoices keep
            // their buchen state.
            string sql = @"
UPDATE GBBuchung
SET buchen = 0
from GBRechnung
join GBBuchung on GBRechnung.ID=#Rechnung
where buchen=1 and UstAlt=1;

update GBRechnung
set UstAlt=1
where UstAlt=0;";
            connector.ExecuteNonQuery(sql);
        }

        Action saveItem;

        /// <summary>
        /// Skips the notification when the same delegate is assigned again.
        /// </summary>
        public Action SaveItem { get => saveItem; set { if (object.Equals(saveItem, value)) return; saveItem = value; this.RaisePropertyChanged(repository => repository.SaveItem); } }

        protected override void AfterUpdate()
        {
            base.AfterUpdate();
            SaveItem?.Invoke();
        }
    }
}
