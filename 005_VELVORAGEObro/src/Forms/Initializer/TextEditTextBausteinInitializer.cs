/*
 * Adds a snippet submenu to a TextEdit's context menu. The submenu is built from the folder given,
 * or from "Textbau" under the base path. Subfolders become nested submenus, and every .txt file
 * becomes an item whose Tag holds its full path. Clicking an item reads that file and inserts its
 * text at the caret.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.ML;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer
{
    // "nicht löschen"
    // die Klasse wird über Reflection im BLDIFactoryProvider aufgerufen
    public class TextEditTextBausteinInitializer
    {
        private DXSubMenuItem menuItemTextBausteine;
        private readonly string textBauPath;
        private readonly TextEdit textEdit;

        public TextEditTextBausteinInitializer(TextEdit textEdit, string path = null)
        {
            this.textEdit = textEdit;
            // A null or empty path falls back to the configured base path.
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Windows.Forms.GEObüroMain.GBEinstellungen.Basispfad, "Textbau");
            }
            textBauPath = path;

            textEdit.Properties.BeforeShowMenu += Properties_BeforeShowMenu;
        }

        /// <summary>
        /// The submenu is created on the first opening and then reused; each opening adds it to the
        /// newly built menu. Later openings clear its items and rebuild them, so files added or
        /// removed on disk show up without duplicate entries.
        /// </summary>
        void Properties_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            if (menuItemTextBausteine == null)
            {
                menuItemTextBausteine = new DXSubMenuItem(ml.ml_string(1764, "Textbausteine"));
                menuItemTextBausteine.BeginGroup = true;
                e.Menu.Items.Add(menuItemTextBausteine);
            }
            else
            {
                menuItemTextBausteine.Items.Clear();
                e.Menu.Items.Add(menuItemTextBausteine);
            }
            var directoryInfo = new DirectoryInfo(textBauPath);
            if (directoryInfo.Exists)
            {
                AddDirectoryItems(directoryInfo, menuItemTextBausteine);
            }
        }

        /// <summary>
        /// Recursive: each folder lists its subfolders first, then only its *.txt files; other file
        /// types are left out.
        /// </summary>
        void AddDirectoryItems(DirectoryInfo directoryInfo, DXSubMenuItem subItem)
        {
            foreach (var directory in directoryInfo.GetDirectories())
            {
                var directorySubMenu = new DXSubMenuItem(directory.Name);
                subItem.Items.Add(directorySubMenu);
                AddDirectoryItems(directory, directorySubMenu);
            }
            foreach (var file in directoryInfo.GetFiles("*.txt"))
            {
                var fileItem = new DXMenuItem(file.Name, menuItem_Click);
                fileItem.Tag = file.FullName;
                subItem.Items.Add(fileItem);
            }
        }

        void menuItem_Click(object sender, System.EventArgs e)
        {
            // Reads with Encoding.Default, the system's ANSI code page. An empty file changes
            // nothing.
            var text = File.ReadAllText((string)((DXMenuItem)sender).Tag, Encoding.Default);
            if (!string.IsNullOrEmpty(text))
            {
                // Inserts before any selection without replacing it, then puts the caret after the
                // insert. E.g. text "ab", caret 1 and snippet "XY" give "aXYb" with the caret at
                // 3.
                var selectionStart = textEdit.SelectionStart;
                textEdit.Text = textEdit.Text.Insert(selectionStart, text);
                textEdit.SelectionStart = selectionStart + text.Length;
                textEdit.SelectionLength = 0;
                textEdit.ScrollToCaret();
            }
        }
    }
}
