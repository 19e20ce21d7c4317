/*
 * Keeps two layout spacer items the same width so the content between them stays centred. Their
 * combined width is split again on each resize, on handle creation and once at construction.
 */
using DevExpress.XtraLayout;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class CenterLayoutItemInitializer
    {
        public CenterLayoutItemInitializer(Control control, BaseLayoutItem leftEmptySpace, BaseLayoutItem rightEmptySpace)
        {
            control.Resize += (_, _) => Extracted(leftEmptySpace, rightEmptySpace);
            control.HandleCreated += (_, _) => Extracted(leftEmptySpace, rightEmptySpace);

            Extracted(leftEmptySpace, rightEmptySpace);
        }

        private void Extracted(BaseLayoutItem leftEmptySpace, BaseLayoutItem rightEmptySpace)
        {
            // Widths 30 and 50 sum to 80 and become 40 each. Integer division drops an odd pixel,
            // so 31 and 50 also give 40 each.
            var middle = leftEmptySpace.Size.Width + rightEmptySpace.Size.Width;
            middle /= 2;

            leftEmptySpace.Size = rightEmptySpace.Size = new System.Drawing.Size(middle, leftEmptySpace.Size.Height);
        }
    }
}
