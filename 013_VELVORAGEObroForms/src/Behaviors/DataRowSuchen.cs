/*
 * Search command that resolves the first selected row to a DataRow through RowSelection and hands
 * it to a caller-supplied search action. It is enabled whenever the selection has rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class DataRowSuchen
    {
        private readonly Action<DataRow> doSearch;

        public DataRowSuchen(Action<DataRow> doSearch)
        {
            this.doSearch = doSearch;
        }

        public static Bitmap Icon => Icons16.Search_16x16;

        public static string Text => "Suchen";

        public void Search(DataRow row)
        {
            doSearch(row);
        }

        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Action<DataRow> doSearch)
        {
            var command = new DataRowSuchen(doSearch);
            return new DefaultCommand(o =>
            {
                // Only the first selected row is searched, even when several are selected. The
                // can-execute check requires selected rows, so FirstOrDefault normally finds one.
                var firstRow = selection(o).GetSelectedRows().FirstOrDefault();
                var row = RowSelection.GetDataRow(firstRow);
                command.Search(row);
            }, o => selection(o).ExistSelectedRows());
        }
    }
}
