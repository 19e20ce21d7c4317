/*
 * Builds a SqlKata query over GBVorgang, aliased t. It left-joins a derived table "r" of money
 * amounts per Vorgang, plus GBVorgangsart and GBGEOgrafHistorie. The derived table is a union of
 * invoices (GBRechnung), offers (GBAngebot) and incoming invoices (GBEingangsrechnung). The inner
 * filter passed to CreateQuery is kept in a field only while that call runs, and AddWhereTo
 * applies it to each union branch. The outer filter goes on the main query. The two settings
 * delegates are read on every query, so changed settings affect the next build.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.DAL;
using SqlKata;
using System;

namespace VELVORA.GEObüro.Vorgangs.Dal
{
    public class VorgangsQueryBuilder
    {
        private readonly Func<bool> keineGeldbeträge;
        private readonly Func<bool> xdruVorgängeAnzeigen;

        private Action<Query> addInnerWhereTo;

        public bool XdruVorgängeAnzeigen => xdruVorgängeAnzeigen.Invoke();

        public bool KeineGeldbeträge => keineGeldbeträge.Invoke();

        public SelectionType DisplayType { get; set; } = SelectionType.Ids;

        public VorgangsQueryBuilder(Func<bool> keineGeldbeträge, Func<bool> xdruVorgängeAnzeigen)
        {
            this.xdruVorgängeAnzeigen = xdruVorgängeAnzeigen;
            this.keineGeldbeträge = keineGeldbeträge;
        }

        public string TableSelect =>  "SELECT * FROM GBVorgang;";

        #region Geldbeträge

        private Query GetBeträgeQuery()
        {
            var queryGBRechnung = new Query("GBRechnung");

            // Even when amounts are switched off, the subquery still selects every column the
            // outer query names, all as null. The Where on ID -1 restricts it to that single ID.
            if (KeineGeldbeträge)
                CreateEmptyRechnung(queryGBRechnung);
            else
            {
                CreateRechnungQuery(queryGBRechnung);
                var queryGBAngebot = CreateAngebotQuery();
                var queryGBEingangsrechnung = CreateEingangsrechnungQuery();
                // A UNION needs the same column order in every branch. All three select
                // _#Rechnung, #Eingangsrechnung, #Vorgang, Buchungszeichen, #Kostenstelle, Betrag,
                // #Rechnungsdaten and gezahlt, in that order.
                queryGBRechnung.Union(queryGBAngebot).Union(queryGBEingangsrechnung);
            }
            return queryGBRechnung;
        }

        private void CreateEmptyRechnung(Query queryGBRechnung)
        {
            queryGBRechnung.Where("ID", -1)
                        .SelectRaw("null as _#rechnung")
                        .SelectRaw("NULL AS #Eingangsrechnung")
                        .SelectRaw("null AS #Vorgang")
                        .SelectRaw("null AS Buchungszeichen")
                        .SelectRaw("null AS #Kostenstelle")
                        .SelectRaw("null AS Betrag")
                        .SelectRaw("null AS #Rechnungsdaten")
                        .SelectRaw("null as gezahlt")
                        ;
        }

        private void CreateRechnungQuery(Query queryGBRechnung)
        {
            queryGBRechnung.Select("gbrechnung.id AS _#Rechnung")
                .SelectRaw("NULL AS #Eingangsrechnung")
                .Select("#Vorgang",
                        "Buchungszeichen",
                        "gbrechnung.#Kostenstelle"
                        )
                .SelectRaw("Convert(Money, sum(case when [#Buchungsart] between 0 and 200 then [betrag] else 0 end)) AS Betrag")
                .Select("#Rechnungsdaten")
                .SelectRaw("Convert(Money, sum(case when [#Buchungsart]=-1 then -[betrag] else 0 end)) as gezahlt")
                .LeftJoin("gbbuchung",
                                   "gbrechnung.id",
                                   "gbbuchung.#Rechnung",
                                   "=")
                .GroupBy("gbrechnung.id", "#Rechnungsdaten", "#vorgang", "Buchungszeichen", "gbrechnung.#Kostenstelle")
                ;

            AddWhereTo(queryGBRechnung);
        }

        private Query CreateEingangsrechnungQuery()
        {
            var queryGBEingangsrechnung = new Query("GBEingangsrechnung")
                .SelectRaw("NULL AS _#Rechnung")
                .Select("GBEingangsrechnung.Id AS #Eingangsrechnung")
                .Select("#Vorgang")
                .SelectRaw("NULL AS Buchungszeichen")
                .Select("GBEingangsrechnung.#Kostenstelle")
                .SelectRaw("Convert(Money, sum(case when [#Buchungsart] between 0 and 200 then -[betrag] else 0 end)) AS Betrag")
                .SelectRaw("NULL AS #Rechnungsdaten")
                .SelectRaw("Convert(Money, sum(case when [#Buchungsart]=-1 then [betrag] else 0 end)) AS gezahlt")
                .LeftJoin("GBBuchung",
                                   "GBEingangsrechnung.id",
                                   "gbbuchung.#Eingangsrechnung",
                                   "=")
                .GroupBy("GBEingangsrechnung.id", "#vorgang", "GBEingangsrechnung.#Kostenstelle")
                ;

            AddWhereTo(queryGBEingangsrechnung);

            return queryGBEingangsrechnung;
        }

        private Query CreateAngebotQuery()
        {
            // Offers are not joined to bookings: Betrag is the offer's own amount and gezahlt is
            // null.
            var queryGBAngebot = new Query("GBAngebot")
                .Select("gbangebot.id AS _#Rechnung")
                .SelectRaw("null AS #Eingangsrechnung")
                .Select("gbangebot.#vorgang")
                .SelectRaw("null AS Buchungszeichen")
                .SelectRaw("null AS #Kostenstelle")
                .Select("gbangebot.Betrag")
                .Select("#Rechnungsdaten")
                .SelectRaw("null AS gezahlt")
                ;

            AddWhereTo(queryGBAngebot);

            return queryGBAngebot;
        }

        private void AddWhereTo(Query query)
        {
            // With SelectionToLoad the branches stay unfiltered, and only the outer filter narrows
            // the result.
            if (addInnerWhereTo != null && DisplayType != SelectionType.SelectionToLoad)
            {
                addInnerWhereTo(query);
            }
        }
        #endregion

        public Query CreateQuery(Action<Query> addInnerWhereTo, Action<Query> addOuterWhereTo)
        {
            // Kept in a field so AddWhereTo can reach it while GetBeträgeQuery builds the
            // branches.
            this.addInnerWhereTo = addInnerWhereTo;
            var queryGBBeträge = GetBeträgeQuery();

            var queryVorgänge = new Query("GBVorgang as t")
                .SelectRaw(SqlVorgangsStatus.GetColumnQuery("t", false) ?? "")
                .Select("t.*", "GBGEOgrafHistorie.#GEOgrafProjekt")
                .SelectRaw("isnull([t].[Datum],[geplant]) as EditDatum")
                .Select("_#rechnung", "#Rechnungsdaten", "#Eingangsrechnung", "Betrag",
                        "Gezahlt",
                        "Buchungszeichen",
                        "r.#Kostenstelle",
                        "GBVorgangsart.Dokumentablage as _dokumentablage",
                        "VorOrtTermin",
                        "GBVorgangsart.AdresseEditierbar",
                        "GBVorgangsart.AuftragEditierbar"
                        )
                .LeftJoin(queryGBBeträge.As("r"), join => join.On("t.id", "r.#vorgang", "="))
                .LeftJoin("GBVorgangsart", "t.#Vorgangsart", "GBVorgangsart.ID", "=")
                .LeftJoin("GBGEOgrafHistorie", "t.#GEOgrafHistorie", "GBGEOgrafHistorie.ID", "=")
                ;

            if (!XdruVorgängeAnzeigen)
                queryVorgänge.Where("#Vorgangsart", "<>", (int)VELVORA.GEObüro.Contracts.Vorgangsart.DruckErgebnis);

            addOuterWhereTo?.Invoke(queryVorgänge);

            // Cleared so a later build never applies a filter left over from this call.
            this.addInnerWhereTo = null;

            return queryVorgänge;
        }
    }
}
