using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The scan window that ScanControl and ScanObjekt open: on loading it fetches a picture from
    /// the scanner, stores it as a JPEG file in the temp folder and names that file in FileName.
    /// Without a scanner it shows the error, and FileName stays null.
    /// </summary>
    public class GBScan : GBControl
    {
        private readonly ScanManager scanManager = new ScanManager();

        /// <summary>
        /// The file of the last scanned picture; null until a picture has arrived.
        /// </summary>
        public string FileName { get; private set; }

        public GBScan()
        {
            Name = "GBScan";
            scanManager.ImageTransfered += ScanManager_ImageTransfered;
            scanManager.TwainFinished += ScanManager_TwainFinished;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Designer.DesignMode)
                return;

            try
            {
                scanManager.Init(this);
                scanManager.HoleImage();
            }
            catch (Exception ex)
            {
                // Without a scanner HoleImage throws with the message for the user.
                ErrorMessage(ex.Message);
            }
        }

        private void ScanManager_ImageTransfered(object sender, EventArgs e)
        {
            using (var bitmap = scanManager.Bitmap)
            {
                if (bitmap == null)
                    return;

                var datei = Path.Combine(Path.GetTempPath(), "Scan_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg");
                bitmap.Save(datei, ImageFormat.Jpeg);
                FileName = datei;
            }
        }

        private void ScanManager_TwainFinished(object sender, EventArgs e)
        {
            // The window only serves the scan, so it closes when the scan session ends.
            FindForm()?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                scanManager.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
