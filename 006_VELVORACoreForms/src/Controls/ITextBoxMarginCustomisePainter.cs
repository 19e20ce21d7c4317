/*
 * Reports a margin width and paints that margin, honoring right-to-left.
 */
using System.Drawing;

namespace VELVORA.Core.Forms.Controls
{
    public interface ITextBoxMarginCustomisePainter
    {
        int GetMarginWidth();

        void Draw(Graphics gfx, Rectangle rcDraw, bool rightToLeft);
    }
}
