/*
 * These tests check rules of several GEObüro controls by driving small pieces of them directly.
 * The grouping tests pass a hand-built table through DataSetHelper. The key-press and bar-item
 * tests use public entry points or a thin subclass. The remaining tests use reflection to reach
 * private fields and methods. Those controls are created with
 * FormatterServices.GetUninitializedObject, so no constructor runs, and their finalizers are
 * suppressed. Static fields that a test overwrites (the storage location table, the text manager
 * and the translation switch) are put back in finally blocks, because later tests share them.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.GEObuero.Windows
{
    /// <summary>
    /// Rules of the main window's controls that later screens rest on.
    /// </summary>
    public class SteuerelementeTests
    {
        /// <summary>
        /// Builds four diary lines over three days. Two lines fall on day 4, and two lines have no
        /// km. Every line carries Auslagen 1.5 and the same Formel.
        /// </summary>
        private static DataTable Tagezeilen()
        {
            var tabelle = new DataTable("Tagezeilen");
            tabelle.Columns.Add("Datum", typeof(DateTime));
            tabelle.Columns.Add("Stunden", typeof(double));
            foreach (var spalte in new[] { "TGsteuerfrei", "TGsteuerpflichtig", "Zulage1", "Zulage2", "Zulage3", "Auslagen" })
                tabelle.Columns.Add(spalte, typeof(decimal));
            tabelle.Columns.Add("km", typeof(int));
            tabelle.Columns.Add("Formel", typeof(string));
            // Values are positional: Datum, Stunden, TGsteuerfrei, then zero for TGsteuerpflichtig
            // and Zulage1 to Zulage3, then Auslagen 1.5, km and Formel.
            void Zeile(int tag, double stunden, decimal steuerfrei, object km) =>
                tabelle.Rows.Add(new DateTime(2024, 3, tag), stunden, steuerfrei, 0m, 0m, 0m, 0m, 1.5m, km, "8:6;14:12");
            // The days are added out of order (5, 4, 4, 6), so it is the grouping's Datum ordering
            // that puts day 4 first.
            Zeile(5, 3.0, 0m, DBNull.Value);
            Zeile(4, 5.5, 6m, 40);
            // This second day-4 line has a null km, so the day-4 km sum must skip it and stay 40.
            Zeile(4, 4.0, 6m, DBNull.Value);
            Zeile(6, 15.0, 12m, 120);
            return tabelle;
        }

        /// <summary>
        /// The daily allowance certificate (GBTagegeldbescheinigung) groups the diary lines by day
        /// with these field lists, then sums the days of a tariff band.
        /// </summary>
        [Fact]
        public void TheDailyAllowanceSumsTheLinesOfEachDayAndThenTheDaysOfABand()
        {
            var helper = new DataSetHelper();

            // Groups by Datum and sums each listed column per day. Day 4 gives Stunden 5.5 + 4.0 =
            // 9.5, steuerfrei 6 + 6 = 12 and Auslagen 3. Formel is not aggregated and is read back
            // as the day's value.
            var tage = helper.SelectGroupByInto("Summen", Tagezeilen(),
                "Datum,Sum(Stunden) Stunden,Sum(TGsteuerfrei) steuerfrei, Sum(TGsteuerpflichtig) steuerpflichtig, Sum(km) km,Formel," +
                " Sum(Zulage1) Zulage1, Sum(Zulage2) Zulage2, Sum(Zulage3) Zulage3, Sum(Auslagen) Auslagen", "", "Datum");
            // The band 8 <= Stunden < 14 keeps only day 4 (9.5). Day 5 (3.0) and day 6 (15.0) fall
            // outside it, so the band's steuerfrei sum is 12.
            var band = helper.SelectGroupByInto("SteuerfreiSumme", tage, "Sum(steuerfrei) steuerfrei", "Stunden >= 8 AND Stunden < 14", "");
            // The field has no alias, yet the assertion reads a column named km. The sum is 40 +
            // 120 = 160, with day 5's null left out.
            var km = helper.SelectGroupByInto("sumTable", tage, "sum(km)", "", "");
            // No day exceeds 24 hours, so the result is expected to have no row at all, not one
            // row holding a null sum.
            var keiner = helper.SelectGroupByInto("leer", tage, "sum(km)", "Stunden > 24", "");

            Assert.Equal(new[] { 4, 5, 6 }, tage.Rows.Cast<DataRow>().Select(r => ((DateTime)r["Datum"]).Day));
            // The expected values are boxed doubles because Stunden is typed double. Day 5 keeps
            // its single 3.0.
            Assert.Equal(new object[] { 9.5, 3.0, 15.0 }, tage.Rows.Cast<DataRow>().Select(r => r["Stunden"]));
            // Day 5's only km is null, so its sum stays DBNull rather than 0.
            Assert.Equal(new object[] { 40, DBNull.Value, 120 }, tage.Rows.Cast<DataRow>().Select(r => r["km"]));
            Assert.Equal(new object[] { 3m, 1.5m, 1.5m }, tage.Rows.Cast<DataRow>().Select(r => r["Auslagen"]));
            Assert.Equal("8:6;14:12", tage.Rows[0]["Formel"]);
            Assert.Equal(12m, band.Rows[0][0]);
            Assert.Equal(160, km.Rows[0]["km"]);
            Assert.Equal(0, keiner.Rows.Count);
        }

        /// <summary>
        /// Exposes the protected OnKeyPress so a test can feed one character and read KeyChar after
        /// the control has handled it.
        /// </summary>
        private class Koordinatenfeld : CustomTextEditControl
        {
            public char Tippe(char zeichen)
            {
                var e = new KeyPressEventArgs(zeichen);
                OnKeyPress(e);
                return e.KeyChar;
            }
        }

        /// <summary>
        /// Every corrected case expects a comma, so these cases assume the tests run under a
        /// culture whose decimal separator is a comma. Digits pass unchanged, and with correction
        /// off a typed '.' stays as it is.
        /// </summary>
        [Theory]
        [InlineData('.', true, ',')]
        [InlineData(',', true, ',')]
        [InlineData('7', true, '7')]
        [InlineData('.', false, '.')]
        public void ACoordinateFieldTypesTheDecimalSeparatorOfTheCulture(char getippt, bool korrigieren, char geschrieben)
        {
            Assert.Equal(geschrieben, new Koordinatenfeld { DezimaltrennzeichenKorrigieren = korrigieren }.Tippe(getippt));
        }

        [Fact]
        public void EachWrapperTypeBelongsToOneBarItemOfItsKind()
        {
            var extender = new BarItemExtender();
            var auftragsfilter = new BarEditItem();
            var zweiterFilter = new BarEditItem();
            var untermenü = new BarSubItem();

            // Giving Auftragsfilter to a second item leaves that item at None: the first item
            // keeps the wrapper type.
            extender.SetWrapperTyp(auftragsfilter, WrapperTyp.Auftragsfilter);
            extender.SetWrapperTyp(zweiterFilter, WrapperTyp.Auftragsfilter);
            // Druckauftrag on a BarSubItem yields no wrapper and reads back as None, so an item of
            // the wrong class does not take the type.
            extender.SetWrapperTyp(untermenü, WrapperTyp.Druckauftrag);

            Assert.IsType<AuftragFilterEditWrapper>(extender.GetWrapper(auftragsfilter));
            Assert.Equal(WrapperTyp.Auftragsfilter, extender.GetWrapperTyp(auftragsfilter));
            Assert.Equal(WrapperTyp.None, extender.GetWrapperTyp(zweiterFilter));
            Assert.Null(extender.GetWrapper(untermenü));
            Assert.Equal(WrapperTyp.None, extender.GetWrapperTyp(untermenü));

            // Setting the first item back to None frees Auftragsfilter, so the second item can now
            // take it.
            extender.SetWrapperTyp(auftragsfilter, WrapperTyp.None);
            extender.SetWrapperTyp(zweiterFilter, WrapperTyp.Auftragsfilter);
            Assert.Equal(WrapperTyp.Auftragsfilter, extender.GetWrapperTyp(zweiterFilter));
        }

        /// <summary>
        /// The storage location box (GBComboBoxLagerort) searches the built paths with LIKE; a
        /// bracket in a location name is matched as itself.
        /// </summary>
        [Fact]
        public void AStorageLocationSearchFindsANameWithBrackets()
        {
            // The two paths differ only by the brackets around A. Searching "Regal [A]" must match
            // only ID 4, so the brackets may not act as LIKE pattern characters.
            var pfade = new DataTable();
            pfade.Columns.Add("ID", typeof(int));
            pfade.Columns.Add("Pfad", typeof(string));
            pfade.Rows.Add(4, "Lager/Regal [A]/Fach 1");
            pfade.Rows.Add(5, "Lager/Regal A/Fach 1");
            // lagerortTable is static, so swapping it affects every instance; the previous value
            // is restored in finally.
            var tabelle = typeof(GBComboBoxLagerort).GetField("lagerortTable", BindingFlags.NonPublic | BindingFlags.Static);
            var suche = typeof(GBComboBoxLagerort).GetMethod("ProcessSearch", BindingFlags.NonPublic | BindingFlags.Instance);
            // Built without a constructor, so no window or data is loaded. SuppressFinalize keeps
            // the finalizer away from the half-built object.
            var box = (GBComboBoxLagerort)FormatterServices.GetUninitializedObject(typeof(GBComboBoxLagerort));
            GC.SuppressFinalize(box);
            var vorher = tabelle.GetValue(null);
            tabelle.SetValue(null, pfade);
            try
            {
                // The expected filter lists 0 before the matching ID 4. ID 5, whose path has A
                // without brackets, must not appear.
                Assert.Equal("ID IN (0,4)", suche.Invoke(box, new object[] { "Regal [A]" }));
            }
            finally
            {
                tabelle.SetValue(null, vorher);
            }
        }

        /// <summary>
        /// The order screen (GBAuftrag) gives its form's settings their predefined values when it is
        /// put on a form; taken off its form, it has no settings to give.
        /// </summary>
        [Fact]
        public void AnOrderScreenTakenOffItsFormSetsNoSettings()
        {
            // The handler is invoked on an object that has no parent form. The test passes only if
            // Record.Exception sees no exception.
            var auftrag = (GBAuftrag)FormatterServices.GetUninitializedObject(typeof(GBAuftrag));
            GC.SuppressFinalize(auftrag);
            var handler = typeof(GBAuftrag).GetMethod("GBAuftrag_ParentChanged_SetDefaultSettings", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Null(Record.Exception(() => handler.Invoke(auftrag, new object[] { auftrag, EventArgs.Empty })));
        }

        /// <summary>
        /// The cost bearer list (KostenträgerListe) renumbers its rows after a delete; accepting
        /// then marks the cost bearers invalid, also when only an inactive row was deleted.
        /// </summary>
        [Fact]
        public void DeletingAnInactiveCostBearerRowInvalidatesTheRenumberedItems()
        {
            // CreateTable and CreateRow are private, so they are called by reflection to build the
            // same table the list uses.
            var liste = (KostenträgerListe)FormatterServices.GetUninitializedObject(typeof(KostenträgerListe));
            GC.SuppressFinalize(liste);
            var art = typeof(KostenträgerListe);
            var tabelle = (DataTable)art.GetMethod("CreateTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste, null);
            var items = new System.Collections.Generic.List<GBComboBoxKostenträger.KostenträgerItem>();
            // Cost bearers 1 and 3 leave a gap, so renumbering to 1 and 2 is visible.
            foreach (var (nr, adresse) in new[] { (1, 10), (3, 30) })
            {
                var item = new GBComboBoxKostenträger.KostenträgerItem("", "", nr, adresse, null) { Valid = true };
                items.Add(item);
                tabelle.Rows.Add((DataRow)art.GetMethod("CreateRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste, new object[] { tabelle, item }));
            }
            // A row added directly with values only; it has no matching item in the list.
            tabelle.Rows.Add(false, 4, 40);
            // AcceptChanges marks the rows unchanged. Without it, deleting an added row would
            // remove it outright instead of marking it Deleted.
            tabelle.AcceptChanges();
            // The list is given the test's own items, so the renumbering and Valid changes can be
            // read from them afterwards.
            art.GetField("kostenträgerListe", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(liste, items);
            // Grid is declared on GBBasisListe, so the field has to be looked up on that base
            // type.
            typeof(GBBasisListe).GetField("Grid", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(liste, new GBGrid { DataSource = tabelle });

            // Only the row without an item is deleted; both items must still be renumbered and
            // invalidated.
            tabelle.Rows[2].Delete();
            liste.AcceptToArrayList();

            Assert.Equal(new[] { 1, 2 }, items.Select(i => i.KostenträgerID));
            Assert.All(items, i => Assert.False(i.Valid));
        }

        /// <summary>A translation of the program's texts that names the positive label otherwise.</summary>
        private class Übersetzung : System.Resources.ResourceManager
        {
            /// <summary>
            /// The wrapped manager answers every name except "_136".
            /// </summary>
            private readonly System.Resources.ResourceManager deutsch;
            public Übersetzung(System.Resources.ResourceManager deutsch) => this.deutsch = deutsch;
            public override string GetString(string name) => name == "_136" ? "positive" : deutsch.GetString(name);
        }

        /// <summary>
        /// A cell of the order backlog (AuftragsBestandPivotTableListe) adds the query's Positiv
        /// column to its positive sum, in whatever language the program runs.
        /// </summary>
        [Fact]
        public void ABacklogCellAddsThePositiveColumnInAnotherLanguage()
        {
            // Running the static constructor first keeps it from running later and overwriting the
            // fields the test replaces.
            var ml = typeof(AuftragsBestandPivotTableListe).Assembly.GetType("MultiLang.ml");
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(ml.TypeHandle);
            var resMgr = ml.GetField("ResMgr", BindingFlags.NonPublic | BindingFlags.Static);
            var übersetzen = ml.GetField("translationActive", BindingFlags.NonPublic | BindingFlags.Static);
            // Both static values are saved here and put back in finally.
            var (deutsch, vorher) = (resMgr.GetValue(null), übersetzen.GetValue(null));
            var zelle = Activator.CreateInstance(typeof(AuftragsBestandPivotTableListe).GetNestedType("AuftragsBestandZelle", BindingFlags.NonPublic), true);
            // From here until the finally, the label behind "_136" reads "positive", not the
            // German text, while translation is switched on.
            resMgr.SetValue(null, new Übersetzung((System.Resources.ResourceManager)deutsch));
            übersetzen.SetValue(null, true);
            try
            {
                zelle.GetType().GetMethod("AddObject").Invoke(zelle, new object[] { new DataColumn("Positiv", typeof(double)), 12.5 });
                zelle.GetType().GetMethod("AddObject").Invoke(zelle, new object[] { new DataColumn("Negativ", typeof(double)), -3.0 });
            }
            finally
            {
                resMgr.SetValue(null, deutsch);
                übersetzen.SetValue(null, vorher);
            }

            // Both sums are expected with two decimals and a comma, joined by a newline; the
            // negative value keeps its sign.
            Assert.Equal("12,50\n-3,00", zelle.GetType().GetProperty("Value").GetValue(zelle));
        }
    }
}
