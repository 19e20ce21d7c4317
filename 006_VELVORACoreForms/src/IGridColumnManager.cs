using DevExpress.XtraGrid.Columns;

namespace VELVORA.Core.Forms
{
    public interface IGridColumnManager
    {
        /// <summary>
        /// Decides column visibility by name. Callers pass the field name, not the caption.
        /// </summary>
        bool IsHidden(string columnName);
        void SetColumnFormat(GridColumn gridColumn, System.Type dataType, bool isMultiLine);
        /// <summary>
        /// Width depends only on the data type, so columns of the same type line up.
        /// </summary>
        int GetDefaultColumnWidth(System.Type dataType);
        void SetColumnReadOnly(GridColumn gridColumn, bool value);
        /// <summary>
        /// Names of the columns shown as dates (without time of day).
        /// </summary>
        System.Collections.Generic.List<string> DateFields { get; }
    }
}
