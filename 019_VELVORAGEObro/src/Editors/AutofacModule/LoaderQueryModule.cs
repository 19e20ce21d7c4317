/*
 * Registers with Autofac, under string names, the loader queries that tell a lookup which table,
 * id column, display columns, joins, filter and sort order to read. Most registrations build an
 * ordered column dictionary and pass it to CreateDefaultLoaderQuery. In that dictionary a null
 * value means the key itself is the column, and a non-null value is a SQL expression for it.
 * Before constructing the query, that helper runs AddFarbeAndKurznameSpalten, which uses the two
 * table-name lists given to the constructor to prefix the display column with a short name and to
 * append a colour column. The registered lambdas run at resolve time, so the lists are read then,
 * not while Load runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Autofac;
using Autofac.Core;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Descriptors;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Firmen.Data;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Editors.AutofacModule
{
	/// <summary>
	/// Autofac module whose only job is registration; every query is constructed lazily inside a
	/// registration lambda.
	/// </summary>
	public class LoaderQueryModule : Module
	{
		/// <summary>
		/// Tables that get an extra "&lt;table&gt;.Farbe" column when none of their column keys
		/// already ends in "Farbe"; a null list switches this off.
		/// </summary>
		private readonly IEnumerable<string> farbenTabellenNamen;
		/// <summary>
		/// Tables whose display column is prefixed with their Kurzname; FirmaLoaderQuery also
		/// consults this list to set WithKurznamen.
		/// </summary>
		private readonly IEnumerable<string> kurzNamenTabellenNamen;

		/// <summary>
		/// Shared by every address registration, both as the table name and as the key for the
		/// archive condition.
		/// </summary>
		private const string tabellenNameAdresse = "GBAdresse";

		/// <summary>
		/// Both lists are stored as given. kurzNamenTabellenNamen is later used with Contains
		/// without a null check, so it must not be null.
		/// </summary>
		public LoaderQueryModule(IEnumerable<string> farbenTabellenNamen, IEnumerable<string> kurzNamenTabellenNamen)
		{
			this.kurzNamenTabellenNamen = kurzNamenTabellenNamen;
			this.farbenTabellenNamen = farbenTabellenNamen;
		}

		/// <summary>
		/// Mutates the caller's spalten in place before handing it to DefaultLoaderQuery, so each
		/// registration lambda must build a fresh dictionary per resolve.
		/// </summary>
		private ILoaderQuery CreateDefaultLoaderQuery(IComponentContext context, string tabellenName, string idSpaltenName,
			OrderedDictionary<string, string> spalten, string joins, string where = "", string order = "")
		{
			AddFarbeAndKurznameSpalten(context, tabellenName, spalten);
			return new DefaultLoaderQuery(tabellenName, idSpaltenName, spalten, joins, where, order);
		}
		/// <summary>
		/// Same as above, but the where clause is passed as a delegate instead of fixed text, so
		/// the filter can be computed by the delegate rather than frozen at registration.
		/// </summary>
		private ILoaderQuery CreateDefaultLoaderQuery(IComponentContext context, string tabellenName, string idSpaltenName, OrderedDictionary<string, string> spalten,
			string joins, Func<string> where, string order = "")
		{
			AddFarbeAndKurznameSpalten(context, tabellenName, spalten);
			return new DefaultLoaderQuery(tabellenName, idSpaltenName, spalten, joins, where, order);
		}

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			// InstancePerLifetimeScope shares one instance per lifetime scope; registrations
			// without it get Autofac's default of a new instance per resolve.
			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null}
				};
				return CreateDefaultLoaderQuery(c, "GBAuftragsübersichtAnsicht", "GBAuftragsübersichtAnsicht.ID", spalten, "", "");
			}).Named<ILoaderQuery>("GBAuftragsübersichtAnsichtAuswahl").InstancePerLifetimeScope();

			// Registered AsSelf and under two names. After activation, WithKurznamen is true only
			// when the instance's TabellenName is in the short-name table list.
			builder.RegisterType<FirmaLoaderQuery>().AsSelf().Named<ILoaderQuery>("GBFirma")
				.Named<ILoaderQuery>("firmaLoaderQuery")
				.OnActivated(c => c.Instance.WithKurznamen = kurzNamenTabellenNamen.Contains(c.Instance.TabellenName))
				.InstancePerLifetimeScope();

			// DisplayName joins number and name with a tab, e.g. Nummer 12 and Name "Bau" give
			// "12<TAB>Bau".
			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{ "DisplayName", "cast(Nummer as varchar)+Char(9)+ Name" },
					{"Nummer", null},
					{"Name", null},
					{"Gesperrt", null}
				};
				return CreateDefaultLoaderQuery(c, "GBKostenstelle", "GBKostenstelle.ID",
					spalten, null);
			}).Named<ILoaderQuery>("GBKostenstelle");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"Dokumenttyp", null},
					{"erzeugt", null}
				};
				return CreateDefaultLoaderQuery(c, "GBDokument", "GBDokument.ID", spalten, null);
			}).Named<ILoaderQuery>("GBDokument");

			// AsSelf is needed so the "GBEingangsrechnungOffen" lambda below can resolve the
			// concrete type and set NurUnbezahlte on it.
			builder.RegisterType<EingangsrechnungQuery>().AsSelf().Named<ILoaderQuery>("GBEingangsrechnung");
			builder.Register(c =>
			{
				var result = c.Resolve<EingangsrechnungQuery>();
				result.NurUnbezahlte = true;
				return result;
			}).Named<ILoaderQuery>("GBEingangsrechnungOffen");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"_Klassenname", null}
				};
				return CreateDefaultLoaderQuery(c, "GBRechnungsmodul", "GBRechnungsmodul.ID", spalten, null);
			}).Named<ILoaderQuery>("GBRechnungsmodul");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null}
				};
				// Only rows where both #Computer and #Benutzer are null are listed.
				return CreateDefaultLoaderQuery(c, "GBDruckart", "GBDruckart.ID", spalten, null,
					"#Computer is null and #Benutzer is null ");
			}).Named<ILoaderQuery>("GBDruckart");

			builder.Register(c =>
			{
				// Name is taken from the joined GBNebenkostenart row, and the other columns are
				// qualified because two tables are in the query.
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", "GBNebenkostenart.Name"},
					{"GBNebenkosten.Text", null},
					{"GBNebenkosten.Datum", null},
					{"GBNebenkosten.abgerechnet", null}
				};
				string joins =
					"inner join GBNebenkostenart WITH (NOLOCK) on GBNebenkostenart.ID = GBNebenkosten.#Nebenkostenart";
				return CreateDefaultLoaderQuery(c, "GBNebenkosten", "GBNebenkosten.ID", spalten,
					joins, "", "GBNebenkosten.Datum");
			}).Named<ILoaderQuery>("GBNebenkosten");

			builder.Register(c =>
			{
				IAdressDataManager dataManager = c.Resolve<IAdressDataManager>();
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"Preis", null},
					{"#Abrechnungsart", null},
					{"#Nebenkostengruppe", null},
					{"gesperrt", null}
				};
				return CreateDefaultLoaderQuery(c, "GBNebenkostenart", "GBNebenkostenart.ID", spalten,
					string.Empty, "", "GBNebenkostenart.Name");
			}).Named<ILoaderQuery>("GBNebenkostenart");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"ausblenden", null}
				};
				return CreateDefaultLoaderQuery(c, "GBProjekt", "GBProjekt.ID", spalten, null);
			}).Named<ILoaderQuery>("GBProjekt");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"Sortierung", null},
					{"Gesperrt", null}
				};
				// The id column is unqualified here; with no joins there is only one ID in scope.
				return CreateDefaultLoaderQuery(c, "GBAdresstyp", "ID", spalten, "");
			}).Named<ILoaderQuery>("GBAdresstyp");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"Farbe", null}
				};
				return CreateDefaultLoaderQuery(c, "GBAufgabenStatus", "ID", spalten, "");
			}).Named<ILoaderQuery>("GBAufgabenStatus");

			// Both lists share the search-result filtering defined in
			// RegisterListWithSearchResults.
			RegisterListWithSearchResults(builder, "GBAuftragsliste");
			RegisterListWithSearchResults(builder, "GBAdressliste");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", "case when Paragraph is null then GBArtikelstamm.Kurzname\r\nelse replace(paragraph,'_','') end +Char(9) +GBArtikelstamm.Name"},
					{"GBArtikelstamm.Guid", null},
					{"GBRechnungsmodul._Klassenname", null},
					{"Paragraph", "replace(paragraph,'_','')"},
					{"#Rechnungsmodul", null},
					{"Farbe", null},
					{"Icon", null}
				};
				return CreateDefaultLoaderQuery(c, "GBArtikelstamm", "GBArtikelstamm.ID", spalten,
					"join GBRechnungsmodul WITH (NOLOCK) on GBRechnungsmodul.ID=GBArtikelstamm.#Rechnungsmodul");
			}).Named<ILoaderQuery>("GBArtikelstamm");

			builder.Register(c =>
			{
				IAdressDataManager dataManager = c.Resolve<IAdressDataManager>();
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"gesperrt", null},
					{ColoredLookUpEditConfigurator.TextFarbeColumnName, "cast(GBBenutzer.gesperrt as int)"}
				};
				return CreateDefaultLoaderQuery(c, "GBBenutzer", "GBBenutzer.ID", spalten, string.Empty, "");
			}).Named<ILoaderQuery>("GBBenutzer");

			// Same query under two names; it is sorted by the same person expression that forms
			// the Name column.
			builder.Register(c =>
			{
				string displayPerson = GetMitarbeiterDisplayName(c.Resolve<IAdressDataManager>());
				OrderedDictionary<string, string> spalten = GetMitarbeiterSpalten(displayPerson);

				string joins = GetMitarbeiterJoin();
				return CreateDefaultLoaderQuery(c, "GBMitarbeiter", "GBMitarbeiter.ID", spalten, joins, "", displayPerson);

			}).Named<ILoaderQuery>("GBMitarbeiterVerantwortlich").Named<ILoaderQuery>("GBMitarbeiter");

			builder.Register(c =>
			{
				string displayPerson = GetMitarbeiterDisplayName(c.Resolve<IAdressDataManager>());
				OrderedDictionary<string, string> spalten = GetMitarbeiterSpalten(displayPerson);

				string joins = GetMitarbeiterJoin();
				// Identical to the employee query except for the filter, which keeps only employee
				// groups whose Kurzname starts with "Ö".
				return CreateDefaultLoaderQuery(c, "GBMitarbeiter", "GBMitarbeiter.ID", spalten, joins, "GBMitarbeitergruppe.Kurzname like 'Ö%'", displayPerson);

			}).Named<ILoaderQuery>("GBMitarbeiterVorOrtTermin");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"Auftragsbezogen", null},
					{"Außen", "aussen"},
					{"Gesperrt", "gesperrt"},
					{"geschützt", null}
				};
				return CreateDefaultLoaderQuery(c, "GBTätigkeitsart", "ID", spalten, "", "");
			}).Named<ILoaderQuery>("GBTätigkeitsart");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Betreff", null}
				};
				return CreateDefaultLoaderQuery(c, "GBTermin", "ID", spalten, "", "");
			}).Named<ILoaderQuery>("GBTermin");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null}
				};
				return CreateDefaultLoaderQuery(c, "GBErlöskonto", "GBErlöskonto.Guid", spalten, "", "");
			}).Named<ILoaderQuery>("GBErlöskonto");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"_Klassenname", null}
				};
				// Same columns as "GBRechnungsmodul", but it excludes modules whose _Klassenname
				// ends in LVAbrechnungsmodul.
				return CreateDefaultLoaderQuery(c, "GBRechnungsmodul", "GBRechnungsmodul.ID", spalten, null, "_Klassenname NOT LIKE '%LVAbrechnungsmodul'", "");
			}).Named<ILoaderQuery>("ModuleOhneLeistungsverzeichnisse");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"BIC", "BIC + ' (' + Name + ')'"},
					{"Name", null},
					{"BLZ", "cast(ID as varchar) + ' (' + Name + ')'"}
				};
				return CreateDefaultLoaderQuery(c, "GBBlz", "ID", spalten, "", "veraltet=0", "Name");
			}).Named<ILoaderQuery>("GBBlz");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", "GBBundesland.Name"},
					{"LandId", "GBLand.Id"}
				};
				string joins = "join GBLand WITH (NOLOCK) ON GBLand.Kurzname=GBBundesland.LandKurzname";
				return CreateDefaultLoaderQuery(c, "GBBundesland", "GBBundesland.ID", spalten, joins);
			}).Named<ILoaderQuery>("GBBundesland");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"#Firma", null},
					{"gesperrt", null}
				};
				return CreateDefaultLoaderQuery(c, "GBAuftragsart", "ID", spalten, "", "", "Name");
			}).Named<ILoaderQuery>("GBAuftragsart");

			builder.Register(c =>
			{
				// The three delegates read the global settings and archive condition each time
				// they are invoked, so changed settings take effect without re-registering.
				return new AuftragLoaderQuery(
					() => GEObüroMain.GBEinstellungen.AuftragAnzeigeformat,
					() => GEObüroMain.GBEinstellungen.AuftragsComboboxSortierung == GEObüroEinstellungen.AuftragsSortierung.Absteigend,
					() => ArchiviertCondition.GetArchiviertCondition("GBAuftrag"));
			}).Named<ILoaderQuery>("GBAuftrag");

			builder.Register(c =>
			{
				IAdressDataManager dataManager = c.Resolve<IAdressDataManager>();
				// Uses "Nachname, Vorname" when Nachname is set; otherwise it falls back to the
				// data manager's FirmaOderPerson expression.
				var adresseText = "isnull (Nachname + isnull(', ' + Vorname, ''), " + dataManager.FirmaOderPerson + ")";
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Nummer", "GBRechnung.Nummer"},
					{"Rechnungsart", "substring(GBVorgangsart.Kurzname,1,1)"},
					{"Offen", "CASE WHEN GBVorgang.ENDE IS NULL THEN Betrag-Bezahlt ELSE 0 END"},
					{"Ende", "GBVorgang.ENDE"},
					{"Auftrag", "GBAuftrag.Nummer"},
					{"Adresse", adresseText},
					{"#Firma", "GBAuftrag.#Firma"},
					{"#Vorgangsart", "GBVorgangsart.ID"}
				};
				// The derived table sums bookings per invoice. Rows with #Buchungsart -1 are
				// negated into Bezahlt and all others count toward Betrag; e.g. 100 and -30 give
				// Betrag 100, Bezahlt 30, Offen 70. Because the join is inner, invoices without
				// any booking row are not listed.
				string joins = @"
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
) t on t.#rechnung = gbrechnung.id";
				return CreateDefaultLoaderQuery(c, "GBRechnung", "GBRechnung.ID", spalten, joins, "");

			}).Named<ILoaderQuery>("GBRechnung");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Auftrag", "GBAuftrag.Nummer"},
					{"Nummer", "GBAngebot.Nummer"}
				};
				string joins = "join GBAuftrag WITH (NOLOCK) on GBAuftrag.ID=GBAngebot.#Auftrag";
				return CreateDefaultLoaderQuery(c, "GBAngebot", "GBAngebot.ID", spalten, joins);
			}).Named<ILoaderQuery>("GBAngebot");

			// Shared factory for the address queries that differ only in their where delegate; it
			// builds the address columns and passes the delegate on unchanged.
			Func<IComponentContext, Func<string>, ILoaderQuery> adresseFromZustaendigenQuery = (c, whereFunc) =>
			{
				OrderedDictionary<string, string> spalten = GetAdressSpalten(c, tabellenNameAdresse);
				return CreateDefaultLoaderQuery(c, tabellenNameAdresse, "ID", spalten, "", whereFunc, "");
			};

			// Registered under the plain address table name as well, with only the archive
			// condition as filter.
			builder.Register(c => adresseFromZustaendigenQuery(c, () => ArchiviertCondition.GetArchiviertCondition(tabellenNameAdresse)))
				.Named<ILoaderQuery>("GBAdresseSchätzung").Named<ILoaderQuery>(tabellenNameAdresse);

			// Adds a second condition, a non-null creditor account, joined with AND to the archive
			// condition.
			builder.Register(c => adresseFromZustaendigenQuery(c, () =>
					StringExtensions.JoinWithoutEmpty(" AND ", ArchiviertCondition.GetArchiviertCondition(tabellenNameAdresse), "GBAdresse.#Konto#Kreditor is not null")))
				.Named<ILoaderQuery>("GBAdresseLieferant");

			builder.Register(c =>
			{
				IAdressDataManager dataManager = c.Resolve<IAdressDataManager>();
				// Each non-empty part gets ", " appended, so a trailing separator stays; e.g. Plz
				// "12345" and Ort "Musterstadt" end in "12345, Musterstadt, ".
				var name = string.Format(@"
	case when {0} is not null and len({0})>0 then {0} + ', ' else '' end + 
	case when {1} is not null and len({1})>0 then {1} + ', ' else '' end +
	case when Plz is not null and len(Plz)>0 then Plz + ', ' else '' end + 
	case when Ort is not null and len(Ort)>0 then Ort + ', ' else '' end",
						dataManager.AdressName.Replace("{0}", "', ' +"), dataManager.Strasse);
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", name},
					{ColoredLookUpEditConfigurator.TextFarbeColumnName, GetAdressTextFarbeSpalte()}
				};
				// Constructed directly instead of through CreateDefaultLoaderQuery, so no Kurzname
				// prefix or colour column is added to this query.
				return new DefaultLoaderQuery(tabellenNameAdresse, "ID", spalten, "",
					() => ArchiviertCondition.GetArchiviertCondition(tabellenNameAdresse), "");
			}).Named<ILoaderQuery>("GBAdresseGemarkung");

			builder.Register(c =>
			{
				// Prefers the invoice-data article's own name and falls back to the master article
				// name when it is null.
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", @"
				CASE WHEN GBRechnungsdatenartikelstamm.NAME IS NULL THEN GBArtikelstamm.Name 
				ELSE GBRechnungsdatenartikelstamm.Name 
				END"}
				};
				return CreateDefaultLoaderQuery(c, "GBRechnungsdatenartikelstamm", "GBRechnungsdatenartikelstamm.ID", spalten,
					"join GBArtikelstamm WITH (NOLOCK) on GBartikelstamm.ID=GBRechnungsdatenartikelstamm.#Artikelstamm");
			}).Named<ILoaderQuery>("GBRechnungsdatenArtikelstamm");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"GBGemarkung.Name", null},
					{"GBGemarkung.Schlüssel", null},
					{"Gemeinde", "GBGemarkungsGemeinde.Name"},
					{"Kreis", "GBGemarkungsKreis.Name"},
					{"Bezirk", "GBGemarkungsBezirk.Name"},
					{"Land", "GBGemarkungsLand.Name"}
				};
				// The inner join on the link table drops districts without a link row. The left
				// joins keep a row when its municipality, county, region or state is missing,
				// leaving that column null.
				string joins = @"
JOIN GBGemarkungsLinks links ON links.#Gemarkung=GBGemarkung.ID
LEFT JOIN GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID=links.#GemarkungsGemeinde
LEFT JOIN GBGemarkungsKreis ON GBGemarkungsKreis.ID=links.#GemarkungsKreis
LEFT JOIN GBGemarkungsBezirk ON GBGemarkungsBezirk.ID=links.#GemarkungsBezirk
LEFT JOIN GBGemarkungsLand ON GBGemarkungsLand.ID=links.#GemarkungsLand
";
				return CreateDefaultLoaderQuery(c, "GBGemarkung", "GBGemarkung.ID"
					, spalten, joins, "", "GBGemarkung.Name");
			}).Named<ILoaderQuery>("GBGemarkung");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Ansatznr", null},
					{"Ansatzname", null},
					{"DisplayName", "CASE WHEN Ansatzname <> '' then cast(AnsatzNr as varchar) + ' - ' + Ansatzname ELSE cast(Ansatznr as varchar) END"}
				};
				return CreateDefaultLoaderQuery(c, "GBRechnungsdaten", "ID", spalten, "", "");
			}).Named<ILoaderQuery>("GBRechnungsdaten");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Datum", null}
				};
				return CreateDefaultLoaderQuery(c, "GBVorgang", "ID", spalten, "", "");
			}).Named<ILoaderQuery>("GBVorgang");

			// One column set serves four names; each resolve still builds its own instance.
			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"gesperrt", null}
				};
				return CreateDefaultLoaderQuery(c, "GBVorgangsart", "ID", spalten, "", "");
			})
				.Named<ILoaderQuery>("GBVorgangsart")
				.Named<ILoaderQuery>("GBVorgangsartFull")
				.Named<ILoaderQuery>("GBVorgangsartFolgevorgang")
				.Named<ILoaderQuery>("GBMahnungen");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", null},
					{"gesperrt", null},
					{"vororttermin", null}
				};
				return CreateDefaultLoaderQuery(c, "GBVorgangsart", "ID", spalten, "", "");
			}).Named<ILoaderQuery>("GBVorgangsartGrenztermine");

			builder.Register(c =>
			{
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", "ISNULL(cast(Kontonummer as varchar)+isnull('/' + cast(case when kontonummer=Kontonummer_alt then null else Kontonummer_alt end as varchar),'') +Char(9) ,'') + ' ' + ISNULL(Name,'')"},
					{"Kontonummer", null},
					{"[Kontonummer alt]", "Kontonummer_alt"},
					{"Kontoname", "Name"},
					{"#Kontotyp", null},
					{"gesperrt", null}
				};

				return CreateDefaultLoaderQuery(c, "GBKonto", "ID", spalten, "", "", "Kontonummer");
			}).Named<ILoaderQuery>("GBAbschlagskonto").Named<ILoaderQuery>("GBGegenkonto").Named<ILoaderQuery>("GBKonto");

			builder.RegisterType<LagerortQuery>().Named<ILoaderQuery>("GBLagerort");

			// DefaultLoaderQuery instances resolved by the ILoaderQuery type key get the same
			// Farbe/Kurzname columns added after construction, matching what
			// CreateDefaultLoaderQuery does for the named registrations.
			builder.RegisterType<DefaultLoaderQuery>().Keyed<ILoaderQuery>(typeof(ILoaderQuery))
				.OnActivated(AddMissingColumns());
		}

		/// <summary>
		/// Both archiviert and the text-colour column are 1 once the gesperrt date is at or before
		/// the current time converted to Central European time, and 0 otherwise. übergeordneteID is
		/// always SQL NULL.
		/// </summary>
		private static OrderedDictionary<string, string> GetMitarbeiterSpalten(string displayPerson)
		{
			OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
			{
				{"Name", displayPerson},
				{"archiviert", "cast (case when GBMitarbeiter.gesperrt<=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 else 0 end as bit)"},
				{"übergeordneteID", "NULL" },
				{"#Mitarbeitergruppe", null },
				{"#Firma", null },
				{"GBMitarbeitergruppe.Kurzname", null},
				{
					ColoredLookUpEditConfigurator.TextFarbeColumnName,
					"case when GBMitarbeiter.gesperrt<=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 else 0 end"
				}
			};
			return spalten;
		}

		/// <summary>
		/// Inner joins, so employees without an address or a group are not returned; the group join
		/// supplies GBMitarbeitergruppe.Kurzname for the columns and filter.
		/// </summary>
		private static string GetMitarbeiterJoin()
		{
			return @"join GBAdresse WITH (NOLOCK) ON GBMitarbeiter.#Adresse=GBAdresse.ID
												join GBMitarbeitergruppe WITH (NOLOCK) on GBMitarbeiter.#Mitarbeitergruppe=GBMitarbeitergruppe.ID";
		}

		private static string GetMitarbeiterDisplayName(IAdressDataManager dataManager)
		{
			// Like the invoice address text, but it falls back to FirmaOhneLF when Nachname is
			// null.
			return "isnull (Nachname + isnull(', ' + Vorname, ''), " + dataManager.FirmaOhneLF + ")";
		}

		/// <summary>
		/// Registers a list query for the given table in which rows whose names start with "_" are
		/// stored search results.
		/// </summary>
		private void RegisterListWithSearchResults(ContainerBuilder builder, string tableName)
		{
			builder.Register(c =>
			{
				// Apostrophes are doubled so the name can sit inside the SQL string literal. A
				// null user name yields "Name='_'".
				var userName = GEObüroMain.UserName?.Replace("'", "''");
				OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
				{
					{"Name", "case when SUBSTRING(Name, 1, 1)='_' then '<Suchergebnis>' else Name end"}
				};
				// Keeps the current user's own "_<user>" row and every row not starting with an
				// underscore. ESCAPE '!' makes "!_" match a literal underscore instead of any
				// single character, so for user "Meier" the row "_Meier" stays and "_Huber" is
				// dropped.
				return CreateDefaultLoaderQuery(c, tableName, "ID", spalten, string.Empty, "Name='_" + userName
					+ "' OR NAME NOT like '!_%' ESCAPE '!'", "Name");
			}).Named<ILoaderQuery>(tableName);
		}

		/// <summary>
		/// The Name column depends on the person-first setting, read each time this method runs.
		/// Street and person columns come from the data manager's expressions.
		/// </summary>
		private OrderedDictionary<string, string> GetAdressSpalten(IComponentContext c, string tabellenName)
		{
			IAdressDataManager dataManager = c.Resolve<IAdressDataManager>();
			string displayText = GetAdressDisplayText(dataManager, GEObüroMain.GBEinstellungen.AdressenComboboxPersonZuerst);
			OrderedDictionary<string, string> spalten = new OrderedDictionary<string, string>
			{
				{"Name", displayText},
				{"Firma", null},
				{"Abteilung", null},
				{"PLZ", null},
				{"Ort", null},
				{"Straße", dataManager.Strasse},
				{"Person1", dataManager.Person},
				{"Person2", dataManager.Person2},
				{ColoredLookUpEditConfigurator.TextFarbeColumnName, GetAdressTextFarbeSpalte()},
				{"Anonym", null},
				{"Archiviert", null}
			};
			return spalten;
		}

		/// <summary>
		/// Wraps AddFarbeAndKurznameSpalten as an activation handler. It works on the instance's
		/// own column dictionary, so columns are added after construction.
		/// </summary>
		private Action<IActivatedEventArgs<DefaultLoaderQuery>> AddMissingColumns()
		{
			void addFarbeAndKurznameSpalte(IActivatedEventArgs<DefaultLoaderQuery> args)
			{
				DefaultLoaderQuery instance = args.Instance;
				AddFarbeAndKurznameSpalten(args.Context, instance.TabellenName, instance.SpaltenOhneIDDictionary);
			}

			return addFarbeAndKurznameSpalte;
		}

		/// <summary>
		/// Maps to 1 for archived without parent, 2 for archived with parent, 0 for active without
		/// parent, and 3 for active with parent.
		/// </summary>
		public static string GetAdressTextFarbeSpalte()
		{
			return @"
CASE WHEN Archiviert = 1 THEN 
	CASE WHEN #Adresse#Übergeordnet IS NULL THEN 1 
	ELSE 2 END 
ELSE 
	CASE WHEN #Adresse#Übergeordnet IS NULL THEN 0 
	ELSE 3 END 
END";
		}

		/// <summary>
		/// Maps to 3 for archived sub-orders, 2 for other archived orders, 0 for active main orders
		/// and 1 for active sub-orders.
		/// </summary>
		private string GetAuftragTextFarbeSpalte()
		{
			return @"
CASE WHEN Archiviert = 1 THEN 
	CASE WHEN #Auftrag#Hauptauftrag IS NOT NULL THEN 3 
	ELSE 2 END 
ELSE 
	CASE WHEN #Auftrag#Hauptauftrag IS NULL THEN 0 
	ELSE 1 END 
END";
		}

		private IRepositoryItemDescriptor GetDescriptor(IComponentContext context, string tabellenName)
		{
			// ResolveOptionalNamed yields null when nothing is registered under the table name, so
			// the unnamed descriptor is used instead.
			return context.ResolveOptionalNamed<IRepositoryItemDescriptor>(tabellenName) ?? context.Resolve<IRepositoryItemDescriptor>();
		}

		/// <summary>
		/// Short names are added for listed tables and for GBAdresstyp. Employees are handled
		/// separately: they get no Kurzname column, and their display column is prefixed with
		/// GBMitarbeiter.Name and a tab even if a Kurzname column already exists.
		/// </summary>
		private void AddFarbeAndKurznameSpalten(IComponentContext context, string tabellenName, OrderedDictionary<string, string> spaltenDict)
		{
			bool istMitarbeiter = string.Compare(tabellenName, "GBMitarbeiter", ignoreCase: true) == 0;
			if (kurzNamenTabellenNamen.Contains(tabellenName) || string.Compare(tabellenName, "GBAdresstyp", ignoreCase: true) == 0)
			{
				// For tables other than employees, nothing changes when a Kurzname column is
				// already present, so the prefix is never applied twice.
				if (istMitarbeiter || GetColumnName("Kurzname", spaltenDict.Keys) == null)
				{
					if (!istMitarbeiter)
					{
						// Inserted at position 0 so the short name becomes the first column.
						spaltenDict.Insert(0, tabellenName + ".Kurzname", null);
					}

					var displayMember = GetDescriptor(context, tabellenName).GetDisplayMember(tabellenName);
					// The descriptor's display member may be qualified or differ in case from the
					// dictionary keys; GetColumnName maps it to the actual key, or null when none
					// matches.
					displayMember = GetColumnName(displayMember, spaltenDict.Keys);
					if (displayMember != null)
					{
						var sqlStatement = spaltenDict[displayMember];
						string kurznameFormat;
						if (istMitarbeiter)
						{
							kurznameFormat = "GBMitarbeiter.Name + Char(9)";
						}
						else
						{
							kurznameFormat = @"
CASE
  WHEN " + tabellenName + @".Kurzname IS NULL OR " + tabellenName + @".Kurzname='' THEN ''
  ELSE " + tabellenName + @".Kurzname + Char(9)
END
";
						}
						// Prepends the prefix to the existing expression, or to the column name
						// when the value is null. For GBAdresstyp with "Name" → null this gives
						// "CASE … GBAdresstyp.Kurzname + Char(9) END + Name".
						spaltenDict[displayMember] = kurznameFormat + " + " + (sqlStatement ?? displayMember);
					}
				}
			}

			// A colour column is only appended when the table is listed and no key ends in "Farbe"
			// (case-sensitive), e.g. GBAufgabenStatus already has "Farbe".
			if (farbenTabellenNamen != null && farbenTabellenNamen.Contains(tabellenName) && !ExistFarbeColumn(spaltenDict))
			{
				spaltenDict.Add(tabellenName + ".Farbe", null);
			}
		}

		private bool ExistFarbeColumn(OrderedDictionary<string, string> spaltenDict)
		{
			return spaltenDict.Keys.Where(spalte => spalte.EndsWith("Farbe")).Count() > 0;
		}

		private bool IsKurzNamentabelle(string tabellenName)
		{
			return GEObüroMain.GBEinstellungen.ShouldShowKurznameFor(tabellenName);
		}

		/// <summary>
		/// Finds the key for a column by trying the exact name, then the name without its table
		/// prefix, then a case-insensitive match on ".name" at the end of a key. E.g. "Kurzname"
		/// finds "GBX.Kurzname".
		/// </summary>
		private string GetColumnName(string columnName, ICollection<string> columnNames)
		{
			// This check and the one below use the collection's own comparison; only the suffix
			// loop ignores case.
			if (columnNames.Contains(columnName))
			{
				return columnName;
			}
			if (columnName.Contains("."))
			{
				columnName = GetTextOhnePrefix(columnName);
				if (columnNames.Contains(columnName))
				{
					return columnName;
				}
			}
			if (!columnName.Contains("."))
			{
				columnName = "." + columnName;
			}
			foreach (var colName in columnNames)
			{
				// The first key in dictionary order that matches wins.
				if (colName.EndsWith(columnName, System.StringComparison.OrdinalIgnoreCase))
				{
					return colName;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps the text after the last dot, e.g. "a.b.Name" gives "Name"; text without a dot is
		/// returned unchanged.
		/// </summary>
		private string GetTextOhnePrefix(string text)
		{
			if (text.Contains("."))
			{
				text = text.Substring(text.LastIndexOf(".") + 1);
			}
			return text;
		}

		/// <summary>
		/// Builds the SQL for the address display text: company and department, persons, street,
		/// then postcode and city, with company before or after persons.
		/// </summary>
		private string GetAdressDisplayText(IAdressDataManager adressDataManager, bool personZuerstAusgeben)
		{
			StringBuilder sbDisplayText = new StringBuilder();
			// Starts with an empty SQL literal so every following part can begin with " + ".
			sbDisplayText.Append("''");
			var anredeConverter = TypeDescriptor.GetConverter(typeof(ANREDE));
			// $0 is used because {0} would be an interpolation hole here; replacing it afterwards
			// turns the result into a string.Format template for the salutation column.
			string callWellFormat = $@"
CASE
	WHEN $0 IS NULL THEN ''
	WHEN $0 = {(int)ANREDE.Herr} THEN '{anredeConverter.ConvertToString(ANREDE.Herr)}'
	ELSE '{anredeConverter.ConvertToString(ANREDE.Frau)}'
END".Replace("$0", "{0}");
			string firma = " + ISNULL(" + adressDataManager.FirmaOhneLF + " + ', ','') + ISNULL(Abteilung + ', ','')";
			string nachname2 = @"
CASE
	WHEN Nachname2<>Nachname AND Nachname2 IS NOT NULL THEN Nachname2 + ', '
	ELSE ''
END";
			// When Nachname is null, the whole person part collapses to ''. The CASE yields NULL
			// when there is no second surname, first name or salutation, so ISNULL drops the " und
			// …" part.
			string personen = @"
+ ISNULL( Nachname + ', '
	+ ISNULL(Vorname," + string.Format(callWellFormat, "#PAnrede") + @")
	+ ISNULL(' und '
		+ CASE WHEN Nachname2 IS NULL AND Vorname2 IS NULL AND #PAnrede#PAnrede2 IS NULL THEN NULL ELSE '' END
		+ " + nachname2 + @"
		+ ISNULL(Vorname2," + string.Format(callWellFormat, "#PAnrede#PAnrede2") + @"), '')		
		+ ', '
,'') ";
			if (personZuerstAusgeben)
			{
				sbDisplayText.Append(personen);
				sbDisplayText.Append(firma);
			}
			else
			{
				sbDisplayText.Append(firma);
				sbDisplayText.Append(personen);
			}
			sbDisplayText.Append(" + ISNULL( " + adressDataManager.Strasse + " + ', ','')");
			sbDisplayText.Append(" + ISNULL(Plz + ' ','') + ISNULL(Ort,'')");

			// Anonymised rows show the fixed text "anonymisiert" instead of any address data.
			return "CASE WHEN anonym = 1 then 'anonymisiert' ELSE " + sbDisplayText.ToString() + " END";
		}
	}
}
