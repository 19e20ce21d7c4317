/*
 * Adds hover tooltips to the archive-filtering combo box. It returns no text while its context
 * menu is open or when the selected value is not an int. Otherwise it returns the text from
 * toolTipText, or the visible Text when that source is null or gives null.
 */
using VELVORA.Core.Contracts;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Zusätzlich wird die Kombobox mit einem Tooltip ausgestattet
    /// </summary>
    public class AdressToolTipComboBox : ArchivItemsComboBox, IToolTipData
    {
        protected VELVORA.Core.Contracts.IToolTipText toolTipText;

        #region IToolTipData Member

        public System.Drawing.Size GetSize(System.Drawing.Point pt)
        {
            return new System.Drawing.Size(0, 0);
        }

        public string GetToolTipText(System.Drawing.Point pt)
        {
            if (contextMenuVisible)
            {
                return null;
            }
            var id = SelectedValue;
            if (id is int)
            {
                return toolTipText?.GetText(id) ?? Text;
            }
            return null;
        }

        #endregion
    }
}
