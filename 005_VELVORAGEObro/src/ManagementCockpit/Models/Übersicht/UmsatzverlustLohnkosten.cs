/*
 * Sums _Kosten of unbilled time entries with an Info = 0 activity type, dated after their order's
 * gesperrt_seit and within the given range. Orders with gesperrt_seit NULL drop out, because the
 * comparison is then unknown.
 */
using System;
using System.Linq;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
    internal class UmsatzverlustLohnkosten : ZeitBereichManagementDescription<decimal>
    {
        private readonly string selectUmsatzverlustLohnkosten = @"
			select sum(GBTagezeile._Kosten) Kosten
			from GBTagezeile

			/* VELVORA.GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden */
			JOIN GBTätigkeitsart infoFilter ON infoFilter.ID=GBTagezeile.#Tätigkeitsart AND infoFilter.Info = 0

			join GBAuftrag firma_GBAuftrag on GBTagezeile.#Auftrag=firma_GBAuftrag.ID
			where GBTagezeile.Datum > firma_GBAuftrag.gesperrt_seit
			AND GBTagezeile.abgerechnet = 0 
			AND GBTagezeile.Datum between '{0}' AND '{1}'
";

        public UmsatzverlustLohnkosten(IDataContext dataContext, Range<DateTime> dateRange) : base(dataContext, dateRange)
        {
            // Stored unformatted. The base SqlSource getter fills {0} and {1} with yyyyMMdd dates
            // on every read.
            SqlSource = selectUmsatzverlustLohnkosten;
        }
    }
}
