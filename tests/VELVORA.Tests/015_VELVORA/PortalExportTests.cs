/*
 * Exercises the portal export end to end. A TypeBuilder wired with real builders and faked
 * controllers turns an order, its addresses, its parcels and one selected Ansatz into the portal's
 * auftrag type, and ExportToPortalSnCController writes that as XML for the asserts to read back.
 * The fee rules are tested on ÜbernahmegebührenBuilder alone, and the twenty-character ALKIS
 * identifier on AlkisKennzeichenBuilder alone. Each test instance gets its own temporary folder,
 * created in the constructor and deleted with its contents in Dispose, which holds the config file
 * and the export. Ansatz data runs through a real AnsatzRepository parsing in-memory rows, and
 * Mapping ties addresses to payer ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PortalSNExport.Model.PortalSn;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.AuftragsexportSNExport.BL;
using VELVORA.AuftragsexportSNExport.BL.Builders;
using VELVORA.AuftragsexportSNExport.BL.Controllers;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using VELVORA.Core.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.AuftragsexportSN
{
    /// <summary>
    /// The portal export: an order with its parcels, addresses and the takeover fees of its
    /// Ansatz, written as the portal's XML, and the rules of the fee shares.
    /// </summary>
    public class PortalExportTests : IDisposable
    {
        /// <summary>
        /// Every element the export writes is in this namespace, so the asserts build element names
        /// from it.
        /// </summary>
        private static readonly XNamespace ns = "https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets a folder of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-sn-" + Guid.NewGuid().ToString("N"));

        public PortalExportTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>The export's settings, as the exe's config file holds them.</summary>
        private Parameter Parameter(params (string key, string value)[] settings)
        {
            // Every call writes to the same file name in the test's folder, replacing any earlier
            // file.
            string file = Path.Combine(dir, "AuftragsexportSN.exe.config");
            new XDocument(new XElement("configuration", new XElement("appSettings",
                settings.Select(s => new XElement("add", new XAttribute("key", s.key), new XAttribute("value", s.value)))))).Save(file);
            // OpenMappedExeConfiguration reads that file as the exe configuration, so the settings
            // reach Parameter through appSettings.
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
            // The three command-line arguments are fixed; only the settings vary between callers.
            return new Parameter(new CommandLineParameter(new[] { "gb.udl", "1", "42" }), configuration);
        }

        /// <summary>
        /// All addresses share the first name, street, postcode, town and country; only the id,
        /// surname and address types vary, with the types given as a comma-separated list such as
        /// "ANT, KOS".
        /// </summary>
        private static IAdresse Adresse(int id, string nachname, string typen) => Fake<IAdresse>.Of(("AdresseId", id), ("Nachname", nachname),
            ("Vorname", "Eva"), ("Straße", "Weg"), ("Hausnummer", "1"), ("Postleitzahl", "01067"), ("Ort", "Dresden"), ("Land", "DE"), ("Adresstypen", typen));

        /// <summary>
        /// Every parcel lies in district 1234, Flur 5. The info short name is compared with the
        /// configured names, and the address id ties the parcel to an owner.
        /// </summary>
        private static IAuftragGemarkung Flurstück(string flurstück, string info, int adresseId) => Fake<IAuftragGemarkung>.Of(
            ("Gemarkungsschlüssel", "1234"), ("Flur", "5"), ("Flurstück", flurstück), ("FlurstuecksinfoKurzname", info), ("AdresseId", (int?)adresseId));

        /// <summary>
        /// The positions of the Ansatz 3 as the repository reads them from the article rows (one
        /// Leistung of the SN23 module, the total-sum shares beside it).
        /// </summary>
        private static IAnsatzController AnsatzController(string aufteilungsart, string leistung, string gesamtSummen = null)
        {
            // The repository set-up matches the one in the debtor tests. The second row, when
            // given, holds the total-sum shares that GetGesamtSummenAnteileByAnsatz reads.
            var repository = new AnsatzRepository(Fake<IDbConnector>.Of(), new AnsatzQuery(), new ArtikelstammXmlParser(), null);
            var table = repository.ArtikelstammDataTable;
            table.Columns.Add("AnsatzId", typeof(int));
            table.Columns.Add("Aufteilungsart", typeof(string));
            table.Columns.Add("XmlDaten", typeof(string));
            table.Rows.Add(3, aufteilungsart, "<Artikelstamm>" + leistung + "</Artikelstamm>");
            // Both rows share Ansatz 3 and its split type, and the total-sum row is added only for
            // callers that pass shares.
            if (gesamtSummen != null)
                table.Rows.Add(3, aufteilungsart, "<GesamtSummenBerechnung>" + gesamtSummen + "</GesamtSummenBerechnung>");

            // Both repository reads run here, after the rows are in place, and their results
            // become the fake's fixed answers.
            return Fake<IAnsatzController>.Of(
                ("GetAnsatzGrenzwiederherstellungen", repository.GetAnsatzGrenzwiederherstellungPositionen().ToList()),
                ("GetGesamtSummenAnteileByAnsatz", repository.GetGesamtSummenAnteileByAnsatz()),
                ("LoadKostenträgerMapping", Mapping()),
                ("GetAnsatzAbmarkungen", new AbmarkungPosition6[0]), ("GetAnsatzGebäude", new GebaeudePosition3[0]),
                ("GetAnsatzLanggestreckteAnlagen", new LanggestreckteAnlage[0]), ("GetAnsatzFlurstuecksBildung", new FlurstuecksBildungPosition2b[0]),
                ("GetAnsatzSicherungGrenzmarken", new SicherungGrenzmarkenPosition82[0]),
                ("GetAnsatzKatastervermessungFlurstuecke", new KatastervermessungFlurstueckPosition87[0]));
        }

        /// <summary>Ansatz 3: the address 7 pays as Kostenträger 1, the address 8 as Kostenträger 2.</summary>
        private static Dictionary<int, Dictionary<int, List<int>>> Mapping() =>
            new Dictionary<int, Dictionary<int, List<int>>> { { 3, new Dictionary<int, List<int>> { { 7, new List<int> { 1 } }, { 8, new List<int> { 2 } } } } };

        /// <summary>
        /// Ids run from 1 in argument order, so Anteile(1, 3) gives Kostenträger 1 the value 1 and
        /// Kostenträger 2 the value 3.
        /// </summary>
        private static string Anteile(params int[] werte) =>
            "<Anteile>" + string.Concat(werte.Select((w, i) => $"<Anteil><KostenträgerID>{i + 1}</KostenträgerID><Wert>{w}</Wert></Anteil>")) + "</Anteile>";

        /// <summary>A boundary restoration of six points, billed as takeover fee 9.3 with the given shares.</summary>
        private static string Grenzwiederherstellung(string anteile = "", string hauptleistung = "") =>
            $"<Leistung><Position_4><Anzahl>6</Anzahl></Position_4><Position_9_3><Abrechnen>true</Abrechnen>{anteile}</Position_9_3>" +
            $"<AufteilungsBerechnung>{hauptleistung}</AufteilungsBerechnung></Leistung>";

        [Fact]
        public void Export_WritesTheOrderInThePortalsElements()
        {
            // NF and BF name the new and the commissioned parcels. With prefix 14, the key 1234
            // starts the ALKIS identifier as 141234, and GB- goes before the order number.
            var parameter = Parameter(("FlurstuecksinfoNameNeuesFlurstueck", "NF"), ("FlurstuecksinfoNameBeauftragtesFlurstueck", "BF"),
                ("GemarkungsschlüsselPräfix", "14"), ("GeschäftsbuchnummerPräfix", "GB-"));
            var berg = Adresse(7, "Berg", "ANT, KOS");
            var kühn = Adresse(8, "Kühn", "KOS");
            // Address 1 is the order's firm through FirmaAdresseId = 1, and it is looked up by id
            // for the executing office.
            var firma = Fake<IAdresse>.Of(("AdresseId", 1), ("Nachname", "Vermessung"), ("Firma", "Vermessungsbüro Kühn"), ("Ort", "Dresden"));
            // Only address 7 is the applicant, while both addresses come back as payers.
            var adressController = Fake<IAdressController>.Of(("GetAdresseById", firma), ("GetAdresseForAntragsteller", new[] { berg }),
                ("GetKostenträgerFrom", new[] { berg, kühn }), ("GetAuftragAdresseInfoItems", new BindingList<IAuftragAdresseInfo>()));
            var alkis = new Lazy<AlkisKennzeichenBuilder>(() => new AlkisKennzeichenBuilder(parameter));
            var adressen = new Lazy<IAdressController>(() => adressController);
            // The position's shares 1 and 3, split per position, give the payers of addresses 7
            // and 8 the shares 1/4 and 3/4 of a total of 4.
            var ansatzController = new Lazy<IAnsatzController>(() => AnsatzController("Einzeln", Grenzwiederherstellung(Anteile(1, 3))));
            // All builders share the same lazy parameter, address controller, ALKIS builder and
            // Ansatz controller, so each one reads the same fakes and settings.
            var typeBuilder = new TypeBuilder(new Lazy<Parameter>(() => parameter),
                new Lazy<IZusätzlichedatenController>(() => Fake<IZusätzlichedatenController>.Of(
                    ("GetAuftragsGebiet", new auftragsGebietType { wkt = "POINT (1 2)" }), ("GetAnlagen", new anlagenType()))),
                adressen, alkis,
                new Lazy<IVerwaltungsaktBuilder>(() => Fake<IVerwaltungsaktBuilder>.Of()),
                new Lazy<IKostenschuldnerBuilder>(() => new KostenschuldnerBuilder(ansatzController,
                    new ÜbernahmegebührenBuilder(ansatzController, parameter, alkis, null))),
                new Lazy<IBevollmächtigterBuilder>(() => new BevollmächtigterBuilder(adressen, parameter, alkis)),
                new Lazy<IAntragstellerBuilder>(() => new AntragstellerBuilder(adressen, alkis)),
                new Lazy<IUebernehmendeStelleBuilder>(() => new UebernehmendeStelleBuilder(adressen,
                    new Lazy<IAuftragGemarkungController>(() => Fake<IAuftragGemarkungController>.Of()))),
                new Lazy<IAusfuehrendeStelleBuilder>(() => new AusfuehrendeStelleBuilder(adressen, parameter)));
            // The number 2024-17 is written as auftragsNummer 2024_17 and, with the GB- prefix, as
            // the business book number GB-2024-17.
            var auftrag = new Auftrag { Id = 42, Nummer = "2024-17", Name = "2024-17", FirmaAdresseId = 1, Anlass = "Flurstücksbildung",
                AuftragsErstellungsDatum = new DateTime(2024, 3, 1), AuftragsAenderungsDatum = new DateTime(2024, 5, 2) };
            // Only 12/3 (BF) and 14 (NF) match configured names. Parcel 99 (AF) is left out of the
            // applied-for list, and because it is address 8's only parcel, that payer is listed
            // with none.
            var flurstücke = new[] { Flurstück("12/3", "BF", 7), Flurstück("14", "NF", 7), Flurstück("99", "AF", 8) };

            var auftragType = typeBuilder.CreateAuftragType(auftrag, new[] { berg, kühn }, flurstücke,
                new[] { Fake<IAnsatz>.Of(("AnsatzId", 3), ("Selected", true)) });
            string file = Path.Combine(dir, ExportToPortalSnCController.GetInitialFileName(auftrag));
            new ExportToPortalSnCController("2025").Export(auftragType, file);

            var root = XDocument.Load(file).Root;
            Assert.Equal(ns + "auftrag", root.Name);
            Assert.Equal("0.7", (string)root.Attribute("schemaVersion"));
            Assert.Equal(("2024_17", "GEObüro", "Flurstücksbildung", "POINT (1 2)"), ((string)root.Element(ns + "auftragsNummer"),
                (string)root.Element(ns + "xmlQuelle"), (string)root.Element(ns + "auftragsAnlass"), (string)root.Element(ns + "auftragsGebiet").Element(ns + "wkt")));
            Assert.Equal(("GB-2024-17", "Vermessungsbüro Kühn"), ((string)root.Element(ns + "ausfuehrendeStelle").Element(ns + "geschaeftsbuchNummer"),
                (string)root.Element(ns + "ausfuehrendeStelle").Element(ns + "kontakt").Element(ns + "organisation")));
            // only the commissioned and the new parcel, as ALKIS identifiers: Land, district, Flur, numerator, denominator
            var beantragt = new[] { "141234005000120003__", "14123400500014______" };
            // 12/3 becomes 14 + 1234 + Flur 005 + numerator 00012 + denominator 0003 + __. Parcel
            // 14 has no denominator, so those four places and the last two are all underscores.
            Assert.Equal(beantragt, root.Element(ns + "beantragteFlurstuecke").Elements(ns + "flurstuecksKennzeichen").Select(e => e.Value));
            var antragsteller = root.Element(ns + "antragsteller").Elements(ns + "antragsteller").Single();
            Assert.Equal(("Berg", "Weg", "01067"), ((string)antragsteller.Element(ns + "name"),
                (string)antragsteller.Element(ns + "adresse").Element(ns + "strasse"), (string)antragsteller.Element(ns + "adresse").Element(ns + "plz")));
            Assert.Equal(beantragt, antragsteller.Element(ns + "flurstuecke").Elements().Select(e => e.Value));
            // each payer with its share of the six restored boundary points, the parcels only where it owns some
            var kostenschuldner = root.Element(ns + "kostenschuldner").Elements(ns + "kostenschuldner")
                .Select(k => ((string)k.Element(ns + "name"), k.Element(ns + "angabeUebernahmegebuehren").Element(ns + "grenzwiederherstellung")))
                .Select(k => (k.Item1, (string)k.Item2.Element(ns + "anteilUebernahmegebuehren"), (string)k.Item2.Element(ns + "anzahlGrenzpunkte"),
                    k.Item2.Element(ns + "flurstuecke")?.Elements().Count() ?? 0));
            // Address 8's entry has no flurstuecke element at all, and the ?? 0 turns that missing
            // element into a count of 0.
            Assert.Equal(new[] { ("Berg", "1/4", "6", 2), ("Kühn", "3/4", "6", 0) }, kostenschuldner);
            Assert.Null(root.Element(ns + "bevollmaechtigte"));
        }

        [Theory]
        [InlineData(7, "Keine", "", "", "1")]                  // no split: the payer takes the whole fee
        [InlineData(7, "Gesamt", "", "", "2/5")]               // the split of the Ansatz' total sum, 2 of 2 + 3
        [InlineData(8, "Einzeln", "", "", "1/2")]              // no shares of the position: equal among the two payers
        [InlineData(8, "Einzeln", "1,1", "1,4", "4/5")]        // equal shares of the position: the main service's split
        [InlineData(9, "Einzeln", "1,3", "", null)]            // an address that pays nothing of the Ansatz gets no item
        public void Übernahmegebühren_AnteilNachAufteilungsart(int adresseId, string aufteilungsart, string anteile, string hauptleistung, string anteil)
        {
            // Splits a comma list such as "1,4" into the ints passed to Anteile.
            int[] Werte(string werte) => werte.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            // Every case passes the total-sum shares 2 and 3, even where the split type does not
            // use them. Position and main-service shares are wrapped in Anteile only when given.
            var ansatzController = AnsatzController(aufteilungsart,
                Grenzwiederherstellung(anteile == "" ? "" : Anteile(Werte(anteile)), hauptleistung == "" ? "" : Anteile(Werte(hauptleistung))),
                Anteile(2, 3));
            var parameter = new Parameter(new CommandLineParameter(new string[0]), null);
            var builder = new ÜbernahmegebührenBuilder(new Lazy<IAnsatzController>(() => ansatzController), parameter,
                new Lazy<AlkisKennzeichenBuilder>(() => new AlkisKennzeichenBuilder(parameter)), null);

            // Build takes one address, whose Kostenträger id is found through Mapping under Ansatz
            // 3: address 7 maps to 1 and address 8 to 2.
            var angabe = builder.Build(Adresse(adresseId, "Berg", "KOS"), Mapping(), ansatzController.GetGesamtSummenAnteileByAnsatz(), false);

            // SingleOrDefault reads a missing item as null, which the address 9 case expects, and
            // a second item would fail the test.
            Assert.Equal(anteil, angabe.Items.OfType<grenzwiederherstellung>().SingleOrDefault()?.anteilUebernahmegebuehren);
            // Items and ItemsElementName are parallel arrays, with each item's element name at the
            // same index, so their lengths must match.
            Assert.Equal(angabe.Items.Length, angabe.ItemsElementName.Length);
        }

        [Theory]
        [InlineData("141234", "12", "7", "14123401200007______")]    // a key with its Land code keeps it; no denominator
        [InlineData("1234", null, "", "141234______________")]       // no Flur and no parcel: placeholders
        public void AlkisKennzeichen_ZwanzigStellenMitPlatzhaltern(string schlüssel, string flur, string flurstück, string kennzeichen)
        {
            // Only the prefix setting is given, and a key that already starts with 14 is not
            // prefixed again.
            var builder = new AlkisKennzeichenBuilder(Parameter(("GemarkungsschlüsselPräfix", "14")));

            // In the second case, 1234 gains the prefix to become 141234, and the missing Flur,
            // numerator and denominator leave fourteen underscores.
            Assert.Equal(new[] { kennzeichen }, builder.GetKennzeichen(Fake<IAuftragGemarkung>.Of(
                ("Gemarkungsschlüssel", schlüssel), ("Flur", flur), ("Flurstück", flurstück))));
        }
    }
}
