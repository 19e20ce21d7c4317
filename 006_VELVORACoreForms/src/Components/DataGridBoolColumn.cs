/*
 * Presents a boolean column as a check box: a cell that is not being edited is drawn with
 * ControlPaint, and a hosted CheckBox is placed over the cell while it is edited. Values move
 * between the row and the CheckBox through SetControlValue and GetControlValue, and DBNull maps to
 * the indeterminate state. Paint and Edit both place the box with GetCheckBoxBounds. That method
 * keeps the box a 14 pixel square, centred in the cell, or near the top when AlignToTop is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridBoolColumn : CustomDataGridColumnStyle
    {
        /// <summary>
        /// Side of the check square in pixels. It is also the height given to the hosted CheckBox
        /// and the size that Edit shrinks by one.
        /// </summary>
        private static int idealCheckSize = 14;

        /// <summary>
        /// default constructor
        /// </summary>
        public DataGridBoolColumn() : base(new CheckBox())
        {
            edit.Height = idealCheckSize;
            TextAlignment = HorizontalAlignment.Center;
        }

        public override Control Control
        {
            set
            {
                base.Control = value;
                // The shared handler is removed from TextChanged and hooked to the
                // CheckStateChanged event of edit instead. Ticking the box then reports a change
                // even though its text never changes.
                value.TextChanged -= new EventHandler(edit_TextChanged);
                ((CheckBox)edit).CheckStateChanged += new EventHandler(edit_TextChanged);
            }
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            // Worked example: for a cell at X 100 with width 60, the box starts at 123. It is then
            // set to 13 by 13, and Inflate(-1, -1) moves it to 124 with size 11 by 11.
            bounds = GetCheckBoxBounds(bounds, false, AlignToTop);

            // Damit fokussiertes CheckBox im DataGrid schön aussieht muss es 1 Pixel kleiner sein, als es sein sollte
            bounds.Height = bounds.Width = idealCheckSize - 1;
            // aber muss immer noch an der gleichen Position anfangen ...
            bounds.Inflate(-1, -1);

            // The base receives only the small box rectangle, so the editor covers the square and
            // not the whole cell.
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
        }

        protected override void SetControlValue(object o)
        {
            SetChecked((CheckBox)Control, o);
        }

        protected override System.Object GetControlValue()
        {
            return GetChecked((CheckBox)Control);
        }

        /// <summary>
        /// An indeterminate state can only come from a ThreeState box, because SetChecked falls
        /// back to Unchecked otherwise. A null cell on a box that is not ThreeState therefore comes
        /// back as false.
        /// </summary>
        private object GetChecked(CheckBox checkBox)
        {
            if (checkBox.CheckState == CheckState.Indeterminate)
            {
                return Convert.DBNull;
            }
            return (checkBox.CheckState == CheckState.Checked);
        }

        /// <summary>
        /// Any value that is not a bool, including null and DBNull, becomes Indeterminate on a
        /// ThreeState box and Unchecked on any other box.
        /// </summary>
        private void SetChecked(CheckBox checkBox, object value)
        {
            // Set the value of the checkbox
            if (value is bool)
            {
                checkBox.CheckState = (bool)value == true ? CheckState.Checked : CheckState.Unchecked;
            }
            else // Set to indeterminate or unchecked, depending on threestate
            {
                checkBox.CheckState = checkBox.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// When true, the box sits 3 pixels below the top edge of the cell instead of being centred
        /// vertically, in both painting and editing.
        /// </summary>
        [DefaultValue(false)]
        public bool AlignToTop
        {
            get; set; 
        }

        protected override void Paint(Graphics g, Rectangle bounds,
             CurrencyManager source,
             int rowNum,
             Brush backBrush,
             Brush foreBrush,
             bool alignToRight)
        {
            object value = GetColumnValueAtRow(source, rowNum);
            backBrush = BackBrush(backBrush, source, rowNum);
            // OnBeforePaint can replace the brushes and the value by reference, so the state below
            // is derived from the possibly changed value.
            OnBeforePaint(source.List[rowNum], ref backBrush, ref foreBrush, ref value);

            // Inactive marks DBNull here. Any other value must be a bool for the cast below.
            ButtonState state = ButtonState.Inactive;
            if (!Convert.IsDBNull(value))
            {
                state = (bool)value ? ButtonState.Checked : ButtonState.Normal;
            }
            Rectangle checkBounds = GetCheckBoxBounds(bounds, alignToRight, AlignToTop);
            // With the sum-row brush only the background is filled; no box and no highlight are
            // drawn for that row.
            if (backBrush.Equals(SumBrush))
            {
                g.FillRectangle(backBrush, bounds);
                return;
            }
            // Paint the Background by hand
            Region saveClip = g.Clip;
            // The box rectangle is cut out of the clip before the fill, so the background does not
            // paint over the box. The old clip is put back straight after.
            g.ExcludeClip(checkBounds);
            g.FillRectangle(backBrush, bounds);
            g.Clip = saveClip;

            // Paint the CheckBox itself
            if (state == ButtonState.Inactive)
            {
                // A null value is shown as a mixed (greyed) check box drawn in its checked state.
                ControlPaint.DrawMixedCheckBox(g, checkBounds, ButtonState.Checked);
            }
            else
            {
                ControlPaint.DrawCheckBox(g, checkBounds, state);
            }

            if (showRect || edit.Visible)
            {
                // highlight the currently selected cell
                if (source.Position == rowNum)
                {
                    // Shrinking by one pixel keeps the border inside the cell, because
                    // DrawRectangle covers width + 1 by height + 1 pixels.
                    bounds.Width--;
                    bounds.Height--;
                    g.DrawRectangle(SystemPens.ControlDark, bounds);
                }
            }
        }

        /// <summary>
        /// The height is always 14, and the width is the smaller of 14 and the cell width. For a
        /// cell 10 wide, (10 - 14) / 2 gives -2, so the box starts 2 pixels left of the cell and is
        /// 10 wide.
        /// </summary>
        protected Rectangle GetCheckBoxBounds(Rectangle bounds, bool alignToRight, bool alignToTop)
        {
            if (alignToTop)
            {
                // Upper Middle
                return new Rectangle(
                    bounds.X + (bounds.Width - idealCheckSize) / 2,
                    bounds.Y + 3,
                    bounds.Width < idealCheckSize ? bounds.Width : idealCheckSize,
                    idealCheckSize);
            }


            // This branch gives the same centred box as the default, except that the coordinates
            // are not clamped.
            if (alignToRight)
            {
                return new Rectangle(
                    bounds.X + (bounds.Width - idealCheckSize) / 2,
                    bounds.Y + (bounds.Height - idealCheckSize) / 2,
                    bounds.Width < idealCheckSize ? bounds.Width : idealCheckSize,
                    idealCheckSize);
            }

            // Math.Max clamps the absolute X and Y at 0, not at the cell origin.
            return new Rectangle(
                Math.Max(0, bounds.X + (bounds.Width - idealCheckSize) / 2),
                Math.Max(0, bounds.Y + (bounds.Height - idealCheckSize) / 2),
                bounds.Width < idealCheckSize ? bounds.Width : idealCheckSize,
                idealCheckSize);
        }
    }

}
