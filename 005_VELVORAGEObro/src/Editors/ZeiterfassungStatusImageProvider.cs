using System;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Editors;
using VELVORA.Ressource;
using VELVORA.Zeiterfassung;

namespace VELVORA.GEObüro.Editors
{
    /// <summary>
    /// The icons of the time recording status, the same as in the status combo box: absent red,
    /// busy yellow, present a tick.
    /// </summary>
    public class ZeiterfassungStatusImageProvider : IImageProvider
    {
        public void Reload()
        {
        }

        /// <summary>
        /// Takes the status or its stored number; null and other values get no image.
        /// </summary>
        public Image GetImage(RepositoryItem item, object value)
        {
            if (value is STATUS status)
                return GetImageFor(status);

            if (value is int number && Enum.IsDefined(typeof(STATUS), number))
                return GetImageFor((STATUS)number);

            return null;
        }

        public Image GetImageFor(STATUS status)
        {
            switch (status)
            {
                case STATUS.Abwesend: return Icons16.status_red_16x16;
                case STATUS.Busy: return Icons16.status_yellow_16x16;
                case STATUS.Anwesend: return Icons16.Tick_16x16;
                default: return null;
            }
        }
    }
}
