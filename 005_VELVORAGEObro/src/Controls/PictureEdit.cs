/*
 * TextBox base class that embeds a clickable picture panel at its right edge and reserves a right
 * margin so the text does not run under it. Subclasses pass an image, or an index into the shared
 * image strip, and override OnPictureClick to act on the box's text. PerformClick triggers the
 * same action from code.
 */
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Controls
{
	public class PictureEdit : System.Windows.Forms.TextBox
	{
		#region Klassenvariablen
		//---------------- Variablen -------------------------
		private System.Windows.Forms.Panel wählen;
		/// <summary>
		/// Shared by all instances and filled once by the static constructor from an embedded
		/// bitmap strip.
		/// </summary>
		protected static System.Windows.Forms.ImageList images;
        const int EM_SETMARGINS = 211;
        const int EC_RIGHTMARGIN = 2;
        #endregion

        #region Properties
        public System.Drawing.Image Image
		{
            get
            {
                return this.wählen.BackgroundImage;
            }
		}
        #endregion

        #region Konstruktoren
        static PictureEdit()
		{
			// Statischer Konstruktor
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Assembly.GetAssembly(typeof(PictureEdit)).GetManifestResourceStream("VELVORA.GEObüro.Controls.PictureEdit.bmp"));

			images = new System.Windows.Forms.ImageList();
			images.Images.AddStrip(bitmap);
			// Pure magenta pixels in the strip are drawn transparent.
			images.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 255);
		}

		public PictureEdit(System.Drawing.Image image)
		{
            this.Init(image);
			
		}
        public PictureEdit(int imagenr)
        {
            this.Init(PictureEdit.images.Images[imagenr]);
        }
		#endregion

		#region Funktionen
        //---- Privat ----\\
        private void Init(System.Drawing.Image image)
        {
            this.wählen = new System.Windows.Forms.Panel();
            this.wählen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.wählen.BackgroundImage = image;
            this.wählen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.wählen.BackColor = System.Drawing.Color.Transparent;
            // The panel takes the image list's frame size even when the image came from elsewhere.
            // Left and the Top|Right anchor keep it 4 pixels from the right edge as the box is
            // resized.
            this.wählen.Size = PictureEdit.images.ImageSize;
            this.wählen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.wählen.Left = this.Width - this.wählen.Width - 4;
            this.wählen.Click += new System.EventHandler(OnPictureClick);
            this.Controls.Add(this.wählen);
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();

            Message message = new Message();
            message.Msg = EM_SETMARGINS;
            message.HWnd = this.Handle;
            message.WParam = (System.IntPtr)EC_RIGHTMARGIN;
            // EM_SETMARGINS reads the right margin from the high word of LParam, so 20 << 16 sets
            // a 20-pixel right margin and leaves the left margin untouched. This needs an existing
            // handle, which is why it follows base.CreateHandle.
            message.LParam = ( System.IntPtr )( 20 << 16 );
            this.WndProc(ref message);

        }
        public void PerformClick()
        {
            OnPictureClick(this, System.EventArgs.Empty);
        }
        #endregion



        #region EventHandler
        protected virtual void OnPictureClick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Clicked");
        }

		#endregion
	}
}
