// Stand-in for DevExpress (DevExpress.XtraEditors.LookUpEditBase): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class LookUpEditBase : PopupBaseAutoSearchEdit {
    bool listing;
    protected ComboBox Combo => (ComboBox)Inner;
    protected override Control CreateInner() {
        var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        c.SelectedIndexChanged += (s, e) => { if (!listing && c.SelectedIndex >= 0) EditValue = Properties.GetKeyValue(c.SelectedItem); };
        c.DropDown += (s, e) => Properties.RaisePopup(this, e);
        c.DropDownClosed += (s, e) => RaiseClosed(PopupCloseMode.Normal);
        // Typed text that matches no row is offered to ProcessNewValue.
        c.Validating += (s, e) => { if (c.Text != "" && c.FindStringExact(c.Text) < 0) Properties.RaiseProcessNewValue(this, new ProcessNewValueEventArgs(c.Text)); };
        return c;
    }
    public new RepositoryItemLookUpEditBase Properties => (RepositoryItemLookUpEditBase)base.Properties;
    /// <summary>The data source row of the selected value, else null.</summary>
    public object GetSelectedDataRow() => Properties.GetRowByKeyValue(EditValue);
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEditBase();
    /// <summary>
    /// The inner ComboBox draws its own arrow, so Combo and DropDown editor buttons are left out;
    /// DevExpress shows them as editor buttons.
    /// </summary>
    protected override bool ShowsButton(EditorButton button) => base.ShowsButton(button) && button.Kind != ButtonPredefines.Combo && button.Kind != ButtonPredefines.DropDown;
    protected override void OnInnerTextChanged() { if (Combo.SelectedIndex < 0) IsModified = true; }
    protected override void OnPropertiesChanged() {
        listing = true;
        Combo.Items.Clear();
        if (Properties.DataSource != null) foreach (var row in Properties.Rows) Combo.Items.Add(row);
        Combo.DisplayMember = Properties.DisplayMember ?? "";
        Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        // ReadOnly disables the inner combo, which greys it out; a read-only DevExpress editor
        // stays enabled and only blocks edits.
        Combo.Enabled = !Properties.ReadOnly;
        listing = false;
        OnEditValueShown();
    }
    protected override void OnEditValueShown() { listing = true; var row = Properties.GetRowByKeyValue(EditValue); Combo.SelectedItem = row; if (row == null) Combo.Text = Properties.GetDisplayText(EditValue); listing = false; }
    public override bool IsPopupOpen => Combo.DroppedDown;
    public override void ShowPopup() { var args = new CancelEventArgs(); Properties.RaiseQueryPopUp(this, args); if (!args.Cancel) Combo.DroppedDown = true; }
    public override void ClosePopup() => Combo.DroppedDown = false;
    public event ProcessNewValueEventHandler ProcessNewValue { add => Properties.ProcessNewValue += value; remove => Properties.ProcessNewValue -= value; }
}
