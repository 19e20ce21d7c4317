/*
 * Loads day records of GBTagestamm as data-row items and fills gaps in them for one employee.
 * OnLoaded sets column defaults from the query and the employee's target hours. AddFeiertage walks
 * day by day from the day after the last stored holiday line to a capped end date. For each
 * configured holiday with positive target hours it inserts a Tagestamm row and a Tagezeile line of
 * activity type 4. AddFehlendeTagestammVergangenheit, in one transaction, inserts a Tagestamm row
 * for each past day from AusgewertetBis or Firmeneintritt up to the exit date that is not yet
 * stored, with hours from the weekday column of the employee row.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL.Tagestamm
{
    public class BaseTageStammRepository<T, I> : DataRowItemRepository<T, I>
        where T : class, I
        where I : IDataRow
	{
		public const string TableNameTagestamm = "GBTagestamm";

		protected readonly TagestammQuery tageStammQuery;
		protected readonly MitarbeiterRepository mitarbeiterRepository;
		protected readonly IGEObüroEinstellungen einstellungen;
		private readonly IWaitController waitController; 

		public BaseTageStammRepository(IDbConnector connector, TagestammQuery query,
			MitarbeiterRepository mitarbeiterRepository,
			IGEObüroEinstellungen einstellungen,
			IWaitController waitController) : base(connector, query)
		{
			this.waitController = waitController;
			this.einstellungen = einstellungen;
			tageStammQuery = query;
			this.mitarbeiterRepository = mitarbeiterRepository;
		}

		protected override void OnLoaded()
        {
            base.OnLoaded();
            // New rows added to the loaded table default to the queried employee, the queried date
            // and that employee's target hours for the date.
            DataTable.Columns["#Mitarbeiter"].DefaultValue = tageStammQuery.MitarbeiterId;
            DataTable.Columns["Datum"].DefaultValue = tageStammQuery.Datum;
			DataTable.Columns["Sollstunden"].DefaultValue = mitarbeiterRepository.GetSollStd(tageStammQuery.MitarbeiterId, tageStammQuery.Datum);
		}

        

        public void AddFeiertage(int mitarbeiterID, DateTime bis)
        {
            try
            {
                waitController?.Show("Feiertage", "Feiertage aktualisieren...");
                // Liefert das lestze Feiertag, das bereit zu tagestamm und tagezeile hinzugefügt wurde
                var lastFeiertag = GetLastFeiertagBy(mitarbeiterID);

                // The requested end date is checked on its own before it is limited, so a holiday
                // on that date is entered even when it falls beyond the limit.
                AddFeiertagFor(mitarbeiterID, bis);

                bis = LimitFeiertagAnlegenBisDatum(mitarbeiterID, bis);

                // Fehlende Feiertage zu Tagezeile und Tagestamm hinzufügen.
                AddFeiertage(mitarbeiterID, lastFeiertag, bis);
            }
            finally
			{
				waitController?.Hide();
			}
        }

		/// <summary>
		/// The end is capped at 1 January two years after the current year and at the exit date;
		/// with no exit date the second cap is DateTime.MaxValue and has no effect. Example: in
		/// year Y, an end in Y+3 becomes 1 January of Y+2.
		/// </summary>
		private DateTime LimitFeiertagAnlegenBisDatum(int mitarbeiterID, DateTime bis)
		{
			if (bis.Year > DateTime.Today.Year + 2)
			{
				bis = new DateTime(DateTime.Today.Year + 2, 1, 1);
			}

			var firmenaustrittDatum = GetMitarbeiterFirmenaustrittDatum(mitarbeiterID);
			if (bis > firmenaustrittDatum)
			{
				bis = firmenaustrittDatum;
			}

			return bis;
		}

		/// <summary>
		/// Starts the day after the latest holiday line (activity type 4, empty remark) or, without
		/// one, at the entry date. It is never earlier than 1 January of last year, which also
		/// covers a null result mapped to DateTime.MinValue.
		/// </summary>
		private DateTime GetLastFeiertagBy(int mitarbeiterID)
        {
            var sql =
$@"
select isnull(dateadd(day,1,max(datum)),(select Firmeneintritt from gbmitarbeiter where id={mitarbeiterID}))
from gbtagezeile
where #tätigkeitsart=4 and cast(bemerkung as varchar)='' and #mitarbeiter={mitarbeiterID}";

            var maxFeiertag = connector.ExecuteScalar<DateTime?>(sql);
            var lastFeiertag = maxFeiertag.HasValue ? maxFeiertag.Value.Date : DateTime.MinValue;

            if (lastFeiertag < new DateTime(DateTime.Today.Year - 1, 1, 1))
            {
                lastFeiertag = new DateTime(DateTime.Today.Year - 1, 1, 1);
            }

            return lastFeiertag;
        }

        private void AddFeiertage(int mitarbeiterID, DateTime datumVon, DateTime datumBis)
        {
            // Both ends are inclusive; a start after the end inserts nothing.
            for (; datumVon <= datumBis; datumVon = datumVon.AddDays(1))
            {
                AddFeiertagFor(mitarbeiterID, datumVon);
            }
        }

        private void AddFeiertagFor(int mitarbeiterID, DateTime datum)
        {
            // Only dates in the configured holiday list produce rows.
            var isFeiertag = VELVORA.Core.Data.Feiertag.IsDatumFeiertag(einstellungen.Feiertage, datum);
            if (!isFeiertag)
            {
                return;
            }

			var sollstd = GetSollStd(mitarbeiterID, datum);
            AddFeiertagFor(mitarbeiterID, datum, sollstd);
        }

        private float GetSollStd(int mitarbeiterID, DateTime lastfeiertag)
        {
            return mitarbeiterRepository.GetSollStd(mitarbeiterID, lastfeiertag);
        }

        private void AddFeiertagFor(int mitarbeiterID, DateTime datum, float sollstd)
        {
            // Außerhalb des Dienstverhältnisses (keine Sollstunden) kein Feiertag eintragen
            if (sollstd <= 0)
            { 
                return;
            }
            // Each insert is tried separately and its exceptions are ignored, so one failing
            // neither skips the other nor stops the day loop in AddFeiertage.
            try
            {
                AddTagestamm(mitarbeiterID, datum, sollstd);
            }
            catch
            {
            }
            try
            {
                AddTagezeile(mitarbeiterID, datum, sollstd);
            }
            catch
            {
            }
        }

        private void AddTagezeile(int mitarbeiterID, DateTime datum, float sollstd)
        {
            // The first two parameters feed the existence check and the rest the insert, so a day
            // that already has any line for the employee gets no holiday line. The hours are
            // costed at the employee's hourly rate, e.g. 8 hours at 50 gives 400.
            var cmd =
@"
IF (NOT EXISTS(SELECT ID FROM GBTagezeile WHERE datum=? AND #mitarbeiter=?))
BEGIN 
insert into gbtagezeile (datum, #mitarbeiter, #tätigkeitsart, _ist#dauer, _kosten, abgerechnet, privat, bemerkung)
values (?,?,4,?,?,0,0,'');
END";
            var kostenProStunde = mitarbeiterRepository.GetKostenProStunde(mitarbeiterID);
            var kosten = (decimal) sollstd * kostenProStunde;

            connector.ExecuteNonQuery(cmd, new object[] { datum, mitarbeiterID, datum, mitarbeiterID, sollstd, kosten });
        }

        /// <summary>
        /// Same lookup as the private GetSollStd, with the parameters in the other order.
        /// </summary>
        public float GetSollStd(DateTime datum, int mitarbeiterId)
        {
            return mitarbeiterRepository.GetSollStd(mitarbeiterId, datum);
        }

		public bool IsAusgewertet(DateTime datum, int mitarbeiterId)
		{
			return mitarbeiterRepository.IsAusgewertet(datum, mitarbeiterId);
		}

        public DateTime? GetAusgewertetBisFrom(int? mitarbeiterId)
        {
            // No employee gives no date, without a query.
            if (mitarbeiterId is null)
            {
                return null;
            }
            var cmd = $@"
SELECT AusgewertetBis
FROM GBMitarbeiter
WHERE ID={mitarbeiterId}";
            return connector.ExecuteScalar<DateTime?>(cmd);
        }

		public string GetMitarbeiterName(int? mitarbeiterId)
		{
            if (mitarbeiterId is null)
            {
				return string.Empty;
            }
			return mitarbeiterRepository.GetMitarbeiterName(mitarbeiterId.Value);
		}

		/// <summary>
		/// Unlike AddTagezeile, this insert has no existence check.
		/// </summary>
		private void AddTagestamm(int mitarbeiterID, DateTime datum, float sollstd)
        {
            var cmd =
@"
insert into gbtagestamm (datum, #mitarbeiter, sollstunden)
values (?,?,?)";
            connector.ExecuteNonQuery(cmd, new object[] { datum, mitarbeiterID, sollstd });
        }
		public void AddFehlendeTagestammVergangenheit(int mitarbeiterID)
		{
			try
			{
				waitController.Show("Tagestamm", "Vergangenheit aktualisieren...");
				// Existing dates are read once and normalised to midnight, so the loop checks
				// presence in memory with an exact date match.
				var dates = GetExistTagestammDates(mitarbeiterID);
				var mitarbeiterRow = mitarbeiterRepository.GetRow(mitarbeiterID);
				// Checking starts at AusgewertetBis, or at Firmeneintritt when that is empty, and
				// ends at Firmenaustritt, or today when that is empty.
				var nächsterZuPrüfendeTag = GetTagestammAusgewertetBisDatum(mitarbeiterRow);
				var endeDerPrüfung = GetMitarbeiterFirmenaustrittDatum(mitarbeiterRow);
				AddFehlendeTagestammVergangenheit(mitarbeiterID, dates, nächsterZuPrüfendeTag, endeDerPrüfung, mitarbeiterRow);
			}
			finally
			{
				waitController.Hide();
			}
		}

		private void AddFehlendeTagestammVergangenheit(int mitarbeiterID, List<DateTime> dates, DateTime nächsterZuPrüfendeTag, DateTime endeDerPrüfung, DataRow mitarbeiterRow)
		{
			var executer = new TransactionExecuter(connector);
			// All inserts of one run go through a single transaction.
			executer.ExecuteTransaction(_ =>
			{

				// Runs up to yesterday and no further than the exit date, inclusive.
				while (IsDatumInVergangenheit(nächsterZuPrüfendeTag) && IsDatumVorFirmenaustritt(nächsterZuPrüfendeTag, endeDerPrüfung))
				{
					var exisiert = ExistTagestammInDb(dates, nächsterZuPrüfendeTag);
					if (exisiert == false)
					{
						AddToTagestamm(mitarbeiterID, nächsterZuPrüfendeTag, mitarbeiterRow);
					}
					nächsterZuPrüfendeTag = nächsterZuPrüfendeTag.AddDays(1);
				}
			});
		}

		private bool IsDatumVorFirmenaustritt(DateTime date, DateTime endeDerPrüfung)
		{
			return date <= endeDerPrüfung;
		}

		/// <summary>
		/// With no exit date this overload returns DateTime.MaxValue, meaning no limit, while the
		/// DataRow overload returns today.
		/// </summary>
		public DateTime GetMitarbeiterFirmenaustrittDatum(int mitarbeiterId)
		{
			string cmd = $@"select Firmenaustritt from GBMitarbeiter where ID={mitarbeiterId}";
			var date = connector.ExecuteScalar<DateTime?>(cmd);
			return date ?? DateTime.MaxValue;
		}

		private DateTime GetMitarbeiterFirmenaustrittDatum(DataRow mitarbeiterRow)
		{
			var date = mitarbeiterRow["Firmenaustritt"] as DateTime?;
			return date ?? DateTime.Today;
		}

		private DateTime GetTagestammAusgewertetBisDatum(DataRow mitarbeiterRow)
		{
			var nächsterZuPrüfendeTag = mitarbeiterRow["AusgewertetBis"] as DateTime?;
			if (nächsterZuPrüfendeTag is null) //beim erstentag kann es sein dass es noch kein Datum gibt
			{
				nächsterZuPrüfendeTag = (DateTime)mitarbeiterRow["Firmeneintritt"];
			};

			return nächsterZuPrüfendeTag.Value.Date;
		}

		private void AddToTagestamm(int mitarbeiterID, DateTime date, DataRow mitarbetierRow)
		{
			// The employee ID is written into the SQL text; date and hours are positional
			// parameters.
			var cmd =
@$"
INSERT INTO GBTageStamm (#Mitarbeiter, Datum, Sollstunden)
VALUES ({mitarbeiterID}, ?, ?)";
			// Hours come from the weekday column of the employee row, not from the employee
			// repository.
			var sollStd = GetSollStd(date, mitarbetierRow);
			connector.ExecuteNonQuery(cmd, new object[] { date, sollStd });
		}

		private bool IsDatumInVergangenheit(DateTime nächsterZuPrüfendeTag)
		{
			return nächsterZuPrüfendeTag < DateTime.Today;
		}

		private bool ExistTagestammInDb(List<DateTime> dates, DateTime nächsterZuPrüfendeTag)
		{
			return dates.Contains(nächsterZuPrüfendeTag);
		}


		/// <summary>
		/// Gives (null, null) when no Tagestamm row has that ID.
		/// </summary>
		public (int? mitarbeiterId, DateTime? datum) GetId(int tagestammId)
		{
			var cmd =
$@"
SELECT #Mitarbeiter,Datum
FROM GBTagestamm
WHERE ID={tagestammId};
";

			using (var command = connector.CreateCommand(cmd))
			using (var reader = command.ExecuteReader())
			{
				if (reader.Read())
				{
					return ((int)reader[0], (DateTime)reader[1]);
				}
				return (null, null);
			}
		}

		private List<DateTime> GetExistTagestammDates(int mitarbeiterID)
		{
			// Returns this employee's stored dates from the evaluated-up-to date, or else the
			// entry date, up to the current Central European time, in date order.
			var cmd =
$@"
Select t.Datum
from GBTageStamm t
JOIN GBMitarbeiter m on m.id=t.#Mitarbeiter
where t.Datum < CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" +
$" and t.#Mitarbeiter = {mitarbeiterID} AND t.Datum >= convert(date,coalesce(AusgewertetBis,Firmeneintritt))\r\n"+
$@"order by t.Datum";

			var list = new List<DateTime>();
			using (var command = connector.CreateCommand(cmd))
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					var date = reader.GetDateTime(0);
					list.Add(date.Date);
				}
				return list;
			}
		}

        public double GetSollStd(DateTime datum, DataRowView mitarbeiterDataRowView)
		{ 
			return GetSollStd(datum, mitarbeiterDataRowView.Row);
		}


       /// <summary>
       /// Reads column 'SollStd_' plus the two-letter weekday, so a Wednesday reads SollStd_MI; the
       /// unboxing cast needs the column to hold a double.
       /// </summary>
       public double GetSollStd(DateTime datum, DataRow mitarbeiterDataRow)
		{ 
			var tagKurzname = GetTagKurzname(datum.DayOfWeek);
			var columnname = "SollStd_" + tagKurzname;
			var val = mitarbeiterDataRow[columnname];
			return (double)val;
		}

		private string GetTagKurzname(DayOfWeek dayOfWeek)
		{
			string key;
			switch (dayOfWeek)
			{
				case DayOfWeek.Monday:
					key = "MO";
					break;
				case DayOfWeek.Tuesday:
					key = "DI";
					break;
				case DayOfWeek.Wednesday:
					key = "MI";
					break;
				case DayOfWeek.Thursday:
					key = "DO";
					break;
				case DayOfWeek.Friday:
					key = "FR";
					break;
				case DayOfWeek.Saturday:
					key = "SA";
					break;
				case DayOfWeek.Sunday:
					key = "SO";
					break;
				default:
					key = string.Empty;
					break;
			}

			return key;
		}
	}
}
