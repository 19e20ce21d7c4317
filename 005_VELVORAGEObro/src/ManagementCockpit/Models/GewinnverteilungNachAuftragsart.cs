/*
 * Groups the profit-distribution query by department and order type, summing its figures and
 * deriving revenue per hour and margin.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    class GewinnverteilungNachAuftragsart : Gewinnverteilung
    {
        public override string SqlSource
        {
            get
            {
                // NULLIF turns a zero divisor into NULL, so Erlös 1000 with 0 Stunden yields NULL
                // instead of a division error.
                return $@"
SELECT Abteilung, Auftragsart, Aufwand, Erlös, Stunden
			, Erlös / NULLIF(Stunden,0) Erlös_je_Stunde
			, Gewinn
			, Gewinn / NULLIF(Erlös,0) Gewinnspanne

FROM (

SELECT Abteilung, Auftragsart, sum(Aufwand) Aufwand, sum(Erlös) Erlös, (sum(Stundenaussen) + sum(Stundeninnen))  Stunden, sum(Gewinn) Gewinn
FROM(

{base.SqlSource}

) b
group by Abteilung, Auftragsart
) c";
            }
            protected set
            {
                base.SqlSource = value;
            }        
        }

        public GewinnverteilungNachAuftragsart(IDataContext dataContext) : base(dataContext)
        {
        }
    }
}
