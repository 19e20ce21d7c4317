// Stand-in for DevExpress (DevExpress.Data.Filtering.CriteriaOperator): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Filtering;

public class CriteriaOperator {
    static readonly Dictionary<string, ICustomFunctionOperator> customFunctions = new Dictionary<string, ICustomFunctionOperator>();
    /// <summary>Makes a function callable by its name in filter criteria.</summary>
    public static void RegisterCustomFunction(ICustomFunctionOperator function) { lock (customFunctions) customFunctions[function.Name] = function; }
    public static bool UnregisterCustomFunction(ICustomFunctionOperator function) { lock (customFunctions) return customFunctions.TryGetValue(function.Name, out var f) && f == function && customFunctions.Remove(function.Name); }
    public static ICustomFunctionOperator GetCustomFunction(string name) { lock (customFunctions) return customFunctions.TryGetValue(name, out var f) ? f : null; }
}
