using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A combo box whose entries carry a colour, shown as a swatch before the text.
    /// </summary>
    public class ColorComboBox : PainterComboBox
    {
        /// <summary>
        /// An entry with a colour as ARGB; an entry without one has no colour defined.
        /// </summary>
        [Serializable]
        public class ColorComboItem : SQLComboItem
        {
            private readonly int? argbFarbe;

            public ColorComboItem(OleDbDataReader dr)
                : base(dr)
            {
                if (dr.FieldCount > 2 && !dr.IsDBNull(2))
                {
                    argbFarbe = Convert.ToInt32(dr.GetValue(2));
                }
            }

            public ColorComboItem(string name, object wert)
                : base(name, wert)
            {
            }

            public ColorComboItem(string name, object wert, int argbFarbe)
                : base(name, wert)
            {
                this.argbFarbe = argbFarbe;
            }

            public virtual bool IsDefined => argbFarbe.HasValue;

            public virtual int ArgbFarbe => argbFarbe ?? 0;
        }

        /// <summary>
        /// Paints a swatch of Color into the margin.
        /// </summary>
        public class ColorPainter : ITextBoxMarginCustomisePainter
        {
            public Color Color { get; set; } = Color.Empty;

            /// <summary>
            /// Back to the colour of an entry without a colour of its own.
            /// </summary>
            public void SetStandardColor()
            {
                Color = Color.Empty;
            }

            public virtual int GetMarginWidth() => 20;

            public virtual void Draw(Graphics gfx, Rectangle rcDraw, bool rightToLeft)
            {
                var swatch = new Rectangle(rightToLeft ? rcDraw.Right - 18 : rcDraw.X + 2, rcDraw.Y + 2, 14, Math.Max(rcDraw.Height - 4, 4));
                using (var brush = new SolidBrush(Color))
                {
                    gfx.FillRectangle(brush, swatch);
                }
                gfx.DrawRectangle(SystemPens.ControlDark, swatch);
            }
        }

        private bool showColor = true;

        public ColorComboBox()
            : this(new ColorPainter(), typeof(ColorComboItem))
        {
        }

        protected ColorComboBox(ColorPainter painter, Type itemType)
        {
            colorPainter = painter;
            initPainterCombobox(showColor, painter, itemType);
        }

        private readonly ColorPainter colorPainter;

        [DefaultValue(true)]
        public virtual bool ShowColor
        {
            get => showColor;
            set
            {
                showColor = value;
                initPainterCombobox(value, colorPainter, comboItemClass);
            }
        }

        public override void initItem(ComboItem item)
        {
            base.initItem(item);
            if (item is ColorComboItem colorItem && painter is ColorPainter colorPainter)
            {
                colorPainter.Color = colorItem.IsDefined ? Color.FromArgb(colorItem.ArgbFarbe) : Color.Empty;
            }
        }
    }
}
