// Stand-in for DevExpress (DevExpress.XtraEditors.SpinEdit): plain Windows Forms, no look and feel of its own.

using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class SpinEdit : TextEdit {
    public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();
    /// <summary>The limits apply when they are not both 0; without IsFloatValue only whole numbers are taken.</summary>
    protected override void OnPropertiesChanged() {
        base.OnPropertiesChanged();
        var limited = Properties.MinValue != 0 || Properties.MaxValue != 0;
        Numeric.Minimum = limited ? Properties.MinValue : decimal.MinValue;
        Numeric.Maximum = limited ? Properties.MaxValue : decimal.MaxValue;
        Numeric.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
        Numeric.Increment = Properties.Increment;
    }
    public decimal Value { get => EditValue == null || EditValue is DBNull ? 0 : Convert.ToDecimal(EditValue); set => EditValue = value; }
    /// <summary>A number box: the value is the decimal typed in.</summary>
    protected override Control CreateInner() { var n = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue }; n.ValueChanged += (s, e) => { if (!showing) EditValue = n.Value; }; return n; }
    bool showing;
    NumericUpDown Numeric => (NumericUpDown)Inner;
    protected override void OnInnerTextChanged() { }
    protected override void OnEditValueChanged() { base.OnEditValueChanged(); Properties.RaiseValueChanged(this); }
    protected override void OnEditValueShown() { showing = true; Numeric.Value = EditValue == null || EditValue is DBNull ? 0 : Convert.ToDecimal(EditValue); showing = false; }
}
