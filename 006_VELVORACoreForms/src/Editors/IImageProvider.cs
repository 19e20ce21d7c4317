/*
 * Returns the image for a value shown by a repository item, and declares Reload.
 */
using System.Drawing;

using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors
{
    public interface IImageProvider
    {
        void Reload();
        Image GetImage(RepositoryItem item, object value);
    }
}
