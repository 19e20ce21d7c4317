using System;
using System.Drawing;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// The stored settings of a grid lookup: the layout of its list, the size of its popup and
    /// whether full text search was on.
    /// </summary>
    [Serializable]
    public class GridLookUpEditSettings
    {
        public string LayoutXml { get; set; }

        public Size? PopupSize { get; set; }

        public bool VolltextsucheAktiv { get; set; }
    }
}
