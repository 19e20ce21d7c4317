// Stand-in for DevExpress (DevExpress.XtraEditors.SpinEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class SpinEdit : TextEdit {
    /// <summary>A number box: the value is the decimal typed in.</summary>
    protected override Control CreateInner() { var n = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue }; n.ValueChanged += (s, e) => { if (!showing) EditValue = n.Value; }; return n; }
    bool showing;
    NumericUpDown Numeric => (NumericUpDown)Inner;
    protected override void OnInnerTextChanged() { }
    protected override void OnEditValueShown() { showing = true; Numeric.Value = EditValue == null || EditValue is DBNull ? 0 : Convert.ToDecimal(EditValue); showing = false; }
}
