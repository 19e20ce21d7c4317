/*
 * Supplies a small colour swatch image for a lookup row, taken from the row's integer farbe value.
 * Swatches are cached in one static image list shared by all instances and keyed by the colour's
 * decimal text. The swatch for a colour is created only on the first request for it.
 */
using System;
using System.Data;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Configurators;

namespace VELVORA.GEObüro.Editors
{
    public class FarbenImageProvider : IImageProvider
    {
        protected readonly GridLookUpEditBaseDataTableAdapter gridLookUpEditBaseDataTableAdapter = new GridLookUpEditBaseDataTableAdapter();
        /// <summary>
        /// Static, so every provider instance reads and adds to the same cache of swatches.
        /// </summary>
        protected static readonly ImageListRepository ImageList = new ImageListRepository(false);

        public FarbenImageProvider()
        {
            // Runs in every constructor call and resets the sizes of the shared list each time.
            ImageList.ImageList.ImageSize = new Size(15, 15);
            ImageList.LargeImageList.ImageSize = new Size(30, 30);
        }

        public void Reload()
        {
        }

        public Image GetImage(RepositoryItem item, object value)
        {
            // The row is looked up from the editor and the given key value, and it may be null.
            DataRow row = gridLookUpEditBaseDataTableAdapter.GetRow(item, value);

            if (row != null && row.Table.Columns.Contains("farbe") == true)
            {
                // An as int? cast yields null for DBNull or for a non-int value, and no image is
                // returned in that case.
                int? farbe = row["farbe"] as int?;

                if (farbe != null)
                {
                    // The cache key is the decimal text of the integer: for example, 255 gives the
                    // key "255".
                    string colorHexName = farbe.ToString();

                    // A result of -1 means no image is cached under that key yet.
                    int imageIndex = ImageList.GetImageIndex(colorHexName, 0);
                    if (imageIndex == -1 && farbe.HasValue == true)
                    {
                        // Creates a 15×15 swatch, which matches the small list size set in the
                        // constructor, and uses the index that AddColor returns.
                        imageIndex = ImageList.AddColor(farbe.Value, 15, 15);
                    }

                    return ImageList.ImageList.Images[imageIndex];
                }
            }
            
            // Null is returned when there is no row, no farbe column, or no integer value.
            return null;
        }
    }
}
