// Stand-in for DevExpress (DevExpress.XtraEditors.DateEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class DateEdit : PopupBaseEdit {
    bool showing;
    DateTimePicker Picker => (DateTimePicker)Inner;
    protected override Control CreateInner() { var p = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true }; p.ValueChanged += (s, e) => { if (!showing) EditValue = p.Checked ? (object)p.Value.Date : null; }; return p; }
    public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
    /// <summary>
    /// Combo and DropDown buttons are not shown in this stub, because the picker draws its own
    /// drop-down arrow; DevExpress shows such a button on its date editor.
    /// </summary>
    protected override bool ShowsButton(EditorButton button) => base.ShowsButton(button) && button.Kind != ButtonPredefines.Combo && button.Kind != ButtonPredefines.DropDown;
    protected override void OnInnerTextChanged() { }
    protected override void OnEditValueShown() { showing = true; Picker.Checked = EditValue is DateTime; if (EditValue is DateTime d) Picker.Value = d; showing = false; }
    public DateTime DateTime { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
    protected override void OnEditValueChanged() { base.OnEditValueChanged(); DateTimeChanged?.Invoke(this, EventArgs.Empty); }
    public event EventHandler DateTimeChanged;
    protected virtual bool OnMaskBoxPreWndProc(ref Message msg) => false;
    protected virtual void OnMaskBoxWndProc(ref Message msg) { }
}
