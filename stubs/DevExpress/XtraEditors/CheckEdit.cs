// Stand-in for DevExpress (DevExpress.XtraEditors.CheckEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class CheckEdit : BaseEdit {
    /// <summary>
    /// Setting this ToolTip shows nothing, because it hides BaseEdit.ToolTip, which does set a
    /// Windows Forms tool tip. In DevExpress, a check edit's tool tip appears on hover.
    /// </summary>
    public string ToolTip { get; set; }
    readonly CheckBox checkBox = new CheckBox { Dock = DockStyle.Fill, AutoCheck = true };
    public CheckEdit() { Controls.Add(checkBox); HookInner(checkBox); checkBox.CheckStateChanged += (s, e) => { EditValue = checkBox.CheckState == CheckState.Indeterminate ? Properties.ValueGrayed : checkBox.Checked ? Properties.ValueChecked : Properties.ValueUnchecked; UncheckRadioGroup(); CheckedChanged?.Invoke(this, e); CheckStateChanged?.Invoke(this, e); }; }
    /// <summary>A checked edit of a radio group unchecks the other edits of its group beside it.</summary>
    void UncheckRadioGroup() { if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null) foreach (var other in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex)) other.Checked = false; }
    public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
    protected override void OnEditValueShown() => checkBox.CheckState = Equals(EditValue, Properties.ValueChecked) ? CheckState.Checked : Equals(EditValue, Properties.ValueUnchecked) ? CheckState.Unchecked : (Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked);
    protected override void OnPropertiesChanged() { checkBox.ThreeState = Properties.AllowGrayed; checkBox.AutoCheck = !Properties.ReadOnly; if (Properties.Caption != null) checkBox.Text = Properties.Caption; }
    public bool Checked { get => checkBox.Checked; set => checkBox.Checked = value; }
    public CheckState CheckState { get => checkBox.CheckState; set => checkBox.CheckState = value; }
    public override string Text { get => checkBox.Text; set => checkBox.Text = value; }
    public event EventHandler CheckedChanged;
    public event EventHandler CheckStateChanged;
}
