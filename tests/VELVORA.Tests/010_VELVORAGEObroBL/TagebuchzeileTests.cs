/*
 * Tests one diary line's hour and cost arithmetic, the policy that decides which of its fields the
 * user may edit, and the date filter of the line query. Zeile builds a single-row DataTable with
 * the columns the line item reads and wraps it in a TagezeileNodeItem with fake options, so the
 * arithmetic runs without a database. ViewModel wires the full diary controller chain on fake
 * connectors and parameters. The policy tests vary only whether times are shown, whether the view
 * is read-only and whether billable hours are kept apart.
 */
using System;
using System.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Auftragsarten.Models;
using VELVORA.GEObüro.BL.Behaviors;
using VELVORA.GEObüro.BL.Tagebuch;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagegeldtarif;
using VELVORA.GEObüro.DAL.Tagestamm;
using VELVORA.GEObüro.DAL.Tagezeile;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using Xunit;

namespace VELVORA.Tests.GEObueroBL
{
    public class TagebuchzeileTests
    {
        /// <summary>
        /// The activity type defaults to 7, and no type counts as info unless isInfo says so.
        /// Passing auftrag as null gives a line without a job.
        /// </summary>
        private static TagezeileNodeItem Zeile(int? auftrag = null, int? tätigkeitsart = 7, Func<int, bool> isInfo = null)
        {
            var table = new DataTable();
            foreach (var (name, type) in new[] {
                ("ID", typeof(int)), ("#Mitarbeiter", typeof(int)), ("Datum", typeof(DateTime)), ("_kosten", typeof(decimal)),
                ("_Ist#Dauer", typeof(float)), ("start_Uhrzeit", typeof(DateTime)), ("Bis", typeof(DateTime)),
                ("#Tätigkeitsart", typeof(int)), ("#Auftrag", typeof(int)), ("Pause", typeof(float)), ("Soll#Dauer", typeof(float)) })
                table.Columns.Add(name, type);
            var row = table.NewRow();
            // The float and decimal columns get zero instead of DBNull before the row is added, so
            // the line starts with zero hours and zero cost.
            row["_Ist#Dauer"] = 0f;
            row["Soll#Dauer"] = 0f;
            row["_kosten"] = 0m;
            table.Rows.Add(row);
            // Cost per hour is 60, so the expected cost is 60 times the hours: 8 h gives 480. The
            // fake answers IsInfoTätigkeitsart with isInfo, or with false for every id.
            var options = Fake<ITagezeilenItemOptions>.Of(("KostenProStunde", (decimal?)60m), ("IsInfoTätigkeitsart", isInfo ?? (id => false)));
            var zeile = new TagezeileNodeItem(row) { Options = options };
            zeile.Datum = new DateTime(2024, 3, 4);
            zeile.AuftragId = auftrag;
            zeile.TätigkeitsartId = tätigkeitsart;
            return zeile;
        }

        [Theory]
        [InlineData("08:00", "17:00", 1f, 8f)]
        [InlineData("22:00", "06:00", 0f, 8f)]   // over midnight
        public void Zeile_StundenAusVonBisAbzüglichPause(string von, string bis, float pause, float stunden)
        {
            var zeile = Zeile(auftrag: 5);

            zeile.Pause = pause;
            zeile.Start = DateTime.Parse("2024-03-04 " + von);
            zeile.Bis = DateTime.Parse("2024-03-04 " + bis);

            Assert.Equal(stunden, zeile.StundenGeleistet);
            Assert.Equal(60m * (decimal)stunden, zeile.Kosten);
            // billable hours follow the worked ones while they were equal
            Assert.Equal(stunden, zeile.StundenAbzurechnen);
        }

        [Fact]
        public void Zeile_OhneAuftragNichtsAbzurechnen_UndMehrAls24StundenSindEinFehler()
        {
            // With no job, the billable hours stay 0 whatever is worked.
            var zeile = Zeile(auftrag: null);

            // 20 h worked plus 5 h pause exceed a day. The line keeps both values and reports the
            // overrun as the row's error text; it does not throw, since the asserts below are
            // still reached.
            zeile.StundenGeleistet = 20f;
            zeile.Pause = 5f;

            Assert.Equal(0f, zeile.StundenAbzurechnen);
            Assert.Equal("Der Tag hat nur 24 Stunden!", zeile.Row.RowError);
        }

