/*
 * Acts as the INameValue that other menu behaviors query for values of the selected grid rows; it
 * adds no menu entries itself. Whenever BeforeInitItems fires, it re-reads the selected rows from
 * the data source and empties its result cache. GetValue then resolves each name once per refresh.
 * It first tries a resolver registered with Add, then the "DisplayName_" prefix for grid display
 * text, and finally collects the named column from every selected row.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using System.Windows.Input;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddSelectedRowsParameter : BaseAddMenuItems, INameValue
    {
        private const string displayNameColumnPrefix = "DisplayName_";
        private readonly Func<object, ISelectableRows> getSelection;
        private readonly Func<object> getDataSource;
        private readonly GridView gridView;
        private Dictionary<string, Func<object[], object>> parameter = new Dictionary<string, Func<object[], object>>();
        /// <summary>
        /// Per-name cache that is valid only for the current SelectedRows; null results are cached
        /// as well.
        /// </summary>
        private Dictionary<string, object> results = new Dictionary<string, object>();

        public AddSelectedRowsParameter(Func<object, ISelectableRows> getSelection, Func<object> getDataSource, GridView gridView)
        {
            this.gridView = gridView;
            this.getDataSource = getDataSource;
            this.getSelection = getSelection;

            BeforeInitItems += () => SetVariablenWennContextMenuErscheint();
        }

        /// <summary>
        /// Stays null until the first refresh, so a row-scan lookup made before that has no rows to
        /// iterate.
        /// </summary>
        public object[] SelectedRows { get; private set; }

        private void SetVariablenWennContextMenuErscheint()
        {
            var dataSource = getDataSource.Invoke();
            var selection = getSelection.Invoke(dataSource);
            SelectedRows = selection.GetSelectedRows();
            results.Clear();
        }

        private object GetValues(string name)
        {
            var arrayList = new ArrayList();
            // Null and DBNull values are skipped and duplicates are kept. Rows holding 5, DBNull
            // and 7 give object[]{5, 7}, a single 5 gives the boxed 5 itself, and no values at all
            // give an empty array.
            foreach (var row in SelectedRows)
            {
                var result = DataSourceManager.GetValue<object>(row, name);
                if (result != null && !(result is DBNull))
                    arrayList.Add(result);
            }

            if (arrayList.Count == 1)
                return arrayList[0];

            return arrayList.ToArray();
        }

        public void Add(string name, Func<object[], object> getResult)
        {
            // Dictionary.Add throws if the name is already registered.
            parameter.Add(name, getResult);
        }

        public object GetValue(string name)
        {
            object result;
            if (!results.TryGetValue(name, out result))
            {
                result = GetResultBy(name);
                results.Add(name, result);
            }

            return result;
        }

        private object GetResultBy(string name)
        {
            object result;
            // A registered resolver takes precedence, even over a name with the display prefix.
            if (parameter.ContainsKey(name))
                result = parameter[name].Invoke(SelectedRows);
            else if (name.StartsWith(displayNameColumnPrefix, StringComparison.OrdinalIgnoreCase))
            {                
                // Example: "DisplayName_Vorgangsart" looks up the column "#Vorgangsart".
                var columnName = "#" + name.Substring(displayNameColumnPrefix.Length);
                result = GetDisplayName(columnName);
            }
            else
                result = GetValues(name);

            return result;
        }

        private string GetDisplayName(string columnName)
        {
            // Going through GetValue caches the raw id too. Several values or none give an array,
            // which is not an int, so the result is empty text.
            int? value = (GetValue(columnName) as int?);
            if (!value.HasValue)
                return string.Empty;

            var column = gridView.Columns[columnName];
            if (null == column)
                return string.Empty;

            // The grid column turns the raw id into the text it shows for that id.
            return gridView.GetDisplayTextByColumnValue(column, value.Value);
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            // Returns no commands; the class contributes only the refresh hook and the value
            // lookup.
            return new ICommand[] { };
        }
    }
}
