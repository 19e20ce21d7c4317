/*
 * Turns two static DevExpress drag-drop reordering options on or off from plain booleans, mapping
 * true and false to DefaultBoolean.True and DefaultBoolean.False.
 */
using DevExpress.Utils;
using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Configure
{
    public class ConfigureGridControlDragDropReorderingOptions
    {
        public static void SetDenyReorderingForSortedOrFilteredDataView(bool deny)
        {
            // Being static, the setting is not tied to any single grid instance.
            DragDropReorderingOptions.DenyReorderingForSortedOrFilteredDataView = deny ? DefaultBoolean.True : DefaultBoolean.False;
        }

        public static void SetDenyReorderingForDataTableWithAutoIncrementColumns(bool deny)
        {
            DragDropReorderingOptions.DenyReorderingForDataTableWithAutoIncrementColumns = deny ? DefaultBoolean.True : DefaultBoolean.False;
        }
    }
}
