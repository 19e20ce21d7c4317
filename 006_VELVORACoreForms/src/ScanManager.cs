/*
 * Drives a scanner through a Twain object and turns the transferred picture into a Bitmap. Callers
 * call Init with a control whose window handle Twain uses. They may then call SelectDevice and set
 * optional resolution, scan area and pixel type capabilities before calling HoleImage. HoleImage
 * registers the instance as an application message filter, and PreFilterMessage passes each window
 * message to Twain; on a transfer it stores the picture handles, ends scanning and raises
 * ImageTransfered. The Bitmap property then copies the first picture into a managed Bitmap and
 * frees its native memory, while TwainFinished is raised whenever the filter is removed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.IO;
using MultiLang;

namespace VELVORA.Core.Forms
{
    public class ScanManager : IDisposable, IMessageFilter
    {
        /// <summary>
        /// Null until Init; DeviceName, IsDeviceDefined, HoleImage and PreFilterMessage dereference
        /// it, so Init must come first.
        /// </summary>
        private Twain tw = null;
        /// <summary>
        /// True while this instance is registered as a message filter; it stops the filter from
        /// being added twice and TwainFinished from being raised twice.
        /// </summary>
        private bool msgfilter = false;
        /// <summary>
        /// Handles from the last transfer; the first entry becomes IntPtr.Zero once it has been
        /// converted to a Bitmap.
        /// </summary>
        private ArrayList pics = null;
        private ArrayList capabilities = new ArrayList();
        /// <summary>
        /// Each capability stays null until its Set method is called, and all of them are copied
        /// into Twain on every HoleImage.
        /// </summary>
        private TwCapability xResCap = null;
        private TwCapability yResCap = null;
        private TwCapability ssCap = null;
        private TwCapability ptCap = null;
        private bool showTwainDialog = true;

        [DllImport("user32.dll", ExactSpelling = true)]
        private static extern int GetMessagePos();

        [DllImport("user32.dll", ExactSpelling = true)]
        private static extern int GetMessageTime();

        [DllImport("gdi32.dll", ExactSpelling = true)]
        internal static extern int SetDIBitsToDevice(
          IntPtr hdc,
          int xdst,
          int ydst,
          int width,
          int height,
          int xsrc,
          int ysrc,
          int start,
          int lines,
          IntPtr bitsptr,
          IntPtr bmiptr,
          int color);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern void OutputDebugString(string outstr);

        public event EventHandler ImageTransfered;

        public event EventHandler TwainFinished;

        /// <summary>
        /// Kann vor dem Einscannen beeinflusst werden
        /// </summary>
        public Boolean ShowTwainDialog
        {
            get => this.showTwainDialog;
            set => this.showTwainDialog = value;
        }

        /// <summary>
        /// Fragt den Namen des aktuellen Scanners ab
        /// </summary>
        public string DeviceName => this.tw.IsSourceDefined() ? this.tw.SourceName : "";

        /// <summary>
        /// Gibt an ob ein Sanner definiert ist.
        /// </summary>
        public bool IsDeviceDefined => this.tw.IsSourceDefined();

        public enum Dpi : short
        {
            x100 = 100,
            x200 = 200,
            x300 = 300,
        }

        public enum ScanBereichVorlage : short
        {
            A3 = 11,
            A4 = 1,
            A5 = 5,
        }

        [TypeConverter(typeof(GenericEnumConverter))]
        public enum ScanColor : short
        {
            [System.ComponentModel.Description("S/W")]
            SW = 0,
            [System.ComponentModel.Description("Graustufen")]
            Graustufen = 1,
            [System.ComponentModel.Description("Farbe")]
            Farbe = 2,
        }

        /// <summary>
        /// Gibt das Ergebnisbild als Bitmap zurück
        /// </summary>
        public System.Drawing.Bitmap Bitmap
        {
            get
            {
                // Returns null before any transfer, or after the picture has already been
                // converted, because getBitMap frees the first handle; a second read yields null
                // rather than a second copy.
                if (this.pics == null || this.pics.Count <= 0)
                    return null;
                IntPtr pic = (IntPtr)this.pics[0];
                if (pic == IntPtr.Zero)
                    return null;
                return this.getBitMap(this.pics);
            }
        }

        #region Struct BITMAPINFOHEADER

        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        internal class BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;

            public BITMAPINFOHEADER()
            {
            }
        }


        #endregion

        /// <summary>
        /// Setzen der Auflösung im twain bash
        /// </summary>
        /// <param name="dpi"></param>
        public void SetResolution(Dpi dpi)
        {
            // Both axes get the same dpi, sent as a Fix32 value.
            this.xResCap = new TwCapability(TwCap.IXResolution, (short)dpi, TwType.Fix32);
            this.yResCap = new TwCapability(TwCap.IYResolution, (short)dpi, TwType.Fix32);
        }

        /// <summary>
        /// Entfernt die Auflösung aus dem TwCapability Container
        /// </summary>
        public void RemoveResolution()
        {
            this.xResCap = null;
            this.yResCap = null;
        }

        /// <summary>
        /// Setzen des zu scannenden Bereiches im twainbash
        /// </summary>
        /// <param name="bereich"></param>
        public void SetScanBereich(ScanBereichVorlage bereich) => this.ssCap = new TwCapability(TwCap.SupportedSizes, (short)bereich);

        /// <summary>
        /// Entfernt den Scanbereich aus dem TwCapability Container
        /// </summary>
        public void RemoveScanBereich() => this.ssCap = null;

        /// <summary>
        /// Setzen des Farbspektrums für den kommenden Scan
        /// </summary>
        /// <param name="color"></param>
        public void SetPixelType(ScanColor color) => this.ptCap = new TwCapability(TwCap.IPixelType, (short)color);

        /// <summary>
        /// enfernt das Farbspektrum aus den TwCapabilities
        /// </summary>
        public void RemovePixelType() => this.ptCap = null;

        /// <summary>
        /// Initialisieren der Twain API
        /// </summary>
        /// <param name="control">Eine Form für die Twain Masseges Message box</param>
        public void Init(Control control)
        {
            // An existing Twain instance that reports a device is kept; otherwise a new one is
            // created and initialised with the control's window handle.
            if (this.tw != null && this.tw.deviceFound)
                return;
            this.tw = new Twain();
            this.tw.Init(control.Handle);
        }

        /// <summary>
        ///  Wählen des Scanners
        /// </summary>
        public void SelectDevice()
        {
            // Does nothing before Init or when no device was found.
            if (this.tw == null || !this.tw.deviceFound)
                return;
            this.tw.Select();
        }

        /// <summary>
        /// Scannen eines Bildes mit Hilfe der zwor mit den Methoden gesetzte Einstellungen.
        /// </summary>
        public void HoleImage()
        {
            if (this.tw.deviceFound)
            {
                // The filter is added only once, even if HoleImage runs again before a scan ends.
                if (!this.msgfilter)
                {
                    this.msgfilter = true;
                    Application.AddMessageFilter(this);
                }
                // All four fields are added every time, including any reset to null by a Remove
                // method.
                this.tw.Capabilities.Clear();
                this.tw.Capabilities.Add(this.ptCap);
                this.tw.Capabilities.Add(this.xResCap);
                this.tw.Capabilities.Add(this.yResCap);
                this.tw.Capabilities.Add(this.ssCap);
                // A true result leaves the filter installed, so completion arrives later through
                // PreFilterMessage; false removes the filter and reports TwainFinished at once.
                if (this.tw.Acquire(this.showTwainDialog))
                    return;
                this.msgfilter = false;
                Application.RemoveMessageFilter(this);
                this.OnTwainFinished();
            }
            else
                throw new Exception(ml.ml_string(915, "Es konnte kein Scanner gefunden werden!"));
        }

        private void endingScan()
        {
            // Acts only while the filter is registered, so TwainFinished fires once per
            // registration.
            if (!this.msgfilter)
                return;
            Application.RemoveMessageFilter(this);
            this.msgfilter = false;
            this.OnTwainFinished();
        }

        protected void OnImageTransfered() => ImageTransfered?.Invoke(this, EventArgs.Empty);

        protected void OnTwainFinished() => TwainFinished?.Invoke(this, EventArgs.Empty);

        private System.Drawing.Bitmap getBitMap(ArrayList alPics)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, 0, 0);
            int index = 0;
            IntPtr pic = (IntPtr)alPics[index];
            // Locking the handle gives a pointer to the DIB, which starts with the info header.
            IntPtr source = GlobalLock(pic);
            BITMAPINFOHEADER structure = new BITMAPINFOHEADER();
            Marshal.PtrToStructure(source, (object)structure);
            rect.X = rect.Y = 0;
            rect.Width = structure.biWidth;
            rect.Height = structure.biHeight;
            // When the header gives an image size of zero, it is computed with each row padded to
            // a multiple of 32 bits, e.g. width 10 at 24 bpp: 240 + 31 = 271, masked to 256 bits,
            // so 32 bytes per row, times the height.
            if (structure.biSizeImage == 0)
                structure.biSizeImage = (int)(((structure.biWidth * (int)structure.biBitCount + 31 & -32) >> 3) * structure.biHeight);
            int paletteEntries = structure.biClrUsed;
            // Images of 8 bpp or fewer with no explicit count use a full palette of 2^bpp entries,
            // e.g. 256 for 8 bpp; deeper images with a zero count have none.
            if (paletteEntries == 0 && (int)structure.biBitCount <= 8)
                paletteEntries = 1 << (int)structure.biBitCount;
            // Pixel bits follow the header and the 4-byte palette entries, e.g. a 40-byte header
            // with 256 entries puts them 40 + 1024 = 1064 bytes after the start. This address goes
            // in as the bits argument of SetDIBitsToDevice, and the header pointer goes in as the
            // info argument.
            IntPtr bmiptr = new IntPtr(source.ToInt64() + paletteEntries * 4 + structure.biSize);
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(rect.Width, rect.Height);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
            IntPtr hdc = graphics.GetHdc();
            // Paints every row of the DIB onto the new Bitmap's device context at the origin,
            // using colour mode DIB_RGB_COLORS (0).
            ScanManager.SetDIBitsToDevice(hdc, 0, 0, bitmap.Width, bitmap.Height, 0, 0, 0, bitmap.Height, bmiptr, source, 0);
            graphics.ReleaseHdc(hdc);
            if (pic != IntPtr.Zero)
            {
                // After this the first entry in alPics is cleared, as its memory is released.
                GlobalFree(pic);
                pic = IntPtr.Zero;
                alPics[index] = IntPtr.Zero;
            }
            return bitmap;
        }

        /// <summary>
        /// Finishes the Twain session if Init created one.
        /// </summary>
        public void Dispose() => this.tw?.Finish();

        public bool PreFilterMessage(ref Message m)
        {
            // GetMessagePos packs x in the low word and y in the high word; casting each to short
            // keeps negative coordinates on monitors left of or above the primary, e.g. 0xFFFF0010
            // gives x 16 and y -1.
            int messagePos = GetMessagePos();
            Twain.WINMSG Winmsg;
            Winmsg.hwnd = m.HWnd;
            Winmsg.message = m.Msg;
            Winmsg.wParam = m.WParam;
            Winmsg.lParam = m.LParam;
            Winmsg.time = GetMessageTime();
            Winmsg.x = (int)(short)messagePos;
            Winmsg.y = (int)(short)(messagePos >> 16);
            TwainCommand twainCommand = this.tw.PassMessage(Winmsg);
            // Returning false lets the message go on to normal dispatch; returning true consumes
            // it.
            if (twainCommand == TwainCommand.Not)
                return false;
            // A close request ends scanning but still passes the message on.
            if (twainCommand == TwainCommand.CloseRequest)
            {
                this.endScanning();
                return false;
            }
            switch (twainCommand)
            {
                case TwainCommand.CloseOk:
                    this.endScanning();
                    break;
                case TwainCommand.DeviceEvent:
                    this.endScanning();
                    break;
                case TwainCommand.TransferReady:
                    // Pictures are stored first, so Bitmap is already usable when endScanning
                    // raises TwainFinished; ImageTransfered follows after Finish.
                    this.pics = this.tw.TransferPictures();
                    this.endScanning();
                    this.tw.Finish();
                    this.OnImageTransfered();
                    break;
            }
            // Any command other than Not and CloseRequest consumes the message.
            return true;
        }

        private void endScanning()
        {
            this.endingScan();
            // The filter is removed and TwainFinished raised before the data source is closed.
            this.tw.CloseSrc();
        }
    }
}
