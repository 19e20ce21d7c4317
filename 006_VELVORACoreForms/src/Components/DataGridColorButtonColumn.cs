/*
 * Shows a colour stored as an ARGB integer by painting the cell background in that colour, and
 * edits it with a hosted ColorButton. Values move through the button's Argb property. Its
 * ArgbChanged event is hooked to the same handler the base uses for text changes. A cell whose
 * value is not an int is painted in the button's DefaultColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridColorButtonColumn : CustomDataGridColumnStyle
    {
        /// <summary>
        /// Set while base.Edit runs, so an Edit call that arrives during it is ignored.
        /// </summary>
        private bool editing;

        public DataGridColorButtonColumn()
            : base(new ColorButton())
        {
            this.edit.Height = 16;
        }

        public override Control Control
        {
            set
            {
                // The current button is unhooked first, so setting or re-setting the control
                // leaves only one ArgbChanged subscription.
                if (this.edit is not null)
                    ((ColorButton)edit).ArgbChanged -= edit_TextChanged;

                base.Control = value;
                value.TextChanged -= new EventHandler(edit_TextChanged);
                ((ColorButton)edit).ArgbChanged += edit_TextChanged;
            }
        }

        #region GridColumnStyle overrides

        protected override object getZellInhalt(CurrencyManager source, int rowNum)
        {
            // Empty text keeps the cell free of a caption, so only the colour shows.
            return "";
        }

        protected override void SetControlValue(object o)
        {
            ((ColorButton)Control).Argb = o;
        }

        protected override object GetControlValue()
        {
            return ((ColorButton)Control).Argb;
        }

        protected override void Edit(CurrencyManager source,
            int rowNum,
            Rectangle bounds,
            bool RO,
            string instantText,
            bool cellIsVisible)
        {
            if (!editing)
            {
                editing = true;
                base.Edit(source, rowNum, bounds, RO, instantText, cellIsVisible);
                editing = false;
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds,
             CurrencyManager source,
             int rowNum,
             Brush backBrush,
             Brush foreBrush,
             bool alignToRight)
        {
            object value = GetColumnValueAtRow(source, rowNum);
            // DefaultColor is the fallback for DBNull and for any value that is not an int.
            Color color = ((ColorButton)Control).DefaultColor;
            if (value is int)
            {
                color = Color.FromArgb((int)value);
            }
            // The brush is built for each paint and handed to the base as the background, then
            // disposed once the base has finished with it.
            Brush brush = new SolidBrush(color);
            base.Paint(g, bounds, source, rowNum, brush, foreBrush, alignToRight);
            brush.Dispose();
        }

        #endregion GridColumnStyle overrides
    }
}
