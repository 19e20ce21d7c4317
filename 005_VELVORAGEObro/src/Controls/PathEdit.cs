/*
 * Text box for a folder path, filled from a folder dialog opened by its picture, from a file or
 * folder dragged onto it, or by typing. A double click opens the path through the shell. The
 * dialog and drop handlers always leave the path ending in a backslash.
 */
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Controls
{
    public class PathEdit : PictureEdit
    {
        #region Konstruktoren
        public PathEdit() : base(Icons16.Folder_Open_16x16)
        {
            this.DragEnter += new DragEventHandler( PathEdit_DragEnter );
            this.DragDrop += new DragEventHandler( PathEdit_DragDrop );
            this.AllowDrop = true;
        }
        #endregion

        #region EventHandler
        protected override void OnPictureClick( object sender, System.EventArgs e )
        {
            if (this.ReadOnly)
            {
                return;
            }

            FolderBrowserDialog folder = new FolderBrowserDialog();

            if (this.Text != "")
            {
                folder.SelectedPath = this.Text;
            }

            // The dialog result is not checked. On cancel, SelectedPath keeps the preset text, so
            // the box gets its own text back with a backslash added.
            folder.ShowDialog();
            string path = folder.SelectedPath;

            if (path.Length > 0)
            {
                if (!path.EndsWith( "\\" ))
                {
                    path += "\\";
                }

                // Truncation comes after the backslash is appended, so a path longer than
                // MaxLength loses its trailing backslash.
                if (path.Length > this.MaxLength)
                {
                    path = path.Substring( 0, this.MaxLength );
                }

                this.Text = path;
            }
        }

        private void PathEdit_DragEnter( object sender, DragEventArgs e )
        {
            if (e.Data.GetDataPresent( DataFormats.FileDrop, false ))
            {
                // Only file-drop data sets an effect; other data leaves the effect unchanged.
                e.Effect = DragDropEffects.All;
            }
        }

        private void PathEdit_DragDrop( object sender, DragEventArgs e )
        {
            string[] daten = (string[])e.Data.GetData( DataFormats.FileDrop );

            // Dropping several items only shows a message and leaves the text as it was.
            if (daten.Length > 1)
            {
                MessageBox.Show( ml.ml_string( 2470 ,"Unterstützt nur einzelnen Ordner!" ));
            }
            else if (File.Exists( daten[0] ))
            {
                // A dropped file yields its folder: C:\a\b.txt becomes C:\a\. Anything else is
                // taken as a folder and gets a backslash appended.
                this.Text = daten[0].Substring( 0, daten[0].LastIndexOf( "\\" ) ) + "\\";
            }
            else
            {
                this.Text = daten[0] + "\\";
            }
        }

        protected override void OnDoubleClick( System.EventArgs e )
        {
            string s = this.Text;

            if (s != null && s.Length > 0)
            {
                try
                {
                    // Process.Start passes the text to the shell's default handler, so a folder
                    // opens in a window. Failures are shown in a message box instead of being
                    // thrown.
                    Process.Start( s );
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show( ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand );
                }
                
            }

            base.OnDoubleClick( e );
        }
        #endregion
    }
}