        /// <summary>
        /// Builds the complete diary view model on fake connector, user and parameters. Only
        /// showUhrzeit and the AuftragsMitarbeiterstundenTrennen parameter vary, which is all the
        /// policy tests need to change.
        /// </summary>
        private static GBTagebuchViewModel ViewModel(bool showUhrzeit, bool stundenTrennen = false)
        {
            var connector = Fake<IDbConnector>.Of();
            var user = Fake<IUserCommunicator>.Of();
            var parameter = Fake<ITagebuchParameter>.Of(("AuftragsMitarbeiterstundenTrennen", stundenTrennen));
            var einstellungen = Fake<IGEObüroEinstellungen>.Of();
            var options = Fake<ITagezeilenItemOptions>.Of();
            var mitarbeiter = new MitarbeiterRepository(connector, Fake<IAdressDataManager>.Of());
            var tätigkeitsarten = new TätigkeitsartRepository(connector);
            // The line repository gets a lookup that yields null for every id, and the user only
            // through a Lazy.
            var zeilen = new TagebuchTagezeileRepository(connector, new TagezeileQuery(), mitarbeiter, tätigkeitsarten, id => null, new Lazy<IUserCommunicator>(() => user));
            var zeileController = new TagebuchTagezeileController(zeilen, tätigkeitsarten,
                new AuftragsartMitarbeitergruppeRepository(connector, new AuftragsartMitarbeitergruppeQuery()), einstellungen, parameter, () => user,
                new TagezeileVerifier(zeilen, tätigkeitsarten, Fake<IAuftragRepository>.Of(), parameter, () => user), () => showUhrzeit, options);
            var stammController = new TagebuchTagestammController(
                new TagebuchTagestammRepository(connector, new TagestammQuery(), mitarbeiter, einstellungen, Fake<IWaitController>.Of()),
                new TagestammVerifier(parameter, tätigkeitsarten), parameter, () => user,
                new TagegeldCalculator(new TagegeldtarifRepository(connector), parameter, () => user), options);
            return new GBTagebuchViewModel(new TagebuchController(zeileController, stammController), () => true, Fake<IGEObüroParameter>.Of(),
                new ÖsterreichTagegeldBehavior(parameter, () => null), parameter, () => false, () => true, (datum, id) => { },
                new Lazy<IUserCommunicator>(() => user), Fake<IGBZugriffsrecht>.Of());
        }

        [Theory]
        [InlineData(true, false, false)]   // hours come from Von/Bis
        [InlineData(false, false, true)]   // hours are typed
        [InlineData(false, true, false)]   // the day is evaluated: read-only
        public void Policy_GeleisteteStunden(bool showUhrzeit, bool readOnly, bool editierbar)
        {
            var viewModel = ViewModel(showUhrzeit);
            // ReadOnly is set through reflection, so each state of the view model is forced
            // directly.
            typeof(GBTagebuchViewModel).GetProperty(nameof(viewModel.ReadOnly)).SetValue(viewModel, readOnly);
            var zeile = Zeile(auftrag: 5);
            zeile.Start = new DateTime(2024, 3, 4, 8, 0, 0);
            zeile.Bis = new DateTime(2024, 3, 4, 12, 0, 0);

            // Worked hours are editable only when times are hidden and the view is writable.
            // AllowAdd depends on read-only alone; it is true in both writable cases whatever
            // showUhrzeit is.
            Assert.Equal(editierbar, new GBTagebuchzeilePolicy(viewModel).IsEditable(zeile, nameof(zeile.StundenGeleistet), false));
            Assert.Equal(!readOnly, new GBTagebuchzeilePolicy(viewModel).AllowAdd());
        }

        [Fact]
        public void Policy_AbzurechnendeStundenUndAbrechnenAls()
        {
            var zeile = Zeile(auftrag: 5);
            zeile.StundenGeleistet = 4f;
            // A second line with activity type 9, which isInfo marks as an info type.
            var info = Zeile(auftrag: 5, tätigkeitsart: 9, isInfo: id => id == 9);
            var ohneAuftrag = Zeile(auftrag: null);
            var policy = new GBTagebuchzeilePolicy(ViewModel(showUhrzeit: false));
            // The second policy's view model keeps worked and billable hours apart, which makes
            // billable hours editable.
            var trennen = new GBTagebuchzeilePolicy(ViewModel(showUhrzeit: false, stundenTrennen: true));

            // billable hours equal to the worked ones are taken over, unless the job keeps them apart
            Assert.False(policy.IsEditable(zeile, nameof(zeile.StundenAbzurechnen), false));
            Assert.True(trennen.IsEditable(zeile, nameof(zeile.StundenAbzurechnen), false));
            // info activity types take no hours
            Assert.False(trennen.IsEditable(info, nameof(info.StundenAbzurechnen), false));
            Assert.False(policy.IsEditable(info, nameof(info.Pause), false));
            // billing as another group needs a job
            Assert.True(policy.IsEditable(zeile, nameof(zeile.MitarbeiterGruppeAbrechnenAlsId), false));
            Assert.False(policy.IsEditable(ohneAuftrag, nameof(ohneAuftrag.MitarbeiterGruppeAbrechnenAlsId), false));
        }

        [Fact]
        public void Query_TagIstUnabhängigVomDatumsformatDesClients()
        {
            // The 9:30 in the time is dropped. The filter covers the whole day, from its midnight
            // up to the next one, written as yyyyMMdd, so the client's date format plays no part.
            var query = new TagezeileQuery { MitarbeiterId = 3, Datum = new DateTime(2024, 3, 4, 9, 30, 0) };

            // under de-DE a short date gives 04.03.2024, which a server reading month first takes for 3 April
            Assert.Contains("datum>='20240304' and datum<'20240305'", query.Select);
        }
    }
}
