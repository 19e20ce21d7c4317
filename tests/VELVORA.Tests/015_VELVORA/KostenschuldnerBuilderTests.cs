/*
 * Runs KostenschuldnerBuilder on an Ansatz whose single boundary-restoration position has no fee
 * shares and whose payer mapping is empty, and checks that every given address becomes a debtor,
 * in input order. The Ansatz positions come from a real AnsatzRepository parsing an in-memory
 * article row and are handed out by a faked controller. The same lazy controller feeds both the
 * debtor builder and the takeover-fee builder it uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PortalSNExport.Model.PortalSn;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Model.PortalSn;
using VELVORA.AuftragsexportSNExport.BL;
using VELVORA.AuftragsexportSNExport.BL.Builders;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using VELVORA.Core.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.AuftragsexportSN
{
    /// <summary>
    /// The cost debtors of an order: with a fee split every mapped payer, without one every address.
    /// </summary>
    public class KostenschuldnerBuilderTests
    {
        [Fact]
        public void OhneKostenaufteilung_WerdenAlleAdressenKostenschuldner()
        {
            // The test adds these columns to the article table itself, and both the columns and
            // the row must be in place before the positions are read below.
            var repository = new AnsatzRepository(Fake<IDbConnector>.Of(), new AnsatzQuery(), new ArtikelstammXmlParser(), null);
            var table = repository.ArtikelstammDataTable;
            table.Columns.Add("AnsatzId", typeof(int));
            table.Columns.Add("Aufteilungsart", typeof(string));
            table.Columns.Add("XmlDaten", typeof(string));
            table.Rows.Add(3, "Einzeln", "<Artikelstamm><Leistung><Position_4><Anzahl>6</Anzahl></Position_4>" +
                "<Position_9_3><Abrechnen>true</Abrechnen></Position_9_3></Leistung></Artikelstamm>");
            // GetAnsatzGrenzwiederherstellungPositionen runs here, once, and its list becomes the
            // fake's fixed answer, so rows added after this line would not be seen. Every other
            // position kind answers an empty array.
            var ansatzController = Fake<IAnsatzController>.Of(
                ("GetAnsatzGrenzwiederherstellungen", repository.GetAnsatzGrenzwiederherstellungPositionen().ToList()),
                ("GetGesamtSummenAnteileByAnsatz", new Dictionary<int, List<Anteil>>()),
                ("LoadKostenträgerMapping", new Dictionary<int, Dictionary<int, List<int>>>()),
                ("GetAnsatzAbmarkungen", new AbmarkungPosition6[0]), ("GetAnsatzGebäude", new GebaeudePosition3[0]),
                ("GetAnsatzLanggestreckteAnlagen", new LanggestreckteAnlage[0]), ("GetAnsatzFlurstuecksBildung", new FlurstuecksBildungPosition2b[0]),
                ("GetAnsatzSicherungGrenzmarken", new SicherungGrenzmarkenPosition82[0]),
                ("GetAnsatzKatastervermessungFlurstuecke", new KatastervermessungFlurstueckPosition87[0]));
            var controller = new Lazy<IAnsatzController>(() => ansatzController);
            // There are no command-line arguments and no configuration.
            var parameter = new Parameter(new CommandLineParameter(new string[0]), null);
            var builder = new KostenschuldnerBuilder(controller,
                new ÜbernahmegebührenBuilder(controller, parameter, new Lazy<AlkisKennzeichenBuilder>(() => new AlkisKennzeichenBuilder(parameter)), null));

            var kostenschuldner = builder.Build(new[] { Adresse(7, "Berg"), Adresse(8, "Kühn") },
                new[] { Fake<IAnsatz>.Of(("AnsatzId", 3), ("Selected", true)) });

            // With an empty mapping, both addresses come back by surname in the order they were
            // given.
            Assert.Equal(new[] { "Berg", "Kühn" }, kostenschuldner.Select(k => k.name));
        }

        private static IAdresse Adresse(int id, string nachname) => Fake<IAdresse>.Of(("AdresseId", id), ("Nachname", nachname),
            ("Vorname", "Eva"), ("Straße", "Weg"), ("Hausnummer", "1"), ("Postleitzahl", "01067"), ("Ort", "Dresden"), ("Land", "DE"), ("Adresstypen", "KOS"));
    }
}
