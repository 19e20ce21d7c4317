/*
 * In its constructor, turns on the footer, the group panel, auto-expanding groups and
 * always-visible group footers for the given grid view.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    internal class VerrechnungslisteGridViewInitializer
    {
        public VerrechnungslisteGridViewInitializer(GridView gridView)
        {
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsView.ShowGroupPanel = true;
            gridView.OptionsBehavior.AutoExpandAllGroups = true;
            gridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
        }
    }
}
