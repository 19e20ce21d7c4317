// Stand-in for DevExpress (DevExpress.Data.Filtering.ICustomFunctionOperator): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Filtering;

/// <summary>A function that filter criteria can call by name.</summary>
public interface ICustomFunctionOperator {
    string Name { get; }
    object Evaluate(params object[] operands);
    Type ResultType(params Type[] operands);
}
