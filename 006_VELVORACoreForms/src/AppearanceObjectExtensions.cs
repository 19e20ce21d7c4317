using DevExpress.Utils;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Colours of appearances, as AppearanceHelper sets them.
    /// </summary>
    public static class AppearanceObjectExtensions
    {
        public static void SetReadOnlyColor(this AppearanceObject appearance)
        {
            AppearanceHelper.SetReadOnlyColor(appearance);
        }
    }
}
