/*
 * Maps an editor value holding a process status to a 16x16 icon. GetImage accepts only boxed ints,
 * casts them to VorgangsStatus and picks the icon in a switch; any other value yields null. Reload
 * does nothing, because no images are cached.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Editors
{
	public class VorgangsStatusImageProvider : IImageProvider
	{
        public void Reload()
        {

        }

        public System.Drawing.Image GetImage(RepositoryItem item, object value)
        {
            System.Drawing.Image image = null;

            // The is-int test already rejects null. A boxed VorgangsStatus value is not an int, so
            // it gets no image.
            if (value != null && value is int)
            {
                image = GetVorgangsStatusImage((VorgangsStatus)value);
            }

            return image;
        }

        private System.Drawing.Image GetVorgangsStatusImage(VorgangsStatus status)
        {
            System.Drawing.Image result;

            switch (status)
            {
                case VorgangsStatus.einfach:
                    result = VELVORA.Ressource.Icons16.status_einfach_16x16;
                    break;
                case VorgangsStatus.geplant:
                    result = VELVORA.Ressource.Icons16.Task_Schedule_16x16;
                    break;
                case VorgangsStatus.geschlossen:
                    result = VELVORA.Ressource.Icons16.Tick_16x16;
                    break;
                case VorgangsStatus.wartet:
                    result = VELVORA.Ressource.Icons16.Warning_16x16;
                    break;
                case VorgangsStatus.überschritten:
                    result = VELVORA.Ressource.Icons16.Information_red_16x16;
                    break;
                // Ints with no matching status, for example a value outside the enum, give null.
                default:
                    result = null;
                    break;
            }

            return result;
        }
    }
}
