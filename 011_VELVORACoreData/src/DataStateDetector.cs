using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Tells the edit state of the record a control is bound to.
    /// </summary>
    public class DataStateDetector
    {
        public DataStates GetState(object dataSource)
        {
            switch (dataSource)
            {
                case IDataState dataState:
                    return dataState.DataState;
                case DataRowView rowView:
                    // A row view still being added counts as New, whatever its row state says.
                    return rowView.IsNew ? DataStates.New : GetState(rowView.Row);
                case DataRow row:
                    // Detached rows count as New. Deleted rows fall through to Unchanged.
                    return row.RowState == DataRowState.Added || row.RowState == DataRowState.Detached ? DataStates.New
                        : row.RowState == DataRowState.Modified ? DataStates.Modified
                        : DataStates.Unchanged;
                case BindingSource bindingSource:
                    return GetState(bindingSource.Current);
                // null, including a BindingSource without a current item, counts as Unchanged.
                default:
                    return DataStates.Unchanged;
            }
        }
    }
}
