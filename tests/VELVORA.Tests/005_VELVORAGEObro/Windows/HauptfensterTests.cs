/*
 * Each test builds a GEObüroMain without running its constructor, writes the private fields a
 * helper needs by reflection and calls that helper, public or private, directly. The jump-list
 * test passes a history through AddItemsToJumpList and parses each task's arguments back with a
 * GEObüroParameter subclass, so captions and start arguments are checked together. The link tests
 * set a faked IProcessMessageManager and check which Push call it recorded and with which
 * argument. The static fields that the window reads (windowsUserId, _meineRechte) and the UI
 * culture are set back in finally blocks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DevExpress.Utils.Taskbar;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms;
using Xunit;
using ComboItem = VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;

namespace VELVORA.Tests.GEObuero.Windows
{
    /// <summary>
    /// How the main window decides what to open: the orders of the history in the taskbar and the
    /// command line they start the program with, links of other programs and of list columns, and
    /// the dialog names. The window's constructor opens the database, so its helpers are called on
    /// a window whose fields the test sets.
    /// </summary>
    public class HauptfensterTests
    {
        /// <summary>
        /// Static and instance, public and non-public together, so the same flags reach private
        /// statics like windowsUserId and private instance fields and methods.
        /// </summary>
        private const BindingFlags Alle = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private static GEObüroMain Hauptfenster(params (string name, object wert)[] felder)
        {
            var fenster = (GEObüroMain)FormatterServices.GetUninitializedObject(typeof(GEObüroMain));
            // The object never ran its constructor, so the finalizer that a Form inherits from
            // Component is kept from disposing fields that were never set.
            GC.SuppressFinalize(fenster);
            // GetField returns null for a misspelt name, so SetValue then throws a
            // NullReferenceException rather than silently skipping the field.
            foreach (var (name, wert) in felder)
                typeof(GEObüroMain).GetField(name, Alle).SetValue(fenster, wert);
            return fenster;
        }

        private static GEObüroMain Hauptfenster(out Fake<IProcessMessageManager> fake)
        {
            var fenster = Hauptfenster();
            // ProcessMessageManager is a property, not a field, so it is set through GetProperty;
            // the out fake records every call and its arguments for the asserts.
            typeof(GEObüroMain).GetProperty("ProcessMessageManager").SetValue(fenster, Fake<IProcessMessageManager>.Of(out fake));
            return fenster;
        }

        /// <summary>
        /// Any exception thrown by the invoked helper reaches the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static object Rufe(GEObüroMain fenster, string methode, params object[] args) =>
            typeof(GEObüroMain).GetMethod(methode, Alle).Invoke(fenster, args);

        /// <summary>The program started by a jump-list task reads the task's arguments.</summary>
        private class Startparameter : GEObüroParameter
        {
            /// <summary>
            /// The task's arguments are split on spaces, empty pieces dropped, and put behind a
            /// program name, in the shape of Environment.GetCommandLineArgs.
            /// </summary>
            public Startparameter(string arguments) : base(null, null) =>
                HandleCommandLineArgs(new[] { "GEObüro.exe" }.Concat(arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
        }

        [Fact]
        public void TheTaskbarOffersTheLastTwoOrdersOfTheHistoryAndStartsTheProgramWithThem()
        {
            var history = new HistoryManager();
            foreach (var id in new[] { 10, 11, 12, 13 })
                history.Add("Auftrag", new ComboItem("47" + id + " Vermessung", id));
            history.Add("Auftrag", new ComboItem("Neuer Eintrag", -1));
            // History now holds 10, 11, 12 and the -1 entry; the expected captions are 4712 and
            // 4711, the last two orders with the newest first, without the -1 entry.
            history.Remove("Auftrag", 13); // the order was deleted (GBControl.DelMerge)
            var aufträge = new JumpListCategory("Aufträge");
            // A stale task already in the category, which must be gone after AddItemsToJumpList.
            aufträge.JumpItems.Add(new JumpListItemTask("4700 alt"));
            var neuerAuftrag = new JumpListItemTask("Neuer Auftrag");
            var fenster = Hauptfenster(("taskbarAssistant1", new TaskbarAssistant()));
            var windowsUserId = typeof(GEObüroMain).GetField("windowsUserId", Alle);
            // A static nullable field: 5 ends up in every task's arguments as TaskbarUserId, and
            // null is restored even if a helper throws.
            windowsUserId.SetValue(null, 5);
            try
            {
                Rufe(fenster, "AddItemsToJumpList", aufträge, "Auftrag", history.GetAll("Auftrag"));
                Rufe(fenster, "SetJumpListItemForNew", neuerAuftrag, "Auftrag");
            }
            finally
            {
                windowsUserId.SetValue(null, null);
            }

            Assert.Equal(new[] { "4712 Vermessung", "4711 Vermessung" }, aufträge.JumpItems.Select(t => t.Caption));
            // The "new order" task is parsed like the others and must give id -1.
            var gestartet = aufträge.JumpItems.Append(neuerAuftrag).Select(t => new Startparameter(t.Arguments))
                .Select(p => (p.TaskbarTabelle, p.TaskbarId, p.TaskbarUserId));
            Assert.Equal(new[] { ("Auftrag", 12, 5), ("Auftrag", 11, 5), ("Auftrag", -1, 5) }, gestartet);
        }

        [Theory]
        [InlineData("geobuero://terminkalender/17", 17)]
        [InlineData("GEOBUERO://Terminkalender/17/", 17)]
        [InlineData("geobuero://terminkalender", null)]
        [InlineData("http://terminkalender/17", null)]
        public void ALinkOfAnotherProgramOpensTheDialogItNames(string link, int? id)
        {
            var fenster = Hauptfenster(out var fake);

            // Scheme and host match case-insensitively and a trailing slash is allowed; a link
            // without an id or with another scheme makes no call.
            fenster.Navigate(link);

            Assert.Equal(id == null ? new string[0] : new[] { "PushOpenTerminkalender" }, fake.Calls);
            if (id != null)
                Assert.Equal(new object[] { id }, fake.Arguments.Single());
        }

        [Theory]
        [InlineData("GBTermin", 17, "PushOpenTerminkalender", 17)]
        [InlineData("Termin#Folgetermin", null, "PushOpenTerminkalender", -1)]
        [InlineData("Einsatzplanung", 4, "PushOpenEinsatzplanung", 4)]
        [InlineData("OutlookTerminSync", null, "PushOpenOutlookSync", null)]
        public void ListLinksToAppointmentsGoToTheCalendarPrograms(string tabelle, object id, string aufruf, int? argument)
        {
            var fenster = Hauptfenster(out var fake);

            // A follow-up appointment without an id opens the calendar with -1; the Outlook sync
            // is pushed with no argument.
            fenster.Execute(tabelle, id);

            Assert.Equal(new[] { aufruf }, fake.Calls);
            Assert.Equal(argument == null ? new object[0] : new object[] { argument }, fake.Arguments.Single());
        }

        [Theory]
        [InlineData("#Adresse", true)]
        [InlineData("Betreff", false)]
        [InlineData(null, false)]
        [InlineData("#AppointmentStatus#Farbe", false)]
        [InlineData("#vorgangsstatus", false)]
        public void OnlyColumnsThatReferToAnotherRecordOpenIt(string spalte, bool öffnet)
        {
            // A leading '#' alone is not enough: "#AppointmentStatus#Farbe" and "#vorgangsstatus"
            // do not open a record.
            Assert.Equal(öffnet, Hauptfenster().CanExecute(spalte));
        }

        [Theory]
        [InlineData("GBAuftrag", "Auftrag")]
        [InlineData("VELVORA.GEObüro.Windows.Forms.Controls.GBAdresse", "Adresse")]
        [InlineData("auftrag", "Auftrag")]
        [InlineData("Terminkalender", "Termin")]
        [InlineData("rechnungsdaten", "Abrechnungsmodule")]
        [InlineData("ohneMaske", "OhneMaske")]
        public void TheDialogNameComesFromTheScreenClass(string typ, string dialog)
        {
            // The name loses a "GB" prefix and its namespace and gets a capital letter; some
            // screens map to other dialog names.
            Assert.Equal(dialog, Rufe(Hauptfenster(), "KorrigiereTypName", typ));
        }

        [Fact]
        public void ThePrintJobMenuNamesItsStopEntryStopInATranslatedLanguage()
        {
            var controller = (DruckController)FormatterServices.GetUninitializedObject(typeof(DruckController));
            // InitCommands is run by hand, since the constructor was skipped, so the commands
            // exist when the menu initializer reads them.
            typeof(DruckController).GetMethod("InitCommands", Alle).Invoke(controller, null);
            // Rights of a user who sees only their own print jobs (reading rights needs the database).
            typeof(GEObüroMain).GetField("_meineRechte", Alle).SetValue(null, new Rechtekonfiguration { OwnedPrintjobsOnly = true });
            // A timeout an hour ahead keeps the rights set above in use instead of rereading them.
            typeof(GEObüroMain).GetField("rechteTimeout", Alle).SetValue(null, DateTime.Now.AddHours(1));
            VELVORA.GEObüro.ML.ml.ml_UseCulture(new CultureInfo("en"));
            try
            {
                var initializer = new DruckControllerButtonContextMenuInitializer(new RepositoryItemLookUpEdit(), controller);
                // The private context menu is read directly; entries 1 and 4 are the print and
                // stop entries.
                var menü = (ContextMenuStrip)typeof(DruckControllerButtonContextMenuInitializer).GetField("contextMenu", Alle).GetValue(initializer);

                Assert.Equal(new[] { "Drucken", "Stopp" }, new[] { menü.Items[1].Text, menü.Items[4].Text });
            }
            finally
            {
                VELVORA.GEObüro.ML.ml.ml_UseCulture(new CultureInfo("de-DE"));
                typeof(GEObüroMain).GetField("_meineRechte", Alle).SetValue(null, null);
            }
        }
    }
}
