/*
 * Computes an employee's target hours for one day from an in-memory employee table and a holiday
 * list, and stores them in GBTagestamm. SetSollFor uses GetSollStunden with holidays taken into
 * account, then inserts or updates the day row in a single SQL batch.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;
using System.Data;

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
            DataRow[] rows = mitarbeiter.Select("ID=" + mitarbeiterID.ToString());
            if (rows.Length == 0)
            {
                // An employee ID that is not in the table yields 0 hours instead of an error.
                return 0;
            }

            int Wochentag = (int)datum.DayOfWeek;
            DataRow row = rows[0];
            // The DayOfWeek value is used as the column index, with Sunday = 0 through Saturday =
            // 6. For a Monday, column 1 is read. The first seven columns must hold boxed doubles,
            // or the cast throws.
            double res = (double)row[Wochentag];

            if (Feiertage_berücksichtigen && Feiertag.IsDatumFeiertag(feiertage, datum))
            {
                res = 0;
            }

            return res;
        }

        public bool Exist(DateTime date, int mitarbeiterId)
        {
            string sql =
@"
SELECT Count(ID) Anzahl
FROM GBTagestamm
WHERE #Mitarbeiter=? AND Datum=?;
";

            // The result is true only for exactly one row. Both zero rows and duplicate rows give
            // false.
            return connector.ExecuteScalar<int>(sql, mitarbeiterId, date.Date) == 1;
        }

        public void SetSollFor(DateTime date, int mitarbeiterId)
        {
            // The time part is removed so the value matches the Datum stored for the day.
            date = date.Date;
            double sollstunden = GetSollStunden(date, mitarbeiterId, true);

            string sql =
@"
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
            // The OleDb parameters are positional and must follow the order of the ? marks: count
            // (employee, date), insert (hours, employee, date), update (hours, employee, date).
            // That makes eight values in total.
            connector.ExecuteNonQuery(sql, mitarbeiterId, date, sollstunden, mitarbeiterId, date,sollstunden, mitarbeiterId, date);
        }
    }
}
