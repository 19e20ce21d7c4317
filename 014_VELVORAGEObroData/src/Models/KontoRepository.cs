/*
 * Loads GBKonto into a DataTable and, after each load, adds a KontonummerNeu copy of Kontonummer
 * that must stay unique. It also counts and updates invoice and booking rows that carry the UstAlt
 * flag. After each update it calls the SaveItem callback, and changes to that callback raise
 * property change notification.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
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
            // The guard stops a second load from adding the column again, which
            // DataColumnCollection.Add would reject for a duplicate name.
            if (!this.dataTable.Columns.Contains("KontonummerNeu"))
            {
                var col = this.dataTable.Columns.Add("KontonummerNeu", typeof(int));
                foreach (DataRow row in this.dataTable.Rows)
                {
                    row["KontonummerNeu"] = row["Kontonummer"];
                }

                // Once this is in place, the table rejects any edit that gives two rows the same
                // KontonummerNeu.
                UniqueConstraint uniqueNumber = new UniqueConstraint(new DataColumn[] { col });
                this.dataTable.Constraints.Add(uniqueNumber);
            }
        }

        public bool ExistUngebuchteRechnungen()
        {
            // Counts invoices marked UstAlt whose bookings still have buchen=1 and are dated
            // within ten years of the current Central European time.
            const string sql = @"
select count(GBRechnung.ID)
from GBRechnung
join GBBuchung on GBRechnung.ID=#Rechnung
where GBBuchung.buchen=1 and GBRechnung.UstAlt=1 and gbbuchung.Datum > DATEADD(YEAR,-10,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))";
            return this.connector.ExecuteScalar<int>(sql) > 0;
        }

        public void MarkRechnungenWithUstAlt()
        {
            // Order matters: bookings of invoices already flagged UstAlt are reset first, and only
            // then are all UstAlt=0 invoices flagged; bookings of the newly flagged invoices keep
            // buchen in this call.
            const string sql = @"
UPDATE GBBuchung
SET buchen = 0
from GBRechnung
join GBBuchung on GBRechnung.ID=#Rechnung
where GBBuchung.buchen=1 and GBRechnung.UstAlt=1;

update GBRechnung
set UstAlt=1
where UstAlt=0;";

            this.connector.ExecuteNonQuery(sql);
        }

        Action saveItem;
        public Action SaveItem
        {
            get
            {
                return saveItem;
            }
            set
            {
                // Assigning the same delegate again returns early, so no change notification is
                // raised.
                if (object.Equals(saveItem, value))
                {
                    return;
                }
                saveItem = value;
                NotifyOfPropertyChange(()=>SaveItem);
            }
        }
        protected override void AfterUpdate()
        {
            base.AfterUpdate();
            // Runs after the base update has finished; a null SaveItem is skipped.
            SaveItem?.Invoke();
        }
    }
}
