/*
 * Provides text boxes with a clickable icon panel at their right edge. Each subclass overrides
 * OnPictureClick to act on the box's Text: calling, mailing, faxing, opening a URL, or picking a
 * folder or file. A shared ImageList, cut from one embedded bitmap strip when the type is first
 * used, supplies icons by index. A right text margin set whenever the handle is created keeps
 * typed text clear of the icon.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.ML;
using System.Diagnostics;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class PictureEdit : TextBox
    {
        private Panel wählen;

        /// <summary>
        /// Shared by every instance. AddStrip cuts the bitmap into images of ImageSize, which is
        /// 16x16 unless changed, and the index constructor picks from these.
        /// </summary>
        protected static ImageList images;
        private const int EM_SETMARGINS = 0xd3;
        private const int EC_RIGHTMARGIN = 2;

        public Image Image => wählen.BackgroundImage;

        static PictureEdit()
        {
            Image image;
            image = new Bitmap(Assembly.GetAssembly(typeof(PictureEdit)).GetManifestResourceStream("VELVORA.GEObüro.Controls.PictureEdit.bmp"));

            images = new ImageList();
            images.Images.AddStrip(image);
            images.TransparentColor = Color.FromArgb(255, 0, 255);
        }

        public PictureEdit(Image image)
        {
            Init(image);
        }

        public PictureEdit(int imagenr)
        {
            // The number is a position in the embedded strip, for example 5 for FileEdit.
            Init(images.Images[imagenr]);
        }

        private void Init(Image image)
        {
            // The panel is ImageSize in size, placed 4 pixels inside the right edge using the
            // Width at construction time, and anchored top-right so it stays there when the box is
            // resized.
            wählen = new Panel();
            wählen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            wählen.BackgroundImage = image;
            wählen.BackgroundImageLayout = ImageLayout.Center;
            wählen.BackColor = Color.Transparent;
            wählen.Size = images.ImageSize;
            wählen.Cursor = Cursors.Hand;
            wählen.Left = Width - wählen.Width - 4;
            wählen.Click += OnPictureClick;
            Controls.Add(wählen);
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();

            // EM_SETMARGINS with EC_RIGHTMARGIN takes the right margin from the high word of
            // LParam, so 20 << 16 asks for a 20-pixel margin. It is sent once the handle exists,
            // because a recreated handle loses the margin.
            Message msg = new Message();
            msg.Msg = EM_SETMARGINS;
            msg.HWnd = Handle;
            msg.WParam = (IntPtr)EC_RIGHTMARGIN;
            msg.LParam = (IntPtr)(20 << 16);
            WndProc(ref msg);
        }

        /// <summary>
        /// Runs the same action as clicking the icon, without any mouse input.
        /// </summary>
        public void PerformClick()
        {
            OnPictureClick(this, EventArgs.Empty);
        }

        protected virtual void OnPictureClick(object sender, EventArgs e)
        {
            // The base action only shows a message; every subclass below replaces it.
            MessageBox.Show("Clicked");
        }
    }

    public class HandyEdit : TelefonEdit
    {
        /// <summary>
        /// Same calling behaviour as TelefonEdit, only with the mobile icon.
        /// </summary>
        public HandyEdit() : base(TelefonAnrufen.IconMobile)
        {
        }
    }

    public class TelefonEdit : PictureEdit
    {
        private TelefonAnrufen telefon;

        public TelefonEdit(Image image) : base(image)
        {
            telefon = new TelefonAnrufen(new Phone.CallerParameter());
        }

        public TelefonEdit() : this(TelefonAnrufen.Icon)
        {
        }

        protected override void OnPictureClick(object sender, EventArgs e)
        {
            // The number is dialled only when CanCall accepts the current text.
            if (telefon.CanCall(Text))
                telefon.Call(Text);
        }
    }

    public class EmailEdit : PictureEdit
    {
        private EmailErzeugen email;

        public EmailEdit() : base(EmailErzeugen.Icon)
        {
            email = new EmailErzeugen();
        }

        protected override void OnPictureClick(object sender, EventArgs e)
        {
            // Text is opened as an e-mail address only if CanOpen accepts it.
            if (email.CanOpen(Text))
                email.Open(Text);
        }
    }

    public class FaxEdit : PictureEdit
    {
        private FaxVersenden fax;

        public FaxEdit() : base(FaxVersenden.Icon)
        {
            fax = new FaxVersenden();
        }

        protected override void OnPictureClick(object sender, EventArgs e)
        {
            // A fax is sent only when CanSend accepts the current text.
            if (fax.CanSend(Text))
                fax.Send(Text);
        }
    }

    public class WebEdit : PictureEdit
    {
        private UrlAufrufen url;

        public WebEdit() : base(UrlAufrufen.Icon)
        {
            url = new UrlAufrufen();
        }

        protected override void OnPictureClick(object sender, EventArgs e)
        {
            // The URL is opened only if CanCall accepts the text.
            if (url.CanCall(Text))
                url.Call(Text);
        }
    }

    public class PathEdit : PictureEdit
    {
        public PathEdit(): base(VELVORA.Ressource.Icons16.Folder_Open_16x16)
        {
            DragEnter += PathEdit_DragEnter;
            DragDrop += PathEdit_DragDrop;
            AllowDrop = true;
        }
        protected override void OnPictureClick(object sender, EventArgs e)
        {
            // A read-only box ignores the icon click.
            if (!ReadOnly)
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    if (Text != "")
                        dlg.SelectedPath = Text;
                    dlg.ShowDialog();
                    string pfad = dlg.SelectedPath;
                    // Text changes only when SelectedPath is non-empty after the dialog.
                    if (pfad.Length > 0)
                    {
                        // A trailing backslash is added, then the path is cut to MaxLength. With
                        // MaxLength 10, "C:\Daten\Projekte" becomes "C:\Daten\P", and the added
                        // backslash is lost.
                        if (!pfad.EndsWith("\\"))
                            pfad += "\\";
                        if (pfad.Length > MaxLength)
                            pfad = pfad.Substring(0, MaxLength);
                        Text = pfad;
                    }
                }
            }
        }

        private void PathEdit_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }

        private void PathEdit_DragDrop(object sender, DragEventArgs e)
        {
            String[] data = (String[])e.Data.GetData(DataFormats.FileDrop);

            // Dropping more than one item shows a message and leaves Text unchanged.
            if (data.Length > 1)
            {
                MessageBox.Show(ml.ml_string(2470, "Unterstützt nur einzelnen Ordner!"));
                return;
            }
            // A dropped file gives its folder, so "C:\a\b.txt" becomes "C:\a\". A dropped folder
            // just gets a backslash, so "C:\a" becomes "C:\a\". MaxLength is not applied here.
            if (File.Exists(data[0]))
                Text = data[0].Substring(0, data[0].LastIndexOf("\\") ) + "\\";
            else
                Text = data[0] + "\\";
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Doppelklick: Pfad im Explorer öffnen
            string Ziel = this.Text;
            if (Ziel != null && Ziel.Length > 0)
            {
                try
                {
                    // Process.Start opens the text with its associated program; any failure is
                    // reported in a message box instead of being thrown.
                    System.Diagnostics.Process.Start(Ziel);
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            base.OnDoubleClick(e);
        }
    }

    public class FileEdit : PictureEdit, VELVORA.Core.Contracts.Settings.ISettings
    {
        public FileEdit() : base(5)
        {
            DragEnter += FileEdit_DragEnter;
            DragDrop += FileEdit_DragDrop;
            AllowDrop = true;
        }

        public event Action FileSelected;

        /// <summary>
        /// The persisted setting is the last directory used. Values that are not strings are
        /// ignored on restore.
        /// </summary>
        public object Settings
        {
            get => Directory;
            set
            {
                if (value is string)
                    Directory = value as string;
            }
        }

        public bool OnlyOpen { get; set; } = true;
        public string Extention { get; set; } = "";
        public string Directory { get; set; } = "";

        protected override void OnPictureClick(object sender, EventArgs e)
        {
            if (!ReadOnly)
            {
                // OnlyOpen chooses between an open dialog (the default) and a save dialog.
                using (FileDialog dlg = OnlyOpen ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
                {
                    dlg.InitialDirectory = Directory;
                    dlg.FileName = Text;
                    // An empty extension leaves the dialog unfiltered. "pdf" gives the filter
                    // "*.pdf|*.pdf" and "pdf" as the default extension.
                    if (Extention != "")
                    {
                        dlg.AddExtension = true;
                        dlg.DefaultExt = Extention;
                        dlg.Filter = "*." + Extention + "|*." + Extention;
                    }
                    // Only OK updates Text, remembers the file's folder in Directory for the next
                    // dialog and for Settings, and raises FileSelected.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        Text = dlg.FileName;
                        Directory = Path.GetDirectoryName(dlg.FileName);
                        FileSelected?.Invoke();
                    }
                }
            }
        }

        private void FileEdit_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }

        private void FileEdit_DragDrop(object sender, DragEventArgs e)
        {
            String[] data = (String[])e.Data.GetData(DataFormats.FileDrop);

            // Several dropped files are refused with a message.
            if (data.Length > 1)
            {
                MessageBox.Show(ml.ml_string(2480, "Unterstützt nur einzelne Dateien. Zippen sie zunächst die Auswahl!"));
                return;
            }
            // A single dropped path is taken as it is, and Directory is not updated.
            Text = data[0];
            FileSelected?.Invoke();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Doppelklick: Datei öffnen
            if (File.Exists(Text))
                Process.Start(Text);

            base.OnDoubleClick(e);
        }
    }
}
