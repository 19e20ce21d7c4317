/*
 * Maps each GrenztermineStatus value to a 16-pixel icon from the shared resources. GetImage
 * unboxes a grid cell value and passes it to the same mapping.
 */
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Editors
{
    public class GrenztermineStatusImageProvider : IImageProvider
    {
        public void Reload()
        {
        }

        public Image GetImage(RepositoryItem item, object value)
        {
            // A null value becomes the enum's zero value, which gets an icon only if that value is
            // one of the listed members.
            GrenztermineStatus status = value != null ? (GrenztermineStatus) value : default;

            return GetImageFor(status);
        }
        
        public Image GetImageFor(GrenztermineStatus status)
        {
            switch (status)
            {
                case GrenztermineStatus.Geplant: return Icons16.Task_Schedule_16x16;
                case GrenztermineStatus.Geladen: return Icons16.status_yellow_16x16;
                case GrenztermineStatus.Heute: return Icons16.status_einfach_16x16;
                case GrenztermineStatus.Wartet: return Icons16.Warning_16x16;
                case GrenztermineStatus.Abgeschlossen: return Icons16.Tick_16x16;
                // Unlisted or undefined values return null, so the cell shows no picture.
                default: return null;
            }
        }
    }
}
