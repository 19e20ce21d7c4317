/*
 * Declares a check by field name, execution by table and id, and a double-click flag.
 */
namespace VELVORA.Core.Contracts
{
    public interface IExecutor
    {
        bool ExecuteOnDoubleClick { get; }
        bool CanExecute(string fieldName);
        void Execute(string tableName, object id);
    }
}
