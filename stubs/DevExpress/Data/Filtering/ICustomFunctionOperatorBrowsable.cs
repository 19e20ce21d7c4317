// Stand-in for DevExpress (DevExpress.Data.Filtering.ICustomFunctionOperatorBrowsable): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data.Filtering;

/// <summary>A custom function that the filter editor lists.</summary>
public interface ICustomFunctionOperatorBrowsable : ICustomFunctionOperator {
    FunctionCategory Category { get; }
    string Description { get; }
    bool IsValidOperandType(int operandIndex, int operandCount, Type type);
    bool IsValidOperandCount(int count);
    int MinOperandCount { get; }
    int MaxOperandCount { get; }
}
