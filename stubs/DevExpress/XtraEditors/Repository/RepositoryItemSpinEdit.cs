// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

/// <summary>The settings of a number box.</summary>
public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
    decimal minValue, maxValue;
    bool isFloatValue = true;
    /// <summary>Both 0 means no limits.</summary>
    public decimal MinValue { get => minValue; set => Set(ref minValue, value); }
    public decimal MaxValue { get => maxValue; set => Set(ref maxValue, value); }
    public bool IsFloatValue { get => isFloatValue; set => Set(ref isFloatValue, value); }
    public decimal Increment { get; set; } = 1;
    protected override BaseEdit CreateEditorCore() => new SpinEdit();
    /// <summary>Raised by the number box after its value changed.</summary>
    public event EventHandler ValueChanged;
    internal void RaiseValueChanged(object sender) => ValueChanged?.Invoke(sender, EventArgs.Empty);
}
