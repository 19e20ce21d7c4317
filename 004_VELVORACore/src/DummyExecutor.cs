/*
 * An IExecutor that does nothing: it reports no executable fields, ignores double clicks, and
 * Execute has no effect.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.Core
{
    public class DummyExecutor : IExecutor
    {
        public bool ExecuteOnDoubleClick => false;

        public bool CanExecute(string fieldName)
        {
            return false;
        }

        public void Execute(string tableName, object id)
        {
        }
    }
}
