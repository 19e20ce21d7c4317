/*
 * Builds a combined find filter for an activity-type lookup from up to three optional parts: a
 * locked/order-related part tied to the focused grid cell, a protected-entry part and a crew part.
 * The lambda recomputes all three parts each time it runs, so it reflects the focused row, the
 * active editor and the callbacks' current results. The flag columns used in these conditions are
 * also registered as hidden fields of the configurator.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Tagebuch.Behaviors
{
    class FilterTätigkeitsartBehavior
    {
        public FilterTätigkeitsartBehavior(GridView gridView1, IRepositoryItemConfigurator conf, Func<List<int>> hiddenAuftragsarten, Func<bool> showGeschütztFunc, bool truppFilterAktiv = false)
        {
            Func<string> filterFunc = () =>
            {
                var view = gridView1;
                string gesperrt = GesperrtFilter(hiddenAuftragsarten, view);
                string geschützt = GeschütztFilter(showGeschütztFunc);
                string trupp = TruppFilter(truppFilterAktiv);
                // Null or empty parts are dropped before joining. For example, null, "geschützt=0"
                // and "trupp=1" give "geschützt=0 AND trupp=1". If all three are empty, the result
                // is an empty string.
                var filterCondition = new[] { gesperrt, geschützt, trupp }.Where(s => !string.IsNullOrEmpty(s));
                return string.Join(" AND ", filterCondition);
            };
            conf.FindFilter = new WhereFilter(filterFunc);
            // Field names are stored in upper case, for example "GESCHÜTZT".
            conf.HiddenFields.Add("Auftragsbezogen".ToUpper());
            conf.HiddenFields.Add("Gesperrt".ToUpper());
            conf.HiddenFields.Add("Geschützt".ToUpper());
            conf.HiddenFields.Add("Trupp".ToUpper());
        }

        private string GeschütztFilter(Func<bool> showGeschütztFunc)
        {
            var filter = (string)null;
            // The protected-entry condition is added only when the callback returns false;
            // otherwise this part is null.
            if (!showGeschütztFunc())
            {
                filter = "geschützt=0";
            }
            return filter;
        }

        private string GesperrtFilter(Func<List<int>> hiddenAuftragsarten, GridView view)
        {
            var filter = (string)null;
            // This part applies only while the focused column uses the "GBTätigkeitsart" editor
            // and that editor is an open grid lookup; in every other case it stays null.
            if (view.FocusedColumn.ColumnEditName == "GBTätigkeitsart" && view.ActiveEditor is GridLookUpEditBase)
            {
                filter = GetAuftragsBezogenAndUngesperrtFilter(view);
                List<int> FilterGroups = hiddenAuftragsarten();
                if (FilterGroups != null && FilterGroups.Count > 0)
                {
                    // The exclusion brings its own leading " AND ", giving for example
                    // "Auftragsbezogen=1 AND gesperrt=0 AND ID NOT IN(4,9)".
                    filter += GetTätigkeitsartenFilter(FilterGroups);
                }
            }
            return filter;
        }

        private string GetTätigkeitsartenFilter(List<int> list)
        {
            string groupIds = string.Join(",", list);
            string groupsBlocked = "ID NOT IN(" + groupIds + ")";
            return " AND " + groupsBlocked;
        }

        private string GetAuftragsBezogenAndUngesperrtFilter(GridView view)
        {
            int? auftragsId = GetAuftragsId(view);
            // The focused row's order ID only decides between order-related ("1") and
            // non-order-related ("0") activity types; the ID value itself is not used.
            string auftragsBezogen = auftragsId.HasValue ? "1" : "0";
            return "Auftragsbezogen=" + auftragsBezogen + " AND gesperrt=0";
        }

        private string TruppFilter(bool truppFilterAktiv)
        {
            if (!truppFilterAktiv)
            {
                return null;
            }
            return "trupp=1";
        }

        private int? GetAuftragsId(GridView view)
        {
            object value = view.GetFocusedRowCellValue("AuftragId");

            if (value == null)
            {
                // Falls back to the "#Auftrag" cell when "AuftragId" yields null.
                value = view.GetFocusedRowCellValue("#Auftrag");
            }
            // Any value that is not a boxed int, such as a long or DBNull, becomes null here,
            // which then selects "Auftragsbezogen=0".
            return value as int?;
        }
    }
}
