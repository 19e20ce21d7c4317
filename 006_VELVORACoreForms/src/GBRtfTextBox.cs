/*
 * An RTF text box with an optional plain-text mode and a context menu of text snippets. On first
 * creation, when a base path is set, it attaches a menu whose traversable entry lists the files
 * under the 'Textbau' folder, and these entries are reloaded at each popup. A chosen file's text
 * is pasted at the cursor through the clipboard.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Win32API;

namespace VELVORA.Core.Forms
{
	/// <summary>
	/// Summary description for RtfTextBox.
	/// </summary>
	public class GBRtfTextBox : RtfTextBox
	{
        #region Felder

        private TraversableItemExtender traversableItemExtender = new TraversableItemExtender();
        private bool plainTextOnly = false;

        /// <summary>
        /// Guards the one-time menu setup against repeated OnCreateControl calls.
        /// </summary>
        private bool isCreateControl = false;

        #endregion
        #region Eigenschaften

        public bool PlainTextOnly
        {
            get { return plainTextOnly; }
            set {
                plainTextOnly = value;
                // Plain-text mode also hides the formatting toolbar on enter.
                ShowToolbarOnEnter = !plainTextOnly;
            }
        }

        public override string Text
        {
            get
            {
                // In plain-text mode Text returns the text without RTF markup; the setter still
                // passes values to the base unchanged.
                if (PlainTextOnly)
                {
                    return PlainText;
                }
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
        /// <summary>
        /// Pfad zu den Textbausteien
        /// </summary>
        public IBasisPfad TextbausteinPfad
        {
            get;
            set;
        }

        #endregion
        #region Methoden
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if(System.Windows.Forms.Designer.DesignMode)
                return;

            if (isCreateControl)
                return;

            isCreateControl = true;

            CreateContextMenu();
        }

        protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);

			// The extender is disposed once and nulled, so a second Dispose skips it.
			if (disposing && traversableItemExtender != null)
			{
			    traversableItemExtender.Dispose();
			    traversableItemExtender = null; 
			}

		}

        private void CreateContextMenu()
        {
            if (TextbausteinPfad != null)
            {
                ContextMenu contextMenu = GetContextMenu();
                contextMenu.Popup += cm_Popup;

                // Plain concatenation, so Basispfad needs its trailing separator for 'Textbau' to
                // form a subfolder.
                var path = TextbausteinPfad.Basispfad + "Textbau";
                traversableItemExtender.Pfad = path;
                traversableItemExtender.ClickEventHandler = TextbauMenuItem_Click;

                // The snippet entry is added only when the folder exists, but the menu is assigned
                // either way.
                if (Directory.Exists(path))
                {
                    contextMenu.MenuItems.Add("-");
                    MenuItem textbausteinMenuItem = contextMenu.MenuItems.Add(global::MultiLang.ml.ml_string(1764, "Textbausteine"));
                    traversableItemExtender.SetTraverse(textbausteinMenuItem, true);
                }
                this.ContextMenu = contextMenu;
            }
        }

        private void cm_Popup(object sender, EventArgs e)
        {
            // Reloads the snippet entries each time the menu opens.
            traversableItemExtender.Reload();
        }

        private void TextbauMenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as MenuItem;
            if (item.Tag is string)
            {
                // The file is read whole with Encoding.Default.
                StreamReader file = new StreamReader((string)item.Tag, Encoding.Default);
                string text = file.ReadToEnd();
                file.Close();
                if (!String.IsNullOrEmpty(text))
                {
                    // Pasting via the clipboard replaces whatever the clipboard held before; empty
                    // files paste nothing.
                    Clipboard.SetText(text);
                    Paste();
                }
            }
        }
        #endregion
    }
}
