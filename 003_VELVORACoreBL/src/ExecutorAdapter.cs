/*
 * Wraps another IExecutor so that single field names can be blocked. CanExecute checks the
 * CanNotExecute list first and passes only unlisted names on to the wrapped executor, while
 * ExecuteOnDoubleClick and Execute just forward to it.
 */
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.BL
{
    /// <summary>
    /// Wrapper, der letztlich überprüft, ob das Feld ausgeführt werden kann (z.B. kein Osid).
    /// </summary>
    public class ExecutorAdapter : IExecutor
    {
        private readonly IExecutor executor;

        public ExecutorAdapter(IExecutor executor)
        {
            this.executor = executor;
        }

        public bool ExecuteOnDoubleClick
        {
            get => executor.ExecuteOnDoubleClick;
        }

        public List<string> CanNotExecute { get; } = new List<string>();

        public bool CanExecute(string fieldName)
        {
            // The match ignores case, so listing "Name" also blocks "name" and "NAME".
            if (CanNotExecute.Contains(fieldName, System.StringComparer.OrdinalIgnoreCase))
                return false;

            return executor.CanExecute(fieldName);
        }

        public void Execute(string tableName, object id)
        {
            executor.Execute(tableName, id);
        }
    }
}
