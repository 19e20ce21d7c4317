/*
 * Multi-line text box built on GBTextBox. Enter inserts line breaks, except at the end of the
 * text, where it moves focus to the next control. A localized context menu is built once, the
 * first time the control is created. It holds edit commands, an optional text-snippet submenu
 * filled from a Textbau folder, and an entry for a large editing window. Popup and click handlers
 * address the items by their position, so the order in CreateContextMenu must stay in step with
 * both switch-like blocks.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBMultiLineTextBox: GBTextBox
    {
        /// <summary>
        /// The extender fills the snippet submenu from the folder and routes snippet clicks to
        /// TextbauMenuItem_Click.
        /// </summary>
        private TraversableItemExtender traversableItemExtender = new TraversableItemExtender();

        /// <summary>
        /// Guards CreateContextMenu so each instance builds its menu at most once.
        /// </summary>
        private bool isCreateControl;

        #region Konstruktor/Destruktor
        public GBMultiLineTextBox() : base(typeof(string).ToString(), Int32.MaxValue)
        {
            if (!DesignMode)
            {
                // With AcceptsReturn set, Enter types a line break instead of triggering a form's
                // accept button.
                AcceptsReturn = true;
            }
        }

        public GBMultiLineTextBox(string name)
            : base(name, typeof(string).ToString(), Int32.MaxValue)
        {
            if (!DesignMode)
            {
                AcceptsReturn = true;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (DesignMode) { return; }
            if (isCreateControl) { return; }
            isCreateControl = true;
            CreateContextMenu();
        }
        #endregion

        #region OnKeypress
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                bool lastIsNewLine = false;
                // Enter leaves the field when the whole text is selected, which includes an empty
                // box, or when the caret sits at the end of text that ends in a newline. For
                // example, with "abc" plus a newline and the caret at the end, the trailing
                // newline is removed and focus moves on. With "abc" and the caret at its end, a
                // line break is typed instead. Because of short-circuiting, lastIsNewLine is only
                // evaluated when not everything is selected.
                if ((SelectionLength == TextLength) || ((SelectionStart == TextLength) 
                    && (lastIsNewLine = Text.ToString().EndsWith(System.Environment.NewLine))))
                {
                    if (lastIsNewLine) Text = Text.ToString().Substring(0, TextLength - System.Environment.NewLine.Length);
                    if (Parent is DataGrid)
                    {
                        e.Handled = true;
                        // Inside a DataGrid a Tab keystroke is sent so the grid itself moves to
                        // the next cell.
                        SendKeys.SendWait("{TAB}");
                    }
                    else
                    {
                        Form form = FindForm();
                        if (form != null)
                        {
                            // Moves forward among tab stops, including nested controls, and wraps
                            // around. Handled is true only if focus actually moved; otherwise the
                            // Enter reaches the base as a normal key.
                            e.Handled = form.SelectNextControl(this, true, true, true, true);
                        }
                    }
                }
            }
            // The base handler runs even when the key was handled above.
            base.OnKeyPress(e);
        }
        #endregion

        #region Popupmenü
        /// <summary>
        /// Resulting positions: 0 Undo, 2 Cut, 3 Copy, 4 Paste, 5 Delete, 7 Select all. With the
        /// snippet folder, 9 is Textbausteine and 11 is the large-window entry; without it, 9 is
        /// the large-window entry. Separators take the click handler but fall to its default case.
        /// </summary>
        private void CreateContextMenu()
        {
            ContextMenu cm = new ContextMenu();
            cm.Popup += new EventHandler(OnContextMenuPopup);
            EventHandler onContextMenuClick = new EventHandler(OnContextMenuClick);
            EventHandler onTextbauzuZwischenablageClick = new EventHandler(ZoomText.ZoomStart);
            cm.MenuItems.Add(ml.ml_string(207, "Rückgängig"), onContextMenuClick);
            cm.MenuItems.Add(@"-", onContextMenuClick);

            cm.MenuItems.Add(ml.ml_string(1168, "Ausschneiden"), onContextMenuClick);
            cm.MenuItems.Add(ml.ml_string(934, "Kopieren"), onContextMenuClick);
            cm.MenuItems.Add(ml.ml_string(306, "Einfügen"), onContextMenuClick);
            cm.MenuItems.Add(ml.ml_string(108, "Löschen"), onContextMenuClick);
            cm.MenuItems.Add(@"-", onContextMenuClick);
            cm.MenuItems.Add(ml.ml_string(1763, "Alles Markieren"), onContextMenuClick);

            // The path is joined without a separator, so Basispfad must already end with one.
            string Textbaupfad = GEObüroMain.GBEinstellungen.Basispfad + "Textbau";
            traversableItemExtender.Pfad = Textbaupfad;
            traversableItemExtender.ClickEventHandler = new EventHandler(TextbauMenuItem_Click);
            // The folder is checked only once, when the menu is built, so a folder created later
            // adds no submenu to this instance.
            if (System.IO.Directory.Exists(Textbaupfad))
            {
                cm.MenuItems.Add(@"-", onContextMenuClick);
                MenuItem menuItem = cm.MenuItems.Add(ml.ml_string(1764, "Textbausteine"), onContextMenuClick);
                traversableItemExtender.SetTraverse(menuItem, true);
            }
            cm.MenuItems.Add(@"-", onContextMenuClick);
            cm.MenuItems.Add(ml.ml_string(1766, "Bearbeiten in großem Fenster"), onTextbauzuZwischenablageClick);

            ContextMenu = cm;
        }

        private void TextbauMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (mi.Tag is string)
            {
                // The Tag is treated as a file path and read with the system's default ANSI
                // encoding.
                StreamReader reader = new StreamReader((string)mi.Tag,Encoding.Default);
                string snippet = reader.ReadToEnd();
                reader.Close();
                if (!string.IsNullOrEmpty(snippet))
                {
                    // The snippet is placed on the clipboard, replacing its contents, then pasted
                    // at the caret or over the selection. An empty file changes nothing.
                    Clipboard.SetText(snippet);
                    Paste();
                }
            }
        }

        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            cm.MenuItems[0].Enabled = CanUndo;
            cm.MenuItems[2].Enabled = (!ReadOnly && (SelectionLength > 0));
            cm.MenuItems[3].Enabled = (SelectionLength > 0);
            cm.MenuItems[4].Enabled = (!ReadOnly && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text));
            cm.MenuItems[5].Enabled = (!ReadOnly && (SelectionLength > 0));
            // Select all is disabled when everything is already selected.
            cm.MenuItems[7].Enabled = (SelectionLength != TextLength);

            cm.MenuItems[9].Enabled = (!ReadOnly);
            // Position 11 exists only when the snippet submenu was added; either way, positions 9
            // and 11 are enabled only while the box is editable.
            if (cm.MenuItems.Count > 11) cm.MenuItems[11].Enabled = (!ReadOnly);

            traversableItemExtender.Reload();
        }

        private void OnContextMenuClick(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // Dispatches on the clicked item's position. Delete is performed by sending a DEL
            // keystroke, and positions 9 and above fall through to the default case.
            switch (((ContextMenu)item.Parent).MenuItems.IndexOf(item))
            {
                case 0:
                    Undo();
                    break;
                case 2:
                    Cut();
                    break;
                case 3:
                    Copy();
                    break;
                case 4:
                    Paste();
                    break;
                case 5:
                    SendKeys.Send("{DEL}");
                    break;
                case 7:
                    SelectAll();
                    break;
                default:
                    break;
            }
        }
        #endregion

        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }
    }
}
