/*
 * Loads the GBTagestamm target hours of one employee for one calendar month by setting the
 * properties of its TagesstammSollStundenQuery.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class TagesstammSollStundenRepository : DataTableRepository
    {
        public TagesstammSollStundenQuery StundennachweisTagesstammQuery
        {
            get
            {
                return (TagesstammSollStundenQuery)Query;
            }
        }

        public TagesstammSollStundenRepository(IDbConnector connector, TagesstammSollStundenQuery query) : base(connector, query)
        {
        }

        public void SetMitarbeiterIdAndDate(int mitarbeiterId, DateTime monat)
        {
            StundennachweisTagesstammQuery.MitarbeiterId = mitarbeiterId;

            var firstDayOfMonth = new DateTime(monat.Year, monat.Month, 1);
            // Any date in the month works. Day 17 of a 30-day month gives Von on the 1st and Bis
            // on the 30th, both ends included by the query's between, and any time part of monat
            // is dropped here.
            var lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

            StundennachweisTagesstammQuery.Von = firstDayOfMonth;
            StundennachweisTagesstammQuery.Bis = lastDayOfMonth;
        }
    }
}
