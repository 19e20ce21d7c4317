/*
 * A toolbar button on the main form's bar manager that is enabled only if the base module is
 * licensed, checked once at construction.
 */
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class MdiControlMenuItem : BarButtonItem
    {
        public MdiControlMenuItem(string text)
            : base(GEObüroMain.gbform.barManager1, text)
        {
            Enabled = GEObüroMain.LizenzManager.Module.BSGRUND;
        }
    }
}
