using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A radio button that reserves enough vertical space to display its
    /// label wrapped across multiple lines instead of clipping it.
    /// </summary>
    public class WrappingRadioButton : GBRadioButton
    {
        private WrapHelper wrap;

        public WrappingRadioButton()
        {
            this.wrap = new WrapHelper(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text and font both change the rendered text size, so the cached size is refreshed
            // after the base handler runs, keeping later preferred-size queries current.
            this.wrap.CacheTextSize();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.wrap.CacheTextSize();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The base size is adjusted by the helper against the proposed width, so the height
            // can grow to fit wrapped lines.
            Size preferredSize = base.GetPreferredSize(proposedSize);
            return this.wrap.GetPreferredSize(preferredSize, proposedSize);
        }
    }
}
