using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Gemarkungs
{
    /// <summary>
    /// Opens the records behind the lookup fields of an order's parcel list through the executor
    /// of the view.
    /// </summary>
    public class GemarkungsExecutor : IExecutor
    {
        private readonly IExecutor defaultExecutor;

        public GemarkungsExecutor(IExecutor defaultExecutor)
        {
            this.defaultExecutor = defaultExecutor;
        }

        public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;

        public bool CanExecute(string fieldName) => defaultExecutor.CanExecute(fieldName);

        public void Execute(string tableName, object id) => defaultExecutor.Execute(tableName, id);
    }
}
