/*
 * Defines a right-aligned column that is 80 wide, edits through a GBFloatTextBox and shows two
 * fixed decimals ("f2"), so 2.5 displays as 2.50.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridFloatColumn : DataGridTextBoxColumn
    {
        public DataGridFloatColumn() : this(new GBFloatTextBox()) { }
        public DataGridFloatColumn(GBFloatTextBox textBox) : base(textBox)
        {
            Format = "f2";
            Width = 80;
            
            ((GBTextBox)this.edit).TextAlign = this.TextAlignment = HorizontalAlignment.Right;
        }
    }
}
