/*
 * Shows a footer and the group panel, expands all groups automatically, and always shows group
 * footers in the expense grid.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Auslagenliste.Initializers
{
    class AuslagenlisteGridViewInitializer
    {
        public AuslagenlisteGridViewInitializer(GridView gridView)
        {
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsView.ShowGroupPanel = true;
            gridView.OptionsBehavior.AutoExpandAllGroups = true;
            gridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
        }
    }
}
