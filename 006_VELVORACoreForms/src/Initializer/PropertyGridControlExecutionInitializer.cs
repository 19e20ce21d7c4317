/*
 * Passes the field name of a double-clicked property grid row to a supplied action. The hit test
 * uses the event's own location in control coordinates.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;

namespace VELVORA.Core.Forms.Initializer
{
    public class PropertyGridControlExecutionInitializer
    {
        private readonly Action<string> executeForPropertyName;
        private readonly PropertyGridControl control;

        public PropertyGridControlExecutionInitializer(PropertyGridControl control, Action<string> executeForPropertyName)
        {
            this.control = control;
            this.executeForPropertyName = executeForPropertyName;
            control.MouseDoubleClick += ControlOnMouseDoubleClick;
        }

        private void ControlOnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var hitInfo = control.CalcHitInfo(e.Location);
            // Double clicks outside any row, or on rows with a null or empty field name, call
            // nothing.
            if (hitInfo.Row != null && !string.IsNullOrEmpty(hitInfo.Row.Properties.FieldName))
            {
                executeForPropertyName.Invoke(hitInfo.Row.Properties.FieldName);
            }
        }
    }
}
