/*
 * Adds a "Textbausteine" submenu, for inserting text snippets stored as .txt files, to a rich edit
 * control's context menu. Each time the menu opens, the submenu is rebuilt from the snippet
 * folder. Subfolders become nested submenus, and files become items carrying their full path in
 * Tag. Clicking an item reads the file and inserts its text at the start of the current selection.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit;
using System;
using System.IO;
using System.Text;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class RichEditControlBausteinInitializer
    {
        private DXSubMenuItem menuItemTextBausteine;
        private readonly string textBauPath;
        private readonly RichEditControl richEdit;

        public RichEditControlBausteinInitializer(RichEditControl richEdit, string path = null)
        {
            this.richEdit = richEdit;
            // With no path given, snippets are read from the Textbau folder under the configured
            // base path.
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "Textbau");
            }
            textBauPath = path;
            richEdit.PopupMenuShowing += PopUpMenuShowing;
        }

        /// <summary>
        /// Rebuilding on every opening picks up snippet files that were added or removed since the
        /// last opening.
        /// </summary>
        private void PopUpMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            InitTextbausteinMenu();
            AddTextbausteinMenu(e);
        }

        private void AddTextbausteinMenu(PopupMenuShowingEventArgs e)
        {
            // Adds the submenu only if this menu does not hold it yet, so it never appears twice.
            if (!ContextMenuContainsTextbausteine(e))
            {
                e.Menu.Items.Add(menuItemTextBausteine);
            }
        }

        private void InitTextbausteinMenu()
        {
            // The submenu object is created on first use (while the field is null) and afterwards
            // only emptied. The same instance is therefore reused and can be found in the menu
            // again.
            if (ExistsTextbausteinMenu())
            {
                menuItemTextBausteine = new DXSubMenuItem(ml.ml_string(1764, "Textbausteine"))
                {
                    BeginGroup = true
                };
            }
            else
            {
                menuItemTextBausteine.Items.Clear();
            }

            DirectoryInfo d = new DirectoryInfo(textBauPath);
            // A missing folder leaves the submenu empty, but it is still added to the menu.
            if (d.Exists)
            {
                AddTextbausteinMenuItemsFromDirectory(d, menuItemTextBausteine);
            }
        }

        private bool ExistsTextbausteinMenu()
        {
            return menuItemTextBausteine == null;
        }

        private bool ContextMenuContainsTextbausteine(PopupMenuShowingEventArgs e)
        {
            return e.Menu.Items.Contains(menuItemTextBausteine);
        }

        private void AddTextbausteinMenuItemsFromDirectory(DirectoryInfo directoryInfo, DXSubMenuItem subItem)
        {
            // At each level subfolders come before files, and the recursion mirrors the whole
            // folder tree.
            foreach (var subDirectoryInfo in directoryInfo.GetDirectories())
            {
                DXSubMenuItem subSubMenu = new DXSubMenuItem(subDirectoryInfo.Name);
                subItem.Items.Add(subSubMenu);

                AddTextbausteinMenuItemsFromDirectory(subDirectoryInfo, subSubMenu);
            }

            foreach (var textBausteinFile in directoryInfo.GetFiles("*.txt"))
            {
                // Only .txt files become entries, and their caption is the file name including the
                // extension.
                DXMenuItem menuItem = new DXMenuItem(textBausteinFile.Name, InsertTextbaustein) { Tag = textBausteinFile.FullName };

                subItem.Items.Add(menuItem);
            }
        }

        private void InsertTextbaustein(object sender, EventArgs e)
        {
            var text = GetTextbaustein(sender);
            // An empty file inserts nothing.
            if (!string.IsNullOrEmpty(text))
            {
                InsertTextbausteinIntoCurrentPosition(text);
            }
        }

        private void InsertTextbausteinIntoCurrentPosition(string text)
        {
            var currentPosition = richEdit.Document.Selection.Start;
            var oldPosition = currentPosition.ToInt();
            richEdit.Document.InsertText(currentPosition, text);
            // A zero-length range at the old start places the caret before the inserted text
            // rather than after it.
            var newTextSelection = richEdit.Document.CreateRange(oldPosition, 0);
            richEdit.Document.Selection = newTextSelection;
            richEdit.ScrollToCaret();
        }

        private static string GetTextbaustein(object sender)
        {
            // The file is read with Encoding.Default, so files without a byte order mark must be
            // stored in that encoding.
            return File.ReadAllText((string)((DXMenuItem)sender).Tag, Encoding.Default);
        }

    }
}
