/*
 * Left-aligned glyph editor button, 20 pixels wide, whose empty OnChanged override skips the base
 * change handling.
 */
using DevExpress.XtraEditors.Controls;

namespace VELVORA.Core.Forms.Editors {
    public class GlyphButton : EditorButton {
        public GlyphButton() :
            base(ButtonPredefines.Glyph) {
            IsLeft = true;
            Width = 20;
        }

        protected override void OnChanged() {
        }
    }
}
