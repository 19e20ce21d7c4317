/*
 * Implements IExecutor without any effect: it never runs on double click, refuses every field and
 * does nothing on Execute.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Gemarkungen
{
    internal class GemarkungsExecutor : IExecutor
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
