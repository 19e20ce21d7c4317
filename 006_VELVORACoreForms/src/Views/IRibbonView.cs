/*
 * A view that owns a ribbon and can persist its ribbon settings.
 */
using DevExpress.XtraBars.Ribbon;

namespace VELVORA.Core.Forms.Views
{
    public interface IRibbonView
    {
        RibbonControl Ribbon { get; }

        void SaveRibbonSettings();
    }
}
