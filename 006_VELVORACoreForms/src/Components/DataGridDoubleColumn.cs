/*
 * Defines a right-aligned column that is 80 wide, edits through a GBDoubleTextBox and shows two
 * fixed decimals ("f2"), so 3.14159 displays as 3.14.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridDoubleColumn: DataGridTextBoxColumn
    {
        public DataGridDoubleColumn() : this(new GBDoubleTextBox()) { }
        public DataGridDoubleColumn(GBDoubleTextBox textBox) : base(textBox)
        {
            Format = "f2";
            Width = 80;
            
            ((GBTextBox)this.edit).TextAlign = this.TextAlignment = HorizontalAlignment.Right;
        }
    }
}
