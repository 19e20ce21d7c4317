/*
 * Wraps another executor, blocks execution for the "#Lagerort" field and passes every other call
 * through unchanged.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Aktenfinder
{
  class AktenfinderExecutor : IExecutor
  {
    private readonly IExecutor defaultExecutor;

    public AktenfinderExecutor(IExecutor defaultExecutor)
    {
      this.defaultExecutor = defaultExecutor;
    }

    public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;

    public bool CanExecute(string fieldName)
    {
      // This is an exact, case-sensitive comparison with the same column name that Akte.LagerortId
      // uses.
      if (fieldName == "#Lagerort")
        return false;
      return defaultExecutor.CanExecute(fieldName);
    }

    public void Execute(string tableName, object id)
    {
      defaultExecutor.Execute(tableName, id);
    }
  }
}
