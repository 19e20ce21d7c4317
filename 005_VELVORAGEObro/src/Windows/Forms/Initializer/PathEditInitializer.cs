/*
 * Turns a button edit into a folder path field. The button opens a folder browser, dropping a
 * single file or folder from the shell fills in its folder, and a double-click opens the entered
 * path through the shell. Paths set by the button or by a drop end in a backslash.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class PathEditInitializer
    {
        private readonly ButtonEdit edit;

        public PathEditInitializer(ButtonEdit edit)
        {
            this.edit = edit;

            this.edit.DragEnter += PathEdit_DragEnter;
            this.edit.DragDrop += PathEdit_DragDrop;

            this.edit.AllowDrop = true;
            this.edit.ButtonClick += edit_ButtonClick;
            this.edit.DoubleClick += edit_DoubleClick;
        }

        private void edit_DoubleClick(object sender, EventArgs e)
        {
            string p = edit.Text;
            // An empty field does nothing. Any exception from Process.Start, such as one for a
            // path that does not exist, is shown in a message box instead of propagating.
            if ((p != null) && (p.Length > 0))
                try
                {
                    System.Diagnostics.Process.Start(p);
                }
                catch (Exception _e)
                {
                    MessageBox.Show(_e.Message, ml.ml_string(2210, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
        }

        private void edit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (!edit.Properties.ReadOnly)
            {
                var openFileDialog = new FolderBrowserDialog();
                // The current text preselects the folder in the dialog.
                if (edit.Text != "")
                {
                    openFileDialog.SelectedPath = edit.Text;
                }
                // The dialog result is not read, so SelectedPath is used either way. After a
                // cancel it still holds the preselected text, which is then written back.
                openFileDialog.ShowDialog();
                string strPath = openFileDialog.SelectedPath;
                if (strPath.Length > 0)
                {
                    if (!strPath.EndsWith("\\"))
                        strPath += "\\";
                    // Truncates only when a MaxLength is set. For example, with MaxLength 10,
                    // "C:\Projekte\" (12 characters) becomes "C:\Projekt".
                    if (edit.Properties.MaxLength > 0 && strPath.Length > edit.Properties.MaxLength)
                    {
                        strPath = strPath.Substring(0, edit.Properties.MaxLength);
                    }
                    edit.Text = strPath;
                }
            }
        }

        private void PathEdit_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect; for any other data the effect is left unchanged.
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }


        private void PathEdit_DragDrop(object sender, DragEventArgs e)
        {
            var fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            // A drop of more than one item is rejected with a message, and the field stays as it
            // was.
            if (fileNames.Length > 1)
            {
                MessageBox.Show(ml.ml_string(2470, "Unterstützt nur einzelnen Ordner!"));
                return;
            }

            // For a file, the text up to its last backslash becomes the folder, so
            // "C:\Daten\plan.pdf" gives "C:\Daten\". Anything else, such as a folder, gets a
            // backslash appended.
            if (System.IO.File.Exists(fileNames[0]))
                edit.Text = fileNames[0].Substring(0, fileNames[0].LastIndexOf("\\")) + "\\";
            else
                edit.Text = fileNames[0] + "\\";
        }
    }
}
