/*
 * Maps DruckStatus values to 16 px icons, both through a static lookup and as an IImageProvider
 * for editors.
 */
using VELVORA.Core.Forms.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using VELVORA.GEObüro.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Drucken.Forms
{
    class DruckStatusImageProvider : IImageProvider
    {
        /// <summary>
        /// Does nothing, because the images come from fixed resources.
        /// </summary>
        public void Reload() { }

        /// <summary>
        /// A null value is shown as Zurückgestellt. Any other value must unbox to DruckStatus, or
        /// the cast throws.
        /// </summary>
        public Image GetImage(RepositoryItem item, object value) => GetImageFor(value != null ? (DruckStatus)value : DruckStatus.Zurückgestellt);

        /// <summary>
        /// Any status not listed yields null, which callers use to mean no image.
        /// </summary>
        public static Image GetImageFor(DruckStatus status) => status switch
        {
            DruckStatus.Zurückgestellt => Icons16.status_red_16x16,
            DruckStatus.Fehler => Icons16.Warning_16x16,
            DruckStatus.Bereit => Icons16.status_yellow_16x16,
            DruckStatus.Erledigt => Icons16.Tick_16x16,
            _ => null,
        };
    }
}
