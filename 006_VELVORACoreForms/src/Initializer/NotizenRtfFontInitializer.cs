/*
 * Applies a font parsed from a string to a rich text box. When StringExtensions.ConvertToFont
 * returns null, the box keeps its current font.
 */
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms.Initializer
{
    public class NotizenRtfFontInitializer
    {
        public NotizenRtfFontInitializer(RtfTextBox rtfTextBox, string fontString)
        {
            var font = StringExtensions.ConvertToFont(fontString);
            if (font != null)
            {
                rtfTextBox.Font = font;
            }
        }
    }
}
