/*
 * Builds a text condition that leaves out every ID returned by the supplied callback and hands it
 * to the editor configurator as a find filter that re-evaluates the callback on each use.
 */
using VELVORA.Core.Forms.Editors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Tagebuch.Behaviors
{
    class FilterAbrechnenAlsBehavior
    {
        private readonly Func<List<int>> hiddenMitarbeitergruppen;

        public FilterAbrechnenAlsBehavior(GridView gridView1, IRepositoryItemConfigurator conf, Func<List<int>> hiddenMitarbeitergruppen)
        {
            this.hiddenMitarbeitergruppen = hiddenMitarbeitergruppen;
            // The callback is read inside the lambda, so each evaluation uses the current list;
            // for example, [3, 7] yields "ID NOT IN (3,7)".
            Func<string> filterFunc = () =>
            {
                List<int> BlockedGroups = this.hiddenMitarbeitergruppen();
                // A null list makes the null-conditional comparison false, so null and empty lists
                // both produce an empty condition.
                if (BlockedGroups?.Count > 0)
                {
                    var groupIds = string.Join(",", BlockedGroups);
                    return "ID NOT IN (" + groupIds + ")";
                }
                else
                {
                    return string.Empty;
                }
            };
            conf.FindFilter = new WhereFilter(filterFunc);
        }
    }
}
