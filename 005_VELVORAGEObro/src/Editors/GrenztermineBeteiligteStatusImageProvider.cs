/*
 * Maps each GrenztermineBeteiligteStatus value to a 16-pixel icon from the shared resources.
 * GetImage unboxes a grid cell value and passes it to the same mapping.
 */
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Editors
{
    public class GrenztermineBeteiligteStatusImageProvider : IImageProvider
    {
        public void Reload()
        {
        }

        public Image GetImage(RepositoryItem item, object value)
        {
            // A null value becomes the enum's zero value. A boxed value of a different type throws
            // InvalidCastException on unboxing.
            GrenztermineBeteiligteStatus status = value != null ? (GrenztermineBeteiligteStatus) value : default;

            return GetImageFor(status);
        }
        
        public Image GetImageFor(GrenztermineBeteiligteStatus status)
        {
            switch (status)
            {
                case GrenztermineBeteiligteStatus.Wartet: return Icons16.Warning_16x16;
                case GrenztermineBeteiligteStatus.Geschlossen: return Icons16.Tick_16x16;
                case GrenztermineBeteiligteStatus.Überschritten: return Icons16.Information_red_16x16;
                case GrenztermineBeteiligteStatus.Einfach: return Icons16.status_einfach_16x16;
                case GrenztermineBeteiligteStatus.Geplant: return Icons16.Task_Schedule_16x16;

                // Any value not listed, including undefined numeric values, gets no icon.
                default: return null;
            }
        }
    }
}
