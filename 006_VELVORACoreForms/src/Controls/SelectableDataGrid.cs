using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A data grid that tells which of its rows are selected.
    /// </summary>
    public class SelectableDataGrid : CustomDataGrid
    {
        /// <summary>
        /// The data rows of the selected grid rows, top down.
        /// </summary>
        public DataRow[] SelectedRows
        {
            get
            {
                List<DataRow> rows = new List<DataRow>();
                CurrencyManager manager = CurrencyManager;
                if (manager != null)
                {
                    for (int i = 0; i < manager.Count; i++)
                    {
                        if (IsSelected(i) && manager.List[i] is DataRowView view)
                            rows.Add(view.Row);
                    }
                }
                return rows.ToArray();
            }
        }

        public bool ExistSelectedRows()
        {
            CurrencyManager manager = CurrencyManager;
            if (manager == null)
                return false;
            for (int i = 0; i < manager.Count; i++)
            {
                if (IsSelected(i))
                    return true;
            }
            return false;
        }
    }
}
