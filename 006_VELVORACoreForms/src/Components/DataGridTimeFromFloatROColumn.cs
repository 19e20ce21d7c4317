/*
 * Provides the float-as-time column in a form that is read-only from construction, so its cells
 * show time text but cannot be edited.
 */
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridTimeFromFloatROColumn : DataGridTimeFromFloatColumn
    {
        public DataGridTimeFromFloatROColumn()
        {
            // Set after the base constructor, so width and null text from the base are kept.
            ReadOnly = true;
        }
    }
}
