/*
 * Works out an employee's target hours for a day from a preloaded employee table and a holiday
 * list. It then stores them per employee and date in GBTagestamm, inserting a row or updating the
 * existing one.
 */
using System;
using VELVORA.Core.Contracts.Data;
using System.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class TagestammDetailRespository
    {
        private readonly IDbConnector connector;
        private readonly DataTable mitarbeiter;
        private readonly IFeiertag[] feiertage;

        public TagestammDetailRespository(IDbConnector connector, IFeiertag[] feiertage, DataTable mitarbeiter)
        {
            this.feiertage = feiertage;
            this.mitarbeiter = mitarbeiter;
            this.connector = connector;
        }

        public double GetSollStunden(DateTime datum, int mitarbeiterID, bool Feiertage_berücksichtigen)
        {
            // Stunden der Woche einlesen
            var arrMitarbeiter = mitarbeiter.Select("ID=" + mitarbeiterID);
            // An unknown employee yields 0 hours rather than an error.
            if (arrMitarbeiter.Length == 0) return 0;

            // Stunden von der Woche auf die einzelnen Tage aufteilen
            var tag = datum.DayOfWeek;
            // Tag suchen
            int index = (int)tag;
            double sollStunden = (double)arrMitarbeiter[0][index];

            // Feiertags-Stunden berücksichtigen
            if (Feiertage_berücksichtigen)
            {
                if (Feiertag.IsDatumFeiertag(feiertage, datum)) sollStunden = 0;
            }

            return sollStunden;
        }

        public bool Exist(DateTime date, int mitarbeiterId)
        {
            string sql = @"
SELECT Count(ID) Anzahl
FROM GBTagestamm
WHERE #Mitarbeiter=? AND Datum=?;
";
            // The result is true only for exactly one row, so duplicate rows also give false.
            return connector.ExecuteScalar<int>(sql, mitarbeiterId, date.Date) == 1;
        }

        public void SetSollFor(DateTime date, int mitarbeiterId)
        {
            // Dropping the time part makes the date match the stored day in the count, the insert
            // and the update.
            date = date.Date;

            var sollStunden = GetSollStunden(date, mitarbeiterId, true);
            string sql = @"
DECLARE @anzahl int;

SELECT @anzahl = Count(ID) 
FROM GBTagestamm
WHERE #Mitarbeiter=? AND Datum=?;

IF @anzahl = 0 
	INSERT INTO GBTagestamm(Sollstunden, #Mitarbeiter, Datum)
	VALUES(?,?,?);
ELSE
	UPDATE GBTagestamm
	SET Sollstunden=?
	WHERE #Mitarbeiter=? AND Datum=?;
";
            // The arguments follow the placeholders in order: employee and date for the count,
            // then hours, employee and date for the insert, then the same three for the update.
            connector.ExecuteNonQuery(sql,  mitarbeiterId, date, sollStunden, mitarbeiterId, date, sollStunden, mitarbeiterId, date);


        }
    }
}
