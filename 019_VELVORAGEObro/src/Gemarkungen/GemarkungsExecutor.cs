/*
 * Implements the executor contract with no effect: it never runs on double-click, accepts no
 * field, and Execute is empty.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Gemarkungen
{
    class GemarkungsExecutor : IExecutor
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
