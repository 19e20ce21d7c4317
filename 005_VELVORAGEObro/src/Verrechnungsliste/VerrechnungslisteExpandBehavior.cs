/*
 * Keeps a grouped grid showing only its top level. After every data-source change or layout
 * upgrade it collapses all groups and then expands level 0, so deeper groups start out closed.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    public class VerrechnungslisteExpandBehavior
    {
        public VerrechnungslisteExpandBehavior(GridView gridView)
        {
            gridView.DataSourceChanged += GridView_DataSourceChanged;
            gridView.LayoutUpgrade += GridView_LayoutUpgrade;
        }

        private void GridView_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e)
        {
            var gridView = (GridView)sender;
            ExpandFirstLevelGroups(gridView);
        }

        private void GridView_DataSourceChanged(object sender, EventArgs e)
        {
            var gridView = (GridView)sender;
            ExpandFirstLevelGroups(gridView);
        }

        /// <summary>
        /// Collapsing first keeps groups that were expanded earlier from staying open.
        /// </summary>
        private void ExpandFirstLevelGroups(GridView gridView)
        {
            gridView.CollapseAllGroups();
            gridView.ExpandGroupLevel(0);
        }
    }
}
