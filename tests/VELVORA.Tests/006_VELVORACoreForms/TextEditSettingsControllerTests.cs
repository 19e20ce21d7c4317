/*
 * Checks that TextEditSettingsController writes a saved default into a new record bound to the
 * editor. It also checks that the editor's menu receives the controller's entries on every
 * opening.
 */
using System.Linq;
using System.Reflection;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// An editor's saved default is written into a new record.
    /// </summary>
    public class TextEditSettingsControllerTests
    {
        /// <summary>
        /// Reports DataStates.New, so the record counts as new. Anzahl is int?, so the default "42"
        /// must convert to the nullable's underlying int.
        /// </summary>
        public sealed class Record : IDataState
        {
            public DataStates DataState => DataStates.New;
            public int? Anzahl { get; set; }
        }

        [Fact]
        public void TheDefaultIsWrittenIntoANullableProperty()
        {
            using var edit = new TextEdit();
            var record = new Record();
            edit.DataBindings.Add("Text", record, "Anzahl");
            var controller = new TextEditSettingsController(edit, "Test");
            controller.ControlSettings = new TextBoxSettings { DefaultValue = "42" };

            controller.RestoreSettings();

            Assert.Equal(42, record.Anzahl);
        }

        [Fact]
        public void EachOpeningOfTheEditorsMenuGetsTheDefaultValueEntries()
        {
            using var edit = new TextEdit();
            new TextEditSettingsController(edit, "Test");
            // The private backing field of the repository item's event. Invoking it runs the
            // handlers the controller attached.
            var beforeShowMenu = typeof(RepositoryItemTextEdit).GetField("BeforeShowMenu", BindingFlags.Instance | BindingFlags.NonPublic);
            // Two openings, each with a fresh menu, show that the entries are added every time and
            // not only once.
            foreach (var öffnung in new[] { 1, 2 })
            {
                var menu = new DXPopupMenu();
                ((BeforeShowMenuEventHandler)beforeShowMenu.GetValue(edit.Properties))?.Invoke(edit, new BeforeShowMenuEventArgs(menu));
                // Three is the count of entries the controller adds to an empty menu.
                Assert.Equal(3, menu.Items.Cast<DXMenuItem>().Count());
            }
        }
    }
}
