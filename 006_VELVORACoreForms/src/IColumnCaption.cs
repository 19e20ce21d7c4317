/*
 * Returns caption text for a grid column or a lookup editor's column.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.Core.Forms
{
    public interface IColumnCaption
    {
        string GetCaptionFor(GridColumn column);

        string GetCaptionFor(LookUpColumnInfo columnInfo);
    }
}
