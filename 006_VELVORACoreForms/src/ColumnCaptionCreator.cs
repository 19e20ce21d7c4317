using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Captions of grid and lookup columns: the caption that is set, else the field name.
    /// </summary>
    public class ColumnCaptionCreator : IColumnCaption
    {
        public string GetCaptionFor(GridColumn column)
        {
            return string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption;
        }

        public string GetCaptionFor(LookUpColumnInfo columnInfo)
        {
            return string.IsNullOrEmpty(columnInfo.Caption) ? columnInfo.FieldName : columnInfo.Caption;
        }
    }
}
