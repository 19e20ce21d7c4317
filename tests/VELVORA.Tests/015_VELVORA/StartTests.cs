/*
 * Checks how the export reads GEObüro's command line (udl path, user id, order id) and that
 * Validate rejects a start without an open order. It also checks how NavigationViewModel and
 * WizardPageDescisions pick and leave wizard pages. Pages are passed as a dictionary of init
 * actions that record their calls, so a test can see which page was initialised and how often.
 * Collaborators are Fake<T>.Of objects answering a property by the name given in a name/value
 * pair; unused dependencies are passed as null.
 */
using System;
using System.Linq;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.BL;
using VELVORA.AuftragsexportSNExport.BL.Controllers;
using VELVORA.AuftragsexportSNExport.BL.ViewModels;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using VELVORA.AuftragsexportSNExport.Model.Enums;
using VELVORA.Core.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.AuftragsexportSN
{
    /// <summary>
    /// The start of the export as GEObüro calls it ("$udl" "$userid" "$i") and the rules of the
    /// wizard that decide which order and which Ansätze are exported.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// In the second case the user id is still read as 0, but ExistParameter reports false, and
        /// the unparsable "x" gives no order id.
        /// </summary>
        [Theory]
        [InlineData(new[] { @"C:\GEObüro\gb.udl", "5", "42" }, 5, 42, true)]
        [InlineData(new[] { @"C:\GEObüro\gb.udl", "0", "x" }, 0, null, false)]   // user 0 is no user, "x" no order
        [InlineData(new string[0], null, null, false)]
        public void Kommandozeile_UdlBenutzerUndAuftrag(string[] args, int? benutzer, int? auftrag, bool vollständig)
        {
            var parameter = new Parameter(new CommandLineParameter(args), null);

            // UdlFilePath is the first argument, and IsDefinedDbConnection is true whenever any
            // argument is given; with an empty array every other value is null or false.
            Assert.Equal((args.FirstOrDefault(), benutzer, auftrag, vollständig, args.Length > 0),
                (parameter.UdlFilePath, parameter.UserId, parameter.AuftragId, new CommandLineParameter(args).ExistParameter(), parameter.IsDefinedDbConnection));
        }

        [Fact]
        public void Start_OhneGeöffnetenAuftragAbgewiesen()
        {
            // An order id of -1 means no order is open in GEObüro, and Validate throws a plain
            // Exception carrying the message shown to the user.
            var fehler = Assert.Throws<Exception>(() => StartupValidation.Validate(new CommandLineParameter(new[] { "gb.udl", "5", "-1" })));

            Assert.Equal("Öffnen Sie vor dem Aufruf in GEObüro den Auftrag, den Sie exportieren möchten.", fehler.Message);
        }

        [Theory]
        [InlineData("42", false, WizardPage.Ansätze)]   // an order from GEObüro: straight to its Ansätze
        [InlineData("42", true, WizardPage.Start)]      // unless its additional data must be created first
        [InlineData(null, false, WizardPage.Start)]
        public void Start_MitAuftragAufSeinenAnsätzen(string auftrag, bool zusätzlicheDatenFehlen, WizardPage seite)
        {
            var kommandozeile = new CommandLineParameter(auftrag == null ? new[] { "gb.udl", "5" } : new[] { "gb.udl", "5", auftrag });
            // Every WizardPage starts as not initialised, and each page's action sets only its own
            // entry, so the test can check that the page it ends on was initialised.
            var initialisiert = Enum.GetValues(typeof(WizardPage)).Cast<WizardPage>().ToDictionary(p => p, p => false);
            var seiten = initialisiert.Keys.ToDictionary(p => p, p => (Action)(() => initialisiert[p] = true));
            // Only the additional-data controller is needed here, and its
            // IsZusätzlicheDatenCreationRequired answer decides between Start and Ansätze when an
            // order id is given.
            var entscheidungen = new WizardPageDescisions(null, null, null, new Lazy<IZusätzlichedatenController>(() =>
                Fake<IZusätzlichedatenController>.Of(("IsZusätzlicheDatenCreationRequired", zusätzlicheDatenFehlen))));
            var navigation = new NavigationViewModel(new Lazy<IPageController>(() => new PageController()),
                new Lazy<WizardPageDescisions>(() => entscheidungen),
                new Lazy<IDialogSettingsController>(() => new DialogSettingsController(new Parameter(kommandozeile, null))),
                seiten, kommandozeile.AuftragId);

            // Setting Start is what triggers the redirection: with order 42 and no missing data,
            // CurrentPage reads Ansätze afterwards.
            navigation.CurrentPage = WizardPage.Start;

            Assert.Equal(seite, navigation.CurrentPage);
            Assert.True(initialisiert[seite]);
        }

        [Fact]
        public void Weiter_InitialisiertDieNeueSeiteEinmal()
        {
            // Counters instead of flags, so an initialiser run twice on one step would show as 2.
            var aufrufe = Enum.GetValues(typeof(WizardPage)).Cast<WizardPage>().ToDictionary(p => p, p => 0);
            var seiten = aufrufe.Keys.ToDictionary(p => p, p => (Action)(() => aufrufe[p]++));
            var navigation = new NavigationViewModel(new Lazy<IPageController>(() => new PageController()),
                new Lazy<WizardPageDescisions>(() => new WizardPageDescisions(null, null, null, null)), null, seiten, null);
            navigation.CurrentPage = WizardPage.Start;

            navigation.NextCommand.Execute(null);

            // A single Next from Start must land on GEObüroIntegration and run its initialiser
            // exactly once.
            Assert.Equal((WizardPage.GEObüroIntegration, 1), (navigation.CurrentPage, aufrufe[WizardPage.GEObüroIntegration]));
        }

        /// <summary>
        /// Leaving Ansätze depends on the Selected flags: {false, false} keeps the wizard on the
        /// page, {false, true} lets it move on.
        /// </summary>
        [Theory]
        [InlineData(new[] { false, false }, false)]
        [InlineData(new[] { false, true }, true)]
        public void Ansätze_WeiterErstMitAusgewähltemAnsatz(bool[] ausgewählt, bool weiter)
        {
            // A real AnsatzController over a faked connector, while the view model's Ansätze are
            // fakes whose Selected values come from the test data.
            var ansatzController = new AnsatzController(new AnsatzRepository(Fake<IDbConnector>.Of(), new AnsatzQuery(), new ArtikelstammXmlParser(), null), new AnsatzQuery());
            var ansätze = ausgewählt.Select(a => Fake<IAnsatz>.Of(("Selected", a))).ToList();
            var entscheidungen = new WizardPageDescisions(null, new Lazy<IAnsatzController>(() => ansatzController),
                new Lazy<IAnsatzViewModel>(() => Fake<IAnsatzViewModel>.Of(("Ansätze", ansätze))), null);

            Assert.Equal(weiter, entscheidungen.IsAllowedToLeaveThePage(WizardPage.Ansätze));
        }
    }
}
