/*
 * Defines a right-aligned column that is 80 wide, edits through a GBIntegerTextBox and formats
 * with "d", so 1234 displays as 1234 with no group separators.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridIntegerColumn : DataGridTextBoxColumn
    {
        public DataGridIntegerColumn() : this(new GBIntegerTextBox()) { }
        public DataGridIntegerColumn(GBIntegerTextBox textBox) : base(textBox)
        {
            Format = "d";
            Width = 80;
            
            ((GBTextBox)this.edit).TextAlign = this.TextAlignment = HorizontalAlignment.Right;
        }
    }
}
