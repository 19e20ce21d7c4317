/*
 * Puts five signal icons into an image list for an image combo box. Each existing item gets an int
 * value that also serves as its image index.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Ressource;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsLocationComboBoxInitializer
    {
        private readonly RepositoryItemImageComboBox repositoryItemImageComboBox1;
        /// <summary>
        /// The icon order in this list fixes which value shows which icon: index 0 is the first
        /// signal icon, and index 4 is the fifth.
        /// </summary>
        private readonly ImageList imageList = new ImageList();

        public GemarkungsLocationComboBoxInitializer(RepositoryItemImageComboBox repositoryItemImageComboBox1)
        {
            this.repositoryItemImageComboBox1 = repositoryItemImageComboBox1;
            imageList.Images.AddRange(new System.Drawing.Bitmap[] { Icons16.Signal_1_16x16, Icons16.Signal_2_16x16, Icons16.Signal_3_16x16, Icons16.Signal_4_16x16, Icons16.Signal_5_16x16 });
            InitRegionImageCombobox();
        }

        private void InitRegionImageCombobox()
        {
            repositoryItemImageComboBox1.SmallImages = imageList;
            foreach(ImageComboBoxItem imageCombBoxItem in repositoryItemImageComboBox1.Items)
            {
                // Values are converted to int first, so a value stored as the string "2" becomes 2
                // and selects the third icon.
                imageCombBoxItem.Value = System.Convert.ToInt32(imageCombBoxItem.Value);
                imageCombBoxItem.ImageIndex = (int)imageCombBoxItem.Value;
            }
        }
    }
}
