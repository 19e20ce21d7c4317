/*
 * Computes an employee's running overtime balance in one SQL batch: the saved balance from
 * GBMitarbeiter, plus the actual hours, minus the target hours, counted from the day after the
 * last evaluation. Before the query runs, GetÜberstundenSaldo has the diary repository add missing
 * past day records and holidays, so the GBTagestamm target hours exist for that range.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Data.Queries;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class ÜberstundensaldoRepository
    {
        private readonly IDbConnector connector;
        private readonly TagebuchTagestammRepository tagestammRepository;

        public ÜberstundensaldoRepository(IDbConnector connector, TagebuchTagestammRepository tagestammRepository)
        {
            this.connector = connector;
            this.tagestammRepository = tagestammRepository;
        }

        /// <summary>
        /// The end date is tomorrow when a GBTagezeile row exists today for the employee, otherwise
        /// today, and it is exclusive, so today's hours count only once they are entered. The start
        /// date is the day after AusgewertetBis, or Firmeneintritt when that is later or
        /// AusgewertetBis is null.
        /// </summary>
        private string GetSelect(int mitarbeiterId)
        {
            var sql = $@"
DECLARE @mitarbeiter_id int = {mitarbeiterId};
DECLARE @start_date Date;
DECLARE @soll float;
DECLARE @ist float;
DECLARE @rest_stunden float;
DECLARE @enddate DATE;

SELECT TOP 1 @enddate=Datum
FROM(
	Select cast(dateadd(d,1, Datum) as date) Datum
	FROM GBTagezeile
	where #Mitarbeiter=@mitarbeiter_id and cast(datum as date)=cast(getdate() as date)

	union 

	SELECT cast(getdate() as date)
) a
order by datum desc;

--select @enddate;

select

	@start_date=DATEADD(dd, 1,
		case when ausgewertetBis >= Firmeneintritt
			then ausgewertetBis
			else dateadd(d,-1,Firmeneintritt)
		end
	),

	@rest_stunden=GBMitarbeiter.Überstundensaldo

from GBMitarbeiter 
WHERE ID=@mitarbeiter_id;

SELECT @ist=sum(_Ist#Dauer)
FROM GBTagezeile
{GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile")}
WHERE
	#Mitarbeiter=@mitarbeiter_id
	AND datum >= @start_date and datum < @enddate
	AND #Tätigkeitsart <> 5;

SELECT @soll=sum(Sollstunden)
from GBTagestamm
where #Mitarbeiter=@mitarbeiter_id AND Datum >= @start_date AND Datum < @enddate;

--SELECT @soll Soll, @rest_stunden Rest, @ist Ist, @start_date Start, @enddate Ende

SELECT coalesce(@rest_stunden,0) + coalesce(@ist,0)-coalesce( @soll,0);
";  

            return sql;
        }

        public double GetÜberstundenSaldo(int mitarbeiterId)
        {
            // An id of -1 returns 0 without touching the day records or the database.
            if (mitarbeiterId == -1)
            {
                return 0;
            }

            tagestammRepository.AddFehlendeTagestammVergangenheit(mitarbeiterId);
            tagestammRepository.AddFeiertage(mitarbeiterId, DateTime.Now);

            var sql = GetSelect(mitarbeiterId);
            // Missing parts count as 0 in the SQL, e.g. a balance of 10, actual 160 and target 168
            // give 2.
            return connector.ExecuteScalar<double>(sql);
        }
    }
}
