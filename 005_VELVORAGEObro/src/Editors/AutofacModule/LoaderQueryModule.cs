/*
 * Registers with Autofac the SQL lookup queries (ILoaderQuery) that are resolved by name: usually
 * a table name, sometimes followed by '#' and a variant. Most registrations go through
 * CreateDefaultLoaderQuery, which takes a table, an ID column, an ordered map of column keys to
 * optional SQL expressions, join text, a filter and an ordering. Before it builds a
 * DefaultLoaderQuery, AddFarbeAndKurznameSpalten extends that map in place, driven by the three
 * table-name lists given to the constructor. That extension can prefix the displayed column with a
 * Kurzname and a tab, add a Kurzname column and add a Farbe column; it asks the table's
 * IRepositoryItemDescriptor which column is displayed. Some tables use specialised query types,
 * and an unnamed DefaultLoaderQuery keyed by the ILoaderQuery type gets the same extension when it
 * is activated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autofac;
using Autofac.Core;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Descriptors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Firmen.Data;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Windows.Forms;


namespace VELVORA.GEObüro.Editors.AutofacModule
{
    public class LoaderQueryModule : Module
    {
        /// <summary>
        /// Tables whose queries get a {table}.Farbe column when no existing column key ends in
        /// Farbe. May be null, which turns that step off.
        /// </summary>
        private readonly IEnumerable<string> farbenTabellenNamen;
        /// <summary>
        /// Tables whose display column is prefixed with the Kurzname and a tab. It also sets
        /// WithKurznamen on FirmaLoaderQuery and AdresseLoaderQuery. Membership is tested with
        /// Contains on the given sequence.
        /// </summary>
        private readonly IEnumerable<string> kurznamenAddToDisplayNameTabellenNamen;
        /// <summary>
        /// Tables that get an extra Kurzname column when their column map has none.
        /// </summary>
        private readonly IEnumerable<string> kurznamenAddToSpaltenTabellenNamen;

        /// <summary>
        /// Shared by both GBAdresse registrations and by the archive filter of the
        /// GBAdresse#Gemarkung query.
        /// </summary>
        private const string tabellenNameAdresse = "GBAdresse";

        /// <summary>
        /// Optional. When it is null, the GBAuftrag#Projekt query is not registered at all.
        /// </summary>
        private IAuftragFilter auftragFilter;

        /// <summary>
        /// The sequences are stored as references and only read later, when queries are resolved,
        /// so each resolve enumerates the caller's sequences again.
        /// </summary>
        public LoaderQueryModule(IEnumerable<string> farbenTabellenNamen,
                                 IEnumerable<string> kurznamenAddToDisplayNameTabellenNamen,
                                 IEnumerable<string> kurznamenAddToSpaltenTabellenNamen,
                                 IAuftragFilter auftragFilter = null)
        {
            this.kurznamenAddToDisplayNameTabellenNamen = kurznamenAddToDisplayNameTabellenNamen;
            this.kurznamenAddToSpaltenTabellenNamen = kurznamenAddToSpaltenTabellenNamen;
            this.farbenTabellenNamen = farbenTabellenNamen;
            this.auftragFilter = auftragFilter;
        }



        /// <summary>
        /// Changes the caller's column map in place by adding Kurzname and Farbe columns, then
        /// builds a DefaultLoaderQuery with a fixed filter string. Registrations pass null, empty
        /// or real join text here.
        /// </summary>
        private ILoaderQuery CreateDefaultLoaderQuery(IComponentContext context,
                                                          string tabellenName,
                                                          string idSpaltenName,
                                                          OrderedDictionary<string, string> spalten,
                                                          string joins,
                                                          string where = "",
                                                          string order = "")
        {
            // Must run before the constructor call so the query is built from the extended
            // columns. Because the map is changed in place, every caller passes a dictionary
            // created for this one call.
            AddFarbeAndKurznameSpalten(context, tabellenName, spalten);
            // where and order default to empty strings when the caller leaves them out.
            return new DefaultLoaderQuery(tabellenName, idSpaltenName, spalten, joins, where, order);
        }

        /// <summary>
        /// Same as the string overload, but the filter arrives as a delegate. Its text is therefore
        /// not fixed when the query is built; it is produced whenever the query invokes the
        /// delegate.
        /// </summary>
        private ILoaderQuery CreateDefaultLoaderQuery(IComponentContext context,
                                                       string tabellenName,
                                                       string idSpaltenName,
                                                       OrderedDictionary<string, string> spalten,
                                                       string joins,
                                                       Func<string> where,
                                                       string order = "")
        {
            // The column extension does not depend on the filter, so both overloads extend the map
            // the same way.
            AddFarbeAndKurznameSpalten(context, tabellenName, spalten);
            return new DefaultLoaderQuery(tabellenName, idSpaltenName, spalten, joins, where, order);
        }

        /// <summary>
        /// Each registration below is a factory lambda, so its column dictionary is created anew on
        /// every resolve and the in-place additions never pile up. A null column value means the
        /// key itself is selected; AddKurznameToDisplayName relies on this by falling back to the
        /// key. A non-null value is the SQL expression for that key. Char(9) in these expressions
        /// inserts a tab between parts of a displayed text.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Only GBAuftragsübersichtAnsichtAuswahl and the FirmaLoaderQuery registration share
            // one instance per lifetime scope. Every other registration here uses Autofac's
            // default and creates a new query on each resolve.
            base.Load(builder);
            // GBAuftragsübersichtAnsicht
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                    "GBAuftragsübersichtAnsicht",
                                                                    "GBAuftragsübersichtAnsicht.ID",
                                                                    new OrderedDictionary<string, string> {
                                                                        { "Name", null }
                                                                    },
                                                                    ""))
                   .Named<ILoaderQuery>("GBAuftragsübersichtAnsichtAuswahl")
                   .InstancePerLifetimeScope();

            // FirmaLoaderQuery is built by Autofac constructor injection, not through
            // CreateDefaultLoaderQuery, so the column extension is not applied to it. Instead,
            // once activated, its WithKurznamen flag is set by checking its own TabellenName
            // against the display-name list. Both names resolve to the same per-scope instance.
            builder.RegisterType<FirmaLoaderQuery>().AsSelf().Named<ILoaderQuery>("GBFirma").Named<ILoaderQuery>("firmaLoaderQuery")
                   .OnActivated(c => c.Instance.WithKurznamen = ShouldAddKurznameToDisplayName(c.Instance.TabellenName))
                   .InstancePerLifetimeScope();

            // GBKostenstelle
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                    "GBKostenstelle",
                                                                    "GBKostenstelle.ID",
                                                                    new OrderedDictionary<string, string> {
                                                                        { "DisplayName", "cast(Nummer as varchar)+Char(9)+ Name"},
                                                                        { "Nummer", null },
                                                                        { "Name", null },
                                                                        { "Gesperrt", null },
                                                                    }, null))
                   .Named<ILoaderQuery>("GBKostenstelle");

            // GBDokument
            builder.Register<ILoaderQuery>(c =>
                     CreateDefaultLoaderQuery(c,
                                              "GBDokument",
                                              "GBDokument.ID",
                                              new OrderedDictionary<string, string> {
                                                  { "Name", null },
                                                  { "Dokumenttyp", null },
                                                  { "erzeugt", null },
                                              },
                                              null))
               .Named<ILoaderQuery>("GBDokument");

            // GBEingangsrechnung
            builder.RegisterType<EingangsrechnungQuery>()
                   .AsSelf()
                   .Named<ILoaderQuery>("GBEingangsrechnung");

            // The open-invoice variant resolves the EingangsrechnungQuery registered above and
            // switches on NurUnbezahlte. That registration has no lifetime clause, so each resolve
            // yields a new instance; setting the flag here leaves queries resolved as
            // GBEingangsrechnung unaffected.
            builder.Register(c =>
                     {
                        // Resolving by concrete type works because of the AsSelf registration.
                        var eingangsrechnungsLoaderQuery = c.Resolve<EingangsrechnungQuery>();
                        eingangsrechnungsLoaderQuery.NurUnbezahlte = true;
                        return eingangsrechnungsLoaderQuery;
                     })
               .Named<ILoaderQuery>("GBEingangsrechnungOffen");

            // GBRechnungsmodul
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBRechnungsmodul",
                                                                          "GBRechnungsmodul.ID",
                                                                          new OrderedDictionary<string, string> {
                                                                              { "Name", null },
                                                                              { "_Klassenname", null },
                                                                          },
                                                                          null))
               .Named<ILoaderQuery>("GBRechnungsmodul");

            // GBDruckart
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBDruckart",
                                                                         "GBDruckart.ID",
                                                                         new OrderedDictionary<string, string> {
                                                                              { "Name", null },
                                                                         },
                                                                         null, "#Computer is null and #Benutzer is null "))
               .Named<ILoaderQuery>("GBDruckart");

            // GBNebenkosten
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                            "GBNebenkosten",
                                                                            "GBNebenkosten.ID",
                                                                            new OrderedDictionary<string, string> {
                                                                              { "Name", "GBNebenkostenart.Name" },
                                                                              { "GBNebenkosten.Text", null },
                                                                              { "GBNebenkosten.Datum", null },
                                                                              { "GBNebenkosten.abgerechnet", null },
                                                                            },
                                          @"inner join GBNebenkostenart WITH (NOLOCK) on GBNebenkostenart.ID = GBNebenkosten.#Nebenkostenart",
                                                         "",
                                                         "GBNebenkosten.Datum"))
                   .Named<ILoaderQuery>("GBNebenkosten");

            // GBNebenkostenart
            builder.Register<ILoaderQuery>(c =>
                                           {
                                               // The result is discarded. The manager is resolved
                                               // only for the effect of resolving it, which happens
                                               // before the query is built.
                                               c.Resolve<IAdressDataManager>(); //Registrierung

                                               return CreateDefaultLoaderQuery(c,
                                                                               "GBNebenkostenart",
                                                                               "GBNebenkostenart.ID",
                                                                               new OrderedDictionary<string, string>
                                                                               {
                                                                                   {"Name", null},
                                                                                   {"Preis", null},
                                                                                   {"#Abrechnungsart", null},
                                                                                   {"#Nebenkostengruppe", null},
                                                                                   {"gesperrt", null}
                                                                               },
                                                                               string.Empty,
                                                                               "",
                                                                               "GBNebenkostenart.Name");
                                           })
                   .Named<ILoaderQuery>("GBNebenkostenart");
        

            // GBProjekt 
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBProjekt",
                                                                         "GBProjekt.ID",
                                                                         new OrderedDictionary<string, string> {
                                                                              { "Name", null },
                                                                              { "ausblenden", null },
                                                                         },
                                                                         null))
               .Named<ILoaderQuery>("GBProjekt");

            // GBAdresstyp
            builder.Register<ILoaderQuery>(c =>
                                           {
                                               // ID is given without a table prefix here.
                                               // GBAdresstyp always reaches the Kurzname display
                                               // step, whether or not it is in the configured list.
                                               // This map has no Kurzname key, so the descriptor's
                                               // display column gets the Kurzname CASE prefix
                                               // whenever it matches one of these keys.
                                               var result = CreateDefaultLoaderQuery(c,
                                                                                     "GBAdresstyp",
                                                                                     "ID",
                                                                                     new OrderedDictionary<string, string>
                                                                                     {
                                                                                        {"Name", null},
                                                                                        {"Sortierung", null},
                                                                                        {"Gesperrt", null},
                                                                                     },
                                                                                     "");

                                               return result;
                                           })
                   .Named<ILoaderQuery>("GBAdresstyp");

            // GBAufgabenStatus
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                           "GBAufgabenStatus",
                                                                           "ID",
                                                                           new OrderedDictionary<string, string>
                                                                           {
                                                                               { "Name", null },
                                                                               { "Farbe", null },
                                                                               { "Sortierung", null },
                                                                           },
                                                                           ""))
                                                               .Named<ILoaderQuery>("GBAufgabenStatus");


            // Both lists share one shape: rows whose Name starts with an underscore are shown as
            // <Suchergebnis>, and only the current user's such row is listed.
            RegisterListWithSearchResults(builder, "GBAuftragsliste");
            RegisterListWithSearchResults(builder, "GBAdressliste");


            // GBArtikelstamm
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBArtikelstamm",
                                                                         "GBArtikelstamm.ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             {"Name", "case when Paragraph is null then GBArtikelstamm.Kurzname\r\nelse replace(paragraph,'_','') end +Char(9) +GBArtikelstamm.Name"},
                                                                             {"GBArtikelstamm.Guid", null},
                                                                             {"GBRechnungsmodul._Klassenname", null},
                                                                             {"Paragraph", "replace(paragraph,'_','')"},
                                                                             {"#Rechnungsmodul", null},
                                                                             {"Farbe", null},
                                                                             {"Icon", null},
                                                                         },
                                                                         "join GBRechnungsmodul WITH (NOLOCK) on GBRechnungsmodul.ID=GBArtikelstamm.#Rechnungsmodul"))
                   .Named<ILoaderQuery>("GBArtikelstamm");

            // GBBenutzer
            builder.Register<ILoaderQuery>(c =>
                                           {
                                               // As in the GBNebenkostenart registration, the
                                               // manager is resolved and discarded before the query
                                               // is built.
                                               c.Resolve<IAdressDataManager>(); //Registrierung

                                               // The text-colour column carries gesperrt cast to
                                               // int, so the colour follows that value row by row.
                                               return CreateDefaultLoaderQuery(c,
                                                                               "GBBenutzer",
                                                                               "GBBenutzer.ID",
                                                                               new OrderedDictionary<string, string>
                                                                               {
                                                                                 {"Name", null},
                                                                                 {"gesperrt", null},
                                                                                 {VELVORA.Core.Forms.Editors.ColoredLookUpEditConfigurator.TextFarbeColumnName, "cast(GBBenutzer.gesperrt as int)"},
                                                                               },
                                                                               string.Empty,
                                                                               "");
                                           })
                   .Named<ILoaderQuery>("GBBenutzer");

            // One factory serves three names. Each resolve builds its own instance with no filter,
            // ordered by the person display expression.
            builder.Register<ILoaderQuery>(c => CreateLoaderQueryForMitarbeiter(c))
                   .Named<ILoaderQuery>("GBMitarbeiter#Verantwortlich")
                   .Named<ILoaderQuery>("GBMitarbeiter#Aktiv")
                   .Named<ILoaderQuery>("GBMitarbeiter");

            // Limits the Mitarbeiter list to the current user when the rights configuration grants
            // Eigene_Tagebücher. Otherwise it resolves the plain GBMitarbeiter registration, so
            // both paths return a query over the same columns and joins.
            builder.Register<ILoaderQuery>(c =>
                                            {
                                                var rechtekonfigurationManager = c.Resolve<IRechtekonfiguration>();
                                                var hasEigeneTagebücher = rechtekonfigurationManager.Eigene_Tagebücher;
                                                // Without the right, the unfiltered registration is
                                                // returned and every employee is listed.
                                                if (!hasEigeneTagebücher)
                                               {
                                                   return c.ResolveNamed<ILoaderQuery>("GBMitarbeiter");
                                               }

                                                // The user's own ID is read at resolve time, so each
                                                // resolve filters by the MitarbeiterID that is
                                                // current then.
                                                var gEObüroParameter = c.Resolve<IGEObüroParameter>();
                                                var mitarbeiterId = gEObüroParameter.MitarbeiterID;
                                                // The ID is written into the filter as a number. For
                                                // example, MitarbeiterID 42 gives GBMitarbeiter.ID =
                                                // 42. The string overload fixes this text when the
                                                // query is built.
                                                return CreateLoaderQueryForMitarbeiter(c, $"GBMitarbeiter.ID = {mitarbeiterId}");
                                            })
                   .Named<ILoaderQuery>("GBMitarbeiter#RechtNurEigeneTagebücher");

            // Keeps employees whose group Kurzname starts with Ö. The default ordering by display
            // expression is replaced by name and then ID, so rows with equal names still come in a
            // fixed order.
            builder.Register<ILoaderQuery>(c => CreateLoaderQueryForMitarbeiter(c, "GBMitarbeitergruppe.Kurzname like 'Ö%'", "GBMitarbeiter.Name, GBMitarbeiter.ID"))
                   .Named<ILoaderQuery>("GBMitarbeiter#VorOrtTermin");



            // GBTätigkeitsart
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBTätigkeitsart",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             { "Name", null },
                                                                             { "Auftragsbezogen", null },
                                                                             { "Außen", "aussen" },
                                                                             { "Gesperrt", "gesperrt" },
                                                                             { "geschützt", null },
                                                                             { "Trupp", null },
                                                                         },
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBTätigkeitsart");

            // GBTermin
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBTermin",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             { "Betreff", null},
                                                                         },
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBTermin");

            // GBErlöskonto
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBErlöskonto",
                                                                         "GBErlöskonto.Guid",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                              { "Name", null },
                                                                         },
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBErlöskonto");

            // GBRechnungsmodul ohne LV
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBRechnungsmodul",
                                                                         "GBRechnungsmodul.ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             { "Name", null },
                                                                             { "_Klassenname", null },
                                                                         },
                                                                         null,
                                                                         "_Klassenname NOT LIKE '%LVAbrechnungsmodul'"))
                   .Named<ILoaderQuery>("ModuleOhneLeistungsverzeichnisse");

            // GBBlz
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBBlz",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             {"BIC", "BIC + ' (' + Name + ')'"},
                                                                             { "Name", null },
                                                                             {"BLZ", "cast(ID as varchar) + ' (' + Name + ')'"},
                                                                         },
                                                                         "",
                                                                         "veraltet=0",
                                                                         "Name"))
                   .Named<ILoaderQuery>("GBBlz");

            // GBBundesland
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBBundesland",
                                                                         "GBBundesland.ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             { "Name", "GBBundesland.Name"},
                                                                             { "LandId", "GBLand.Id"},
                                                                         },
                                                                         "join GBLand WITH (NOLOCK) ON GBLand.Kurzname=GBBundesland.LandKurzname",
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBBundesland");

            // GBAuftragsart
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBAuftragsart",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             { "Name", null},
                                                                             { "#Firma", null},
                                                                             { "gesperrt", null},
                                                                             { "Sortierung", null},
                                                                         },
                                                                         "",
                                                                         "",
                                                                         "Name"))
                   .Named<ILoaderQuery>("GBAuftragsart");

            // GBAuftrag
            builder.Register(c => CreateAuftragLoaderQuery(() => ArchiviertCondition.GetArchiviertCondition("GBAuftrag")))
                   .Named<ILoaderQuery>("GBAuftrag");

            // GBAuftrag#Projekt is registered only when a filter was passed to the constructor.
            // Without one, resolving that name fails in Autofac as an unregistered service.
            if (auftragFilter != null)
            {
                // The filter text is requested from auftragFilter, with GBAuftrag.ID as the
                // argument, each time the delegate runs rather than once at registration.
                builder.Register(c => CreateAuftragLoaderQuery(() => auftragFilter.GetAuftragFilterExpression("GBAuftrag.ID")))
                   .Named<ILoaderQuery>("GBAuftrag#Projekt");
            }

            // GBRechnung
            builder.Register(c =>
                         {
                            // The person display text uses the address data manager's SQL
                            // fragment, so the manager is resolved before the column map is built.
                            var dataManager = c.Resolve<IAdressDataManager>();

                            // In SQL, concatenating with NULL yields NULL under the default
                            // setting. So Nachname A with Vorname B gives 'A, B'; a NULL Vorname
                            // gives just 'A'; a NULL Nachname falls back to the FirmaOderPerson
                            // fragment.
                            var displayPerson = $@"isnull (Nachname + isnull(', ' + Vorname, ''), {dataManager.FirmaOderPerson})";

                            // The derived table t adds up each invoice's bookings. Rows with a
                            // Buchungsart other than -1 add to Betrag; rows with -1 add their
                            // negated amount to Bezahlt; rows whose Buchungsart modulo 100 is 4
                            // also add to mahnkosten. For example, rows (1, 100) and (-1, -40)
                            // give Betrag 100 and Bezahlt 40, so Offen is 60 while GBVorgang.ENDE
                            // is null and 0 once it is set. The inner joins drop invoices that
                            // lack any of the joined rows.
                            return CreateDefaultLoaderQuery(c,
                                                            "GBRechnung",
                                                            "GBRechnung.ID",
                                                            new OrderedDictionary<string, string>()
                                                            {
                                                                {"Nummer","GBRechnung.Nummer"},
                                                                {"Rechnungsart","substring(GBVorgangsart.Kurzname,1,1)"},
                                                                { "Offen","CASE WHEN GBVorgang.ENDE IS NULL THEN Betrag-Bezahlt ELSE 0 END"},
                                                                { "Ende", "GBVorgang.ENDE"},
                                                                { "Auftrag","GBAuftrag.Nummer"},
                                                                { "Adresse",displayPerson},
                                                                {"#Firma","GBAuftrag.#Firma"},
                                                                {"#Vorgangsart","GBVorgangsart.ID"}
                                                            },
                                                            @"
join GBAuftrag WITH (NOLOCK) on GBAuftrag.ID=GBRechnung.#Auftrag
join GBVorgang WITH (NOLOCK) on GBRechnung.#Vorgang=GBVorgang.ID
join GBAdresse WITH (NOLOCK) on GBVorgang.#Adresse = GBAdresse.ID
join GBVorgangsart WITH (NOLOCK) on GBVorgang.#Vorgangsart = GBVorgangsart.ID
join (
	select #rechnung
		, sum(case when #Buchungsart<>-1 then betrag else 0 end) Betrag
		, sum(case when #Buchungsart=-1 then -betrag else 0 end) Bezahlt
		, sum(case when #Buchungsart%100=4 then betrag else 0 end) mahnkosten
	from gbbuchung WITH (NOLOCK)
	group by #rechnung
) t on t.#rechnung = gbrechnung.id");
                         })
                   .Named<ILoaderQuery>("GBRechnung");

            // GBAngebot
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBAngebot",
                                                                         "GBAngebot.ID",
                                                                         new OrderedDictionary<string, string>()
                                                                            {
                                                                                {"Auftrag","GBAuftrag.Nummer"},
                                                                                {"Nummer","GBAngebot.Nummer"},
                                                                            },
                                                                         "join GBAuftrag WITH (NOLOCK) on GBAuftrag.ID=GBAngebot.#Auftrag"))
                   .Named<ILoaderQuery>("GBAngebot");

            // GBAdresse
            builder.RegisterType<AdresseLoaderQuery>()
                   .AsSelf()
                   .Named<ILoaderQuery>("GBAdresse#Schätzung")
                   .Named<ILoaderQuery>(tabellenNameAdresse)
                   .OnActivated(c => c.Instance.WithKurznamen = ShouldAddKurznameToDisplayName(c.Instance.TabellenName));

            // The Lieferant variant resolves a new AdresseLoaderQuery, which also runs that
            // registration's WithKurznamen handler, and then restricts it with NurMitKreditor. The
            // flag only affects this instance.
            builder.Register(c =>
                             {
                                var adressLoaderQuery = c.Resolve<AdresseLoaderQuery>();
                                // Set after activation, so it overrides whatever the instance had
                                // after construction and the OnActivated handler.
                                adressLoaderQuery.NurMitKreditor = true;
                                return adressLoaderQuery;
                             })
                   .Named<ILoaderQuery>("GBAdresse#Lieferant");

            // This query is created with new DefaultLoaderQuery instead of
            // CreateDefaultLoaderQuery, so no Kurzname or Farbe columns are added to its map.
            builder.Register<ILoaderQuery>(c =>
                                           {
                                               var dataManager = c.Resolve<IAdressDataManager>();

                                               // Each '{0}' in the AdressName fragment is replaced
                                               // by the text ', ' + and so becomes a separator
                                               // inside the SQL concatenation. Each part is
                                               // appended with a trailing ', ' only when it is
                                               // neither NULL nor empty. For example, only Plz
                                               // 12345 and Ort X filled gives '12345, X, ',
                                               // trailing separator included.
                                               var displayPerson = $@"
	case when {dataManager.AdressName.Replace("{0}", "', ' +")} is not null and len({dataManager.AdressName.Replace("{0}", "', ' +")})>0 then {dataManager.AdressName.Replace("{0}", "', ' +")} + ', ' else '' end + 
	case when {dataManager.Strasse} is not null and len({dataManager.Strasse})>0 then {dataManager.Strasse} + ', ' else '' end +
	case when Plz is not null and len(Plz)>0 then Plz + ', ' else '' end + 
	case when Ort is not null and len(Ort)>0 then Ort + ', ' else '' end";

                                               // The archive filter is passed as a delegate, so
                                               // ArchiviertCondition is evaluated for GBAdresse
                                               // only when the query invokes it.
                                               var loaderQuery =
                                                    new DefaultLoaderQuery(
                                                           tabellenNameAdresse,
                                                           "ID",
                                                           new OrderedDictionary<string, string>
                                                           {
                                                              { "Name", displayPerson },
                                                              { VELVORA.Core.Forms.Editors.ColoredLookUpEditConfigurator.TextFarbeColumnName, AdresseLoaderQuery.GetAdressTextFarbeSpalte() },
                                                           },
                                                           "",
                                                           () => ArchiviertCondition.GetArchiviertCondition(tabellenNameAdresse),
                                                           "");

                                               // The text-colour column comes from
                                               // AdresseLoaderQuery, so this variant colours rows
                                               // the same way that query does.
                                               return loaderQuery;
                                           })
                                   .Named<ILoaderQuery>("GBAdresse#Gemarkung");

            // GBRechnungsdatenArtikelstamm
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                            "GBRechnungsdatenartikelstamm",
                                                                            "GBRechnungsdatenartikelstamm.ID",
                                                                            new OrderedDictionary<string, string> {
                                                                                { "Name", @"
				CASE WHEN GBRechnungsdatenartikelstamm.NAME IS NULL THEN GBArtikelstamm.Name 
				ELSE GBRechnungsdatenartikelstamm.Name 
				END"}
                                                                            },
                                                                            "join GBArtikelstamm WITH (NOLOCK) on GBartikelstamm.ID=GBRechnungsdatenartikelstamm.#Artikelstamm",
                                                                            "",
                                                                            ""))
                   .Named<ILoaderQuery>("GBRechnungsdatenArtikelstamm");


            // GBGemarkung
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBGemarkung",
                                                                         "GBGemarkung.ID",
                                                                         new OrderedDictionary<string, string>()
                                                                         {
                                                                            {"GBGemarkung.Name", null },
                                                                            {"GBGemarkung.Schlüssel", null },
                                                                            {"Gemeinde","GBGemarkungsGemeinde.Name"},
                                                                            {"Kreis","GBGemarkungsKreis.Name"},
                                                                            {"Bezirk","GBGemarkungsBezirk.Name"},
                                                                            {"Land","GBGemarkungsLand.Name"}
                                                                         },
                                                                         @"
JOIN GBGemarkungsLinks links ON links.#Gemarkung=GBGemarkung.ID
LEFT JOIN GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID=links.#GemarkungsGemeinde
LEFT JOIN GBGemarkungsKreis ON GBGemarkungsKreis.ID=links.#GemarkungsKreis
LEFT JOIN GBGemarkungsBezirk ON GBGemarkungsBezirk.ID=links.#GemarkungsBezirk
LEFT JOIN GBGemarkungsLand ON GBGemarkungsLand.ID=links.#GemarkungsLand
",
                                                                         "",
                                                                         "GBGemarkung.Name"))
                   .Named<ILoaderQuery>("GBGemarkung");

            // GBRechnungsdaten 
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBRechnungsdaten",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string> {
                                                                             { "Ansatznr", null },
                                                                             { "Ansatzname", null },
                                                                             { "DisplayName", @"CASE WHEN Ansatzname <> '' then cast(AnsatzNr as varchar) + ' - ' + Ansatzname ELSE cast(Ansatznr as varchar) END"}
                                                                         },
                                                                         "",
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBRechnungsdaten");

            // GBVorgang
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBVorgang",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string> {
                                                                             { "Datum", null },
                                                                         },
                                                                         "",
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBVorgang");

            // GBVorgangsart
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBVorgangsart",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string> {
                                                                              { "Name", null },
                                                                              { "gesperrt", null },
                                                                         },
                                                                         "",
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBVorgangsart")
                   .Named<ILoaderQuery>("GBVorgangsart#Full")
                   .Named<ILoaderQuery>("GBVorgangsart#Folgevorgang")
                   .Named<ILoaderQuery>("GBMahnungen");

            // GBVorgangsart#Grenztermine
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBVorgangsart",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string> {
                                                                              { "Name", null},
                                                                              { "gesperrt", null},
                                                                              { "vororttermin", null },
                                                                         },
                                                                         "",
                                                                         "",
                                                                         ""))
                   .Named<ILoaderQuery>("GBVorgangsart#Grenztermine");

            // GBKonto
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBKonto",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string> {
                                                                             { "Name", "ISNULL(cast(Kontonummer as varchar)+isnull('/' + cast(case when kontonummer=Kontonummer_alt then null else Kontonummer_alt end as varchar),'') +Char(9) ,'') + ' ' + ISNULL(Name,'')"},
                                                                             { "Kontonummer", null },
                                                                             { "[Kontonummer alt]", "Kontonummer_alt" },
                                                                             { "Kontoname", "Name" },
                                                                             { "#Kontotyp", null },
                                                                             { "gesperrt", null },
                                                                         },
                                                                         "",
                                                                         "",
                                                                         "Kontonummer"))
                   .Named<ILoaderQuery>("GBAbschlagskonto")
                   .Named<ILoaderQuery>("GBGegenkonto")
                   .Named<ILoaderQuery>("GBKonto");

            // GBDienstreise
            builder.RegisterType<DienstreisenLoaderQuery>()
                   .Named<ILoaderQuery>("GBDienstreise");

            // GBReiseart
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBReiseart",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string> {
                                                                              { "Kurzname", null },
                                                                              { "Name", null },
                                                                              { "Faktor", null },
                                                                              { "Haushaltsstelle", null },
                                                                              { "Kostenstelle", null },
                                                                              { "Sachkonto", null },
                                                                              { "gesperrt", null },
                                                                         },
                                                                         "",
                                                                         "",
                                                                         "Kurzname"))
                   .Named<ILoaderQuery>("GBReiseart");




            // GBKraftfahrzeug
            builder.Register<ILoaderQuery>(c =>
                                           {
                                               // The vehicle type labels come from the enum's
                                               // TypeConverter and are built into the SQL. Values
                                               // other than Kfz and Fahrrad are shown as
                                               // "undefiniert", and null is shown as an empty
                                               // string.
                                               TypeConverter converter = TypeDescriptor.GetConverter(typeof(Fahrzeugart));
                                               // The column name goes into the CASE text unquoted,
                                               // as SQL identifier text.
                                               var cFahrzeugArt = "#Fahrzeugart";
                                               // Each branch compares the column with the enum
                                               // member's integer value and yields its converted
                                               // label as a quoted SQL literal. A NULL column is
                                               // tested first, so it never reaches the ELSE branch.
                                               var fahrzeugartText = $@"
CASE
	WHEN {cFahrzeugArt} IS NULL THEN ''
	WHEN {cFahrzeugArt} = {(int)Fahrzeugart.Kfz} THEN '{converter.ConvertToString(Fahrzeugart.Kfz)}'
  WHEN {cFahrzeugArt} = {(int)Fahrzeugart.Fahrrad} THEN '{converter.ConvertToString(Fahrzeugart.Fahrrad)}'
	ELSE 'undefiniert'
END";

                                               // Fahrer and Instrument come from LEFT JOINs, so
                                               // vehicles without a driver or instrument still
                                               // appear, with NULL in those columns. Ordering is by
                                               // Sortierung first, then by Name.
                                               return CreateDefaultLoaderQuery(c,
                                                                               "GBKraftfahrzeug",
                                                                               "GBKraftfahrzeug.ID",
                                                                               new OrderedDictionary<string, string>
                                                                               {
                                                                                   { "Name", "GBKraftfahrzeug.Name" },
                                                                                   { "Begründung_nötig", null },
                                                                                   { "privat", null },
                                                                                   { "Fahrer", "GBMitarbeiter.Name" },
                                                                                   { "Instrument", "GBInstrument.Name" },
                                                                                   { "zugelassen", null },
                                                                                   { "Fahrzeugart", fahrzeugartText },
                                                                                   { "#Firma", $"GBKraftfahrzeug.#Firma" },
                                                                                   { "gesperrt", $"GBKraftfahrzeug.gesperrt" },
                                                                                   { "Sortierung", $"GBKraftfahrzeug.Sortierung" }
                                                                               },
                                                                               @"
LEFT JOIN GBMitarbeiter ON GBMitarbeiter.ID = GBKraftfahrzeug.#Mitarbeiter#Fahrer
LEFT JOIN GBInstrument ON GBInstrument.ID=GBKraftfahrzeug.#Instrument
",
                                                                               "",
                                                                               "GBKraftfahrzeug.Sortierung, Name");
                                           })
                   .Named<ILoaderQuery>("GBKraftfahrzeug");


            // GBInstrument
            builder.Register<ILoaderQuery>(c => CreateDefaultLoaderQuery(c,
                                                                         "GBInstrument",
                                                                         "ID",
                                                                         new OrderedDictionary<string, string>
                                                                         {
                                                                             { "Name", null },
                                                                             { "Inventarnr", null },
                                                                             { "gesperrt", null }
                                                                         },
                                                                          "",
                                                                          "",
                                                                          "Name"))
                   .Named<ILoaderQuery>("GBInstrument");

            // Lagerort  registrieren
            builder.RegisterType<LagerortQuery>().Named<ILoaderQuery>("GBLagerort");

            //Fallback for a non specific queryloader
            builder.RegisterType<DefaultLoaderQuery>().Keyed<ILoaderQuery>(typeof(ILoaderQuery)).OnActivated(AddMissingColumns());
        }

        /// <summary>
        /// The Auftrag display format and sort direction are passed as delegates that read
        /// GEObüroMain.GBEinstellungen when invoked, so the settings are not captured at
        /// registration. The descending flag is true only for AuftragsSortierung.Absteigend.
        /// </summary>
        private AuftragLoaderQuery CreateAuftragLoaderQuery(Func<string> where)
        {
            return new AuftragLoaderQuery(
                                          () => GEObüroMain.GBEinstellungen.AuftragAnzeigeformat,
                                          () => GEObüroMain.GBEinstellungen.AuftragsComboboxSortierung ==
                                                Parameter.GEObüroEinstellungen.AuftragsSortierung.Absteigend,
                                          where.Invoke);
        }

        /// <summary>
        /// Every Mitarbeiter query is built from the same pieces: the display expression, a fresh
        /// column map, the two joins, an optional filter, and an ordering that falls back to the
        /// display expression when order is null. CreateDefaultLoaderQuery then extends the map.
        /// For GBMitarbeiter this may add a Kurzname key mapped to GBMitarbeiter.Name.
        /// </summary>
        private ILoaderQuery CreateLoaderQueryForMitarbeiter(IComponentContext c, string where = "", string order = null)
        {
            // The address data manager is resolved from the same context to supply the company
            // fallback inside the display expression.
            var displayPerson = GetMitarbeiterDisplayName(c.Resolve<IAdressDataManager>());

            var spalten = GetMitarbeiterSpalten(displayPerson);

            var join = GetMitarbeiterJoin();

            // With string arguments the string overload applies, so the filter is fixed when the
            // query is built. An empty where means no restriction.
            return CreateDefaultLoaderQuery(c,
                                            "GBMitarbeiter",
                                            "GBMitarbeiter.ID",
                                            spalten,
                                            join,
                                            where,
                                            order ?? displayPerson);
        }

        /// <summary>
        /// archiviert and the text-colour column both compare the gesperrt date with the current
        /// time converted to Central European time. They give 1 when gesperrt is at or before now
        /// and 0 otherwise, including when gesperrt is NULL. For example, gesperrt yesterday gives
        /// 1 and tomorrow gives 0. übergeordneteID is a constant NULL.
        /// </summary>
        private static OrderedDictionary<string, string> GetMitarbeiterSpalten(string displayPerson)
        {
            return new OrderedDictionary<string, string>()
                        {
                            { "Name", displayPerson},
                            { "Nachname", null }, //geht nur wenn tabellenName korrekt angegeben ist
                            { "Vorname", null },
                            { "archiviert", $@"cast (case when GBMitarbeiter.gesperrt<=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 else 0 end as bit)"},
                            { "übergeordneteID", "NULL"},
                            { "#Mitarbeitergruppe", null },
                            { "#Firma", null },
                            { VELVORA.Core.Forms.Editors.ColoredLookUpEditConfigurator.TextFarbeColumnName, $@"case when GBMitarbeiter.gesperrt<=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 else 0 end"},
                            { "_Mitarbeitergruppen_kurzname", "GBMitarbeitergruppe.Kurzname" },
                        };
        }

        /// <summary>
        /// Both are inner joins, so employees without a matching address or group row are not
        /// listed. The group join supplies _Mitarbeitergruppen_kurzname and the column used by the
        /// VorOrtTermin filter.
        /// </summary>
        private static string GetMitarbeiterJoin()
        {
            return @"join GBAdresse WITH (NOLOCK) ON GBMitarbeiter.#Adresse=GBAdresse.ID
												join GBMitarbeitergruppe WITH (NOLOCK) on GBMitarbeiter.#Mitarbeitergruppe=GBMitarbeitergruppe.ID";
        }

        /// <summary>
        /// Same NULL pattern as the invoice address: 'Nachname, Vorname', just Nachname when
        /// Vorname is NULL, and the manager's FirmaOhneLF fragment when Nachname is NULL.
        /// </summary>
        private static string GetMitarbeiterDisplayName(IAdressDataManager dataManager)
        {
            return $@"isnull (Nachname + isnull(', ' + Vorname, ''), {dataManager.FirmaOhneLF})";
        }

        /// <summary>
        /// Registers a list query under tableName. Its Name column hides names starting with an
        /// underscore behind '&lt;Suchergebnis&gt;'.
        /// </summary>
        private void RegisterListWithSearchResults(ContainerBuilder builder, string tableName)
        {
            builder.Register<ILoaderQuery>(c =>
                                           {
                                               var spalten = new OrderedDictionary<string, string>
                                                             {
                                                                 {
                                                                     "Name",
                                                                     @"case when SUBSTRING(Name, 1, 1)='_' then '<Suchergebnis>' else Name end"
                                                                 }
                                                             };

                                               // Lists the row named '_' followed by the current
                                               // user name, plus every row whose Name does not
                                               // start with an underscore. In LIKE, _ is a
                                               // wildcard, so it is escaped with '!'. Quotes in the
                                               // user name are doubled to stay inside the literal:
                                               // user a'b gives Name='_a''b'. A null UserName makes
                                               // the ?. yield null, and the concatenation then
                                               // gives Name='_'. UserName is read at every resolve.
                                               var where =
                                                   "Name='_" + GEObüroMain.UserName?.Replace("'", "''") +
                                                   "' OR NAME NOT like '!_%' ESCAPE '!'";
                                               return CreateDefaultLoaderQuery(c,
                                                                               tableName,
                                                                               "ID",
                                                                               spalten,
                                                                               string.Empty,
                                                                               where,
                                                                               "Name");
                                           })
                   .Named<ILoaderQuery>(tableName);
        }

        /// <summary>
        /// Used by the FirmaLoaderQuery and AdresseLoaderQuery activation handlers. Unlike the
        /// GBMitarbeiter and GBAdresstyp checks, it uses the list's Contains rather than a
        /// case-insensitive compare.
        /// </summary>
        private bool ShouldAddKurznameToDisplayName(string tabellenName)
        {
            return kurznamenAddToDisplayNameTabellenNamen.Contains(tabellenName);
        }

        /// <summary>
        /// Returns the activation handler for the keyed fallback DefaultLoaderQuery, which Autofac
        /// builds without CreateDefaultLoaderQuery. The handler applies the same Kurzname and Farbe
        /// extension to the instance's own column map after construction.
        /// </summary>
        private Action<IActivatedEventArgs<DefaultLoaderQuery>> AddMissingColumns()
        {
            return args =>
                               {
                                   var loaderQuery = args.Instance;

                                   // Works on SpaltenOhneIDDictionary, the map without the ID
                                   // column, so the additions land on the same kind of map that
                                   // CreateDefaultLoaderQuery extends.
                                   AddFarbeAndKurznameSpalten(args.Context,
                                                              loaderQuery.TabellenName,
                                                              loaderQuery.SpaltenOhneIDDictionary);
                               };
        }

        /// <summary>
        /// Prefers a descriptor registered under the table name and otherwise falls back to the
        /// unnamed default registration. ResolveOptionalNamed returns null when the name is not
        /// registered, which triggers that fallback.
        /// </summary>
        private IRepositoryItemDescriptor GetDescriptor(IComponentContext context, string tabellenName)
        {
            return context.ResolveOptionalNamed<IRepositoryItemDescriptor>(tabellenName) ??
                   context.Resolve<IRepositoryItemDescriptor>();
        }

        /// <summary>
        /// Order matters. Whether a Kurzname is missing is computed once, before any change, and
        /// the display step runs first while the map still holds only the caller's keys. The
        /// Kurzname column added afterwards therefore cannot suppress the display prefix. The Farbe
        /// step runs last and depends on neither.
        /// </summary>
        private void AddFarbeAndKurznameSpalten(IComponentContext context,
                                                string tabellenName,
                                                OrderedDictionary<string, string> spaltenDict)
        {
            var isMitarbeiterTabelle = IsMitarbeiterTabelle(tabellenName);
            var isAdresstypTabelle = IsAdresstypTabelle(tabellenName);

            // GBMitarbeiter always counts as missing a Kurzname, because its Kurzname is the
            // employee Name column. Other tables count as missing when no key resolves to Kurzname
            // through GetColumnName; for example, keys Name and Sortierung give null.
            var isKurznameInSpaltenMissing = IsKurzNameInSpaltenMissing(spaltenDict, isMitarbeiterTabelle);

            AddKurznameToDisplayName(spaltenDict,
                                     tabellenName,
                                     isMitarbeiterTabelle,
                                     isKurznameInSpaltenMissing,
                                     isAdresstypTabelle,
                                     context);

            AddKurznameToSpalten(spaltenDict, tabellenName, isMitarbeiterTabelle, isKurznameInSpaltenMissing);

            AddFarbeToSpalten(spaltenDict, tabellenName);
        }

        private bool IsMitarbeiterTabelle(string tabellenName)
        {
            // Case-insensitive, so gbmitarbeiter in any letter case also counts as the employee
            // table.
            return string.Compare(tabellenName, "GBMitarbeiter", true) == 0;
        }

        private bool IsAdresstypTabelle(string tabellenName)
        {
            // Case-insensitive like the employee check. A match lets GBAdresstyp into the
            // display-name step even when it is not in the configured list.
            return string.Compare(tabellenName, "GBAdresstyp", true) == 0;
        }

        private bool IsKurzNameInSpaltenMissing(OrderedDictionary<string, string> spaltenDict, bool isMitarbeiter)
        {
            // The suffix search in GetColumnName also finds prefixed keys such as
            // {table}.Kurzname, which is the form AddKurznameToSpalten adds.
            return isMitarbeiter || GetColumnName("Kurzname", spaltenDict.Keys) == null;
        }

        /// <summary>
        /// Adds a plain {table}.Farbe column only for tables in the Farbe list, and only when no
        /// existing key ends in Farbe. Maps that already carry a Farbe key, such as GBArtikelstamm
        /// or GBAufgabenStatus, are left unchanged.
        /// </summary>
        private void AddFarbeToSpalten(OrderedDictionary<string, string> spaltenDict, string tabellenName)
        {
            // A null list turns the Farbe step off for every table.
            if (farbenTabellenNamen == null)
            {
                return;
            }

            var keyIsMember = farbenTabellenNamen.Contains(tabellenName);
            if (!keyIsMember)
            {
                return;
            }

            // Any key ending in Farbe counts, including a colour key added under another name, as
            // long as its name ends that way.
            var farbeExist = ExistFarbeColumn(spaltenDict);
            if (farbeExist)
            {
                return;
            }

            // For example, a listed table X without a colour key gets X.Farbe mapped to null, so
            // that column is selected as is.
            spaltenDict.Add($"{tabellenName}.Farbe", null);
        }

        /// <summary>
        /// Skips tables outside the Kurzname-column list and maps that already have a Kurzname. The
        /// missing flag was computed before the display step changed anything.
        /// </summary>
        private void AddKurznameToSpalten(OrderedDictionary<string, string> spaltenDict,
                                          string tabellenName,
                                          bool isMitarbeiterTabelle,
                                          bool isKurznameInSpaltenMissing)
        {
            // Unlike the Farbe list, this list is not checked for null before Contains is called.
            if (!kurznamenAddToSpaltenTabellenNamen.Contains(tabellenName))
            {
                return;
            }

            if (!isKurznameInSpaltenMissing)
            {
                return;
            }

            AddKurznameToSpalten(spaltenDict, tabellenName, isMitarbeiterTabelle);
        }

        /// <summary>
        /// The employee table's Kurzname key is mapped to GBMitarbeiter.Name. Other tables select
        /// their own {table}.Kurzname under that prefixed key.
        /// </summary>
        private static void AddKurznameToSpalten(OrderedDictionary<string, string> spaltenDict,
                                                 string tabellenName,
                                                 bool isMitarbeiterTabelle)
        {

            if (isMitarbeiterTabelle)
            {
                spaltenDict.Add("Kurzname", "GBMitarbeiter.Name");
            }
            else
            {
                spaltenDict.Add($"{tabellenName}.Kurzname", null);
            }
        }

        /// <summary>
        /// The prefix step is reached for tables in the display-name list, and for GBAdresstyp
        /// regardless of that list, but only when the map has no Kurzname yet. The display column
        /// comes from the table's descriptor.
        /// </summary>
        private void AddKurznameToDisplayName(OrderedDictionary<string, string> spaltenDict,
                                              string tabellenName,
                                              bool isMitarbeiterTabelle,
                                              bool isKurznameInSpaltenMissing,
                                              bool isAdresstypTabelle,
                                              IComponentContext context)
        {
            if (!kurznamenAddToDisplayNameTabellenNamen.Contains(tabellenName) && !isAdresstypTabelle)
            {
                return;
            }

            // An existing Kurzname column means the caller already shows the short name, so the
            // display expression is left as given.
            if (!isKurznameInSpaltenMissing)
            {
                return;
            }

            // May be null when the descriptor's display member matches no key. The overload below
            // then leaves the map unchanged.
            var displayColumnName = GetDisplayColumnName(context, tabellenName, spaltenDict);
            AddKurznameToDisplayName(tabellenName, spaltenDict, isMitarbeiterTabelle, displayColumnName);
        }

        /// <summary>
        /// Wraps the existing display expression, or the key itself when its value is null, with a
        /// prefix. For example, a display key Name mapped to null in table X becomes the CASE on
        /// X.Kurzname followed by + Name. That yields K, a tab and the name when Kurzname is K, and
        /// just the name when Kurzname is NULL or empty.
        /// </summary>
        private void AddKurznameToDisplayName(string tabellenName,
                                              OrderedDictionary<string, string> spaltenDict,
                                              bool isMitarbeiterTabelle,
                                              string displayColumnName)
        {
            // No matching display key means nothing is prefixed.
            if (displayColumnName == null)
            {
                return;
            }

            // Looked up by the key GetColumnName returned, which is always one of the map's keys.
            var displayName = spaltenDict[displayColumnName];

            string presentationAdditionalDisplayName;
            if (isMitarbeiterTabelle)
            {
                // For employees the prefix is the employee Name column plus a tab, matching the
                // Kurzname key added for that table.
                presentationAdditionalDisplayName = $"GBMitarbeiter.Name + Char(9)";
            }
            else
            {
                // The CASE stops a NULL Kurzname from turning the whole concatenation NULL, and
                // stops an empty one from adding a lone tab.
                presentationAdditionalDisplayName = $@"
CASE
  WHEN {tabellenName}.Kurzname IS NULL OR {tabellenName}.Kurzname='' THEN ''
  ELSE {tabellenName}.Kurzname + Char(9)
END
";
            }

            // Replaces the value under the same key, so the column keeps its name and its position
            // in the ordered map.
            spaltenDict[displayColumnName] = presentationAdditionalDisplayName + " + " +
                                             (displayName ?? displayColumnName);
        }

        /// <summary>
        /// Asks the descriptor for the table's display member and maps it to a key of this map,
        /// which may carry a different prefix. Returns null when no key fits.
        /// </summary>
        private string GetDisplayColumnName(IComponentContext context,
                                            string tabellenName,
                                            OrderedDictionary<string, string> spaltenDict)
        {
            var descriptor = GetDescriptor(context, tabellenName);
            // The descriptor may name the column with a table prefix, which is why the next step
            // matches it against the map's keys.
            var displayColum = descriptor.GetDisplayMember(tabellenName);
            displayColum = GetColumnName(displayColum, spaltenDict.Keys);
            return displayColum;
        }

        private bool ExistFarbeColumn(OrderedDictionary<string, string> spaltenDict)
        {
            // Matches keys with or without a prefix, such as Farbe or X.Farbe.
            return spaltenDict.Keys.Where(spalte => spalte.EndsWith("Farbe")).Count() > 0;
        }

        /// <summary>
        /// Resolves columnName to one of the keys in three steps: exact match, then the part after
        /// the last dot, then the first key that ends with a dot plus that name, ignoring case.
        /// Returns null when none fits. For example, GBRechnungsmodul.Name against keys Name and
        /// _Klassenname returns Name in the second step. Text against Name and GBNebenkosten.Text
        /// returns GBNebenkosten.Text in the third.
        /// </summary>
        private string GetColumnName(string columnName, ICollection<string> columnNames)
        {
            if (columnNames.Contains(columnName))
            {
                return columnName;
            }

            // manche Editoren, z.B. GBRechnungsmodul geben den Spaltennamen mit Prefix GBTabellenname an. Versuche diesen auch noch zu finden.
            if (columnName.Contains("."))
            {
                // For example, GBX.Name becomes Name before the second exact match.
                columnName = GetTextOhnePrefix(columnName);
                if (columnNames.Contains(columnName))
                {
                    return columnName;
                }
            }

            //Das könnte der Fall sein, wenn in columnNames mehrere Spalten gleichen Inhaltes, aber mit unterschiedlichen Präfixen vorhanden sind.
            if (!columnName.Contains("."))
            {
                // The leading dot makes the suffix test match whole names only. .Name does not
                // match Kurzname, whereas plain Name would, because Kurzname ends in name when
                // case is ignored.
                columnName = $".{columnName}";
            }
            foreach (var spaltenName in columnNames)
            {
                // Returns the first key in map order that matches, so when several prefixed keys
                // share the suffix, the earliest one wins.
                if (spaltenName.EndsWith(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return spaltenName;
                }
            }

            // Callers treat null as no such column. The Kurzname check then adds one, and the
            // display step skips prefixing.
            return null;
        }

        /// <summary>
        /// Returns the part after the last dot, or the text unchanged if it has no dot. For
        /// example, a.b.Name gives Name.
        /// </summary>
        private string GetTextOhnePrefix(string text)
        {
            if (text.Contains("."))
            {
                text = text.Substring(text.LastIndexOf(".") + 1);
            }
            return text;
        }
    }
}
