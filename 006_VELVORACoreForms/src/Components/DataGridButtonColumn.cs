/*
 * Draws a push button in every cell with ButtonRenderer, using the caption and font of the hosted
 * Button. Before each cell is drawn it raises Painting with that row's list item. By default the
 * column carries no value: with noControlValue set, SetControlValue ignores its input and
 * GetControlValue returns null. Subclasses clear the flag to pass values through to the base.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridButtonColumn : CustomDataGridColumnStyle
    {
        /// <summary>
        /// Raised once for each painted cell. The arguments carry source.List[rowNum], so handlers
        /// can adjust the button per row before it is drawn.
        /// </summary>
        public event EventHandler<Core.EventArgs<object>> Painting;

        protected bool noControlValue = true;

        public DataGridButtonColumn(string buttonText) : base(new Button())
        {
            ((Button)edit).Text = buttonText;
        }

        public override Control Control
        {
            set
            {
                base.Control = value;
                // Changing the button caption must not reach edit_TextChanged, so that
                // subscription is removed.
                value.TextChanged -= new EventHandler(edit_TextChanged);
            }
        }

        public Button Button
        {
            get
            {
                return (Button)this.Control;
            }

        }

        /// <summary>
        /// Every row reports the button caption as its content, whatever the bound value is.
        /// </summary>
        protected override object getZellInhalt(CurrencyManager source, int rowNum)
        {
            return edit.Text;
        }

        protected override void SetControlValue(object o)
        {
            if (!noControlValue)
            {
                base.SetControlValue(o);
            }
        }

        protected override System.Object GetControlValue()
        {
            return noControlValue ? null : base.GetControlValue();
        }

        protected override void Paint(Graphics g, Rectangle bounds,
             CurrencyManager source,
             int rowNum,
             Brush backBrush,
             Brush foreBrush,
             bool alignToRight)
        {
            object o = source.List[rowNum];
            if (Painting is not null)
            {
                Painting(this, new Core.EventArgs<object>(o));
            }

            System.Windows.Forms.VisualStyles.PushButtonState state;

            // The button is drawn pressed only in the row being edited while the editor is
            // visible; every other cell is drawn normal.
            state = edit.Visible && rowNum == editRow ? System.Windows.Forms.VisualStyles.PushButtonState.Pressed : System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            ButtonRenderer.DrawButton(g, bounds, Button.Text, Button.Font, Button.Focused, state);
        }
    }
}
