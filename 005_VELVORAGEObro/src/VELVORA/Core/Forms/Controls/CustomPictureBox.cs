/*
 * Keeps the shown image and its bytes in step both ways: setting Value decodes the bytes into a
 * fresh bitmap, setting Image encodes it as PNG into the bytes, and Value gives DBNull.Value where
 * no bytes are held.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A picture box bound to the bytes of an image (Value, e.g. a varbinary column); it shows the image the bytes
    /// hold, and an image put into Image becomes the new bytes (PNG).
    /// </summary>
    public class CustomPictureBox : PictureBox
    {
        private byte[] bytes;

        public CustomPictureBox()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get => (object)bytes ?? DBNull.Value;
            set
            {
                // Anything but a byte array, DBNull included, leaves no bytes and so no image.
                bytes = value as byte[];
                // The old image is disposed only after the new one is shown, so the box never
                // shows a disposed image.
                Image alt = base.Image;
                base.Image = Bild(bytes);
                alt?.Dispose();
            }
        }

        public new Image Image
        {
            get => base.Image;
            set
            {
                base.Image = value;
                if (value == null)
                {
                    bytes = null;
                    return;
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    value.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    bytes = stream.ToArray();
                }
            }
        }

        private static Image Bild(byte[] daten)
        {
            if (daten == null || daten.Length == 0)
                return null;
            try
            {
                // Copying into a new Bitmap lets the stream be closed at once, since an image from
                // FromStream needs its stream kept open.
                using (MemoryStream stream = new MemoryStream(daten))
                using (Image bild = Image.FromStream(stream))
                    return new Bitmap(bild);
            }
            catch (ArgumentException)
            {
                // Bytes that hold no image give an empty box instead of an exception.
                return null;
            }
        }
    }
}
