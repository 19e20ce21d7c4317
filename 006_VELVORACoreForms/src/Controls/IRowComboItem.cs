/*
 * Supplies the display value a combo shows for a row.
 */
namespace VELVORA.Core.Forms.Controls
{
    public interface IRowComboItem
    {
        object GetDisplayName(object dataRow);
    }
}
