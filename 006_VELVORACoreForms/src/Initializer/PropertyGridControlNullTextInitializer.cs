/*
 * Shows per-property placeholder text in empty property grid cells and draws cells with null
 * values in gray. The placeholder text comes from the supplied function, which is called with the
 * row's field name.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;

namespace VELVORA.Core.Forms.Initializer
{
    public class PropertyGridControlNullTextInitializer
    {
        private readonly PropertyGridControl control;
        private readonly Func<string, string> getNullTextForPropertyName;

        public PropertyGridControlNullTextInitializer(PropertyGridControl control, Func<string, string> getNullTextForPropertyName)
        {
            this.control = control;
            this.getNullTextForPropertyName = getNullTextForPropertyName;
            control.CustomRecordCellEdit += ControlOnCustomRecordCellEdit;
            control.RecordCellStyle += ControlOnRecordCellStyle;
        }

        private void ControlOnRecordCellStyle(object sender, GetCustomRowCellStyleEventArgs e)
        {
            // Only null counts as empty here; DBNull values and empty strings keep the default
            // color.
            if (control.GetCellValue(e.Row, e.RecordIndex) == null)
            {
                e.Appearance.ForeColor = Color.Gray;
            }
        }

        private void ControlOnCustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            var item = e.RepositoryItem;
            if (item != null)
            {
                // The item may be shared by several rows, so its NullText is overwritten on each
                // request with the text for the requesting row.
                item.NullText = getNullTextForPropertyName(e.Row.Properties.FieldName);
            }
        }
    }
}
