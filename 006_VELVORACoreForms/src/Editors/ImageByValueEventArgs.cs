/*
 * Event signature for supplying an image based on a value.
 */
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors
{
    public delegate void ImageByValueEventHandler(object sender, ImageByValueEventArgs e);
}
