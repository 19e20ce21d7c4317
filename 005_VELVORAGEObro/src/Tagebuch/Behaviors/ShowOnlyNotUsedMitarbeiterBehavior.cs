/*
 * Restricts an employee lookup to non-archived entries whose IDs are not in a caller-supplied
 * list. The list is fetched again each time the filter lambda runs. The archive condition and the
 * optional exclusion are then combined through a ConditionBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Tagebuch.Behaviors
{
    public class ShowOnlyNotUsedMitarbeiterBehavior
    {
        public ShowOnlyNotUsedMitarbeiterBehavior(GridView gridView1, IRepositoryItemConfigurator conf, Func<List<int>> hiddenMitarbeiterIds)
        {

            Func<string> filterFunc = () =>
            {
                var ids = hiddenMitarbeiterIds();
                return CreateWhereForActiveWithoutHiddenIds(ids);
            };
            conf.FindFilter = new WhereFilter(filterFunc);
        }

        private string CreateWhereForActiveWithoutHiddenIds(List<int> hiddenMitarbeiterIds)
        {
            var excludeIdsCondition = CreateWherePartToExcludeIds(hiddenMitarbeiterIds);
            return CombineWithActiveCondition(excludeIdsCondition);
        }

        private string CombineWithActiveCondition(string excludeIdsCondition)
        {
            var cb = new ConditionBuilder();
            // The archive condition is always added, even when the exclusion part is an empty
            // string.
            cb.AddBedingung("[archiviert] = False");
            cb.AddBedingung(excludeIdsCondition);
            return cb.ToConditionWithAND();
        }

        private string CreateWherePartToExcludeIds(List<int> ids)
        {
            // Null and empty lists both yield an empty exclusion, so only the archive condition
            // constrains the result.
            if (ids == null)
                return string.Empty;
            if (ids.Count == 0)
                return string.Empty;
            var idExpression = string.Join(",", ids);
            // For example, [12, 15] becomes "ID NOT IN (12,15)".
            return $"ID NOT IN ({idExpression})";
        }
    }
}
