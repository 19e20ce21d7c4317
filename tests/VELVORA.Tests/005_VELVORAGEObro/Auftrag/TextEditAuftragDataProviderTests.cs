/*
 * Each test opens a text editor's context menu twice by calling the handler held in its
 * properties' private BeforeShowMenu field, each time with a fresh popup menu, then checks what
 * the menu holds: the order data provider's two entries in order, or the snippet initializer's
 * single item.
 */
using System.Linq;
using System.Reflection;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The editor builds its context menu anew for each opening; the provider puts its load and
    /// save entries, the snippet initializer its submenu, into each of them.
    /// </summary>
    public class TextEditAuftragDataProviderTests
    {
        [Fact]
        public void EachOpeningOfTheEditorsMenuGetsTheLoadAndSaveEntries()
        {
            using (var edit = new TextEdit())
            using (var provider = new TextEditAuftragDataProvider { TextEdit = edit })
            {
                // If no handler is attached, the field holds null, the ?. call below does nothing,
                // and the assert fails on an empty menu.
                var beforeShowMenu = typeof(RepositoryItemTextEdit).GetField("BeforeShowMenu", BindingFlags.Instance | BindingFlags.NonPublic);
                // A new menu per pass shows that entries are added on every opening, not only the
                // first.
                foreach (var öffnung in new[] { 1, 2 })
                {
                    var menu = new DXPopupMenu();
                    ((BeforeShowMenuEventHandler)beforeShowMenu.GetValue(edit.Properties))?.Invoke(edit, new BeforeShowMenuEventArgs(menu));
                    // The load entry must come before the save entry.
                    Assert.Equal(new[] { "Aus Auftragsstammdaten laden", "In Auftragsstammdaten speichern" }, menu.Items.Cast<DXMenuItem>().Select(i => i.Caption));
                }
            }
        }

        [Fact]
        public void EachOpeningOfTheEditorsMenuGetsTheSnippetSubmenu()
        {
            using (var edit = new TextEdit())
            {
                // The initializer is not stored; the test relies on its construction alone, with
                // the temp path as its directory.
                new TextEditTextBausteinInitializer(edit, System.IO.Path.GetTempPath());
                var beforeShowMenu = typeof(RepositoryItemTextEdit).GetField("BeforeShowMenu", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (var öffnung in new[] { 1, 2 })
                {
                    var menu = new DXPopupMenu();
                    ((BeforeShowMenuEventHandler)beforeShowMenu.GetValue(edit.Properties))?.Invoke(edit, new BeforeShowMenuEventArgs(menu));
                    // Exactly one item: the snippet submenu.
                    Assert.Single(menu.Items.Cast<DXMenuItem>());
                }
            }
        }
    }
}
