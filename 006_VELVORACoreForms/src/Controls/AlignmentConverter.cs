/*
 * Maps each ContentAlignment to one axis of an appearance. Its column decides the horizontal part,
 * and its row decides the vertical part.
 */
using System.Drawing;
using DevExpress.Utils;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Splits a content alignment into the horizontal and the vertical alignment of an appearance.
    /// </summary>
    public static class AlignmentConverter
    {
        public static HorzAlignment GetHAlignment(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    // For example, MiddleLeft gives Near here and Center from GetVAlignment.
                    return HorzAlignment.Near;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    return HorzAlignment.Center;
                // Any value not listed above gives Far. This includes TopRight, MiddleRight and
                // BottomRight, so BottomRight gives Far here and Bottom from GetVAlignment.
                default:
                    return HorzAlignment.Far;
            }
        }

        public static VertAlignment GetVAlignment(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    return VertAlignment.Top;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    return VertAlignment.Center;
                // Any value not listed above gives Bottom. This includes the three bottom values,
                // so BottomCenter gives Center from GetHAlignment and Bottom here.
                default:
                    return VertAlignment.Bottom;
            }
        }
    }
}
