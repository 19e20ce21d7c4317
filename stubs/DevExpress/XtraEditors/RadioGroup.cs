// Stand-in for DevExpress (DevExpress.XtraEditors.RadioGroup): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

/// <summary>One radio button for each item; the edit value is the value of the checked item.</summary>
public class RadioGroup : BaseEdit {
    readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = true };
    int selectedIndex = -1;
    bool showing;
    public RadioGroup() { Controls.Add(panel); }
    public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();
    public int SelectedIndex {
        get => selectedIndex;
        set {
            if (value < -1 || value >= Properties.Items.Count) value = -1;
            if (selectedIndex == value) return;
            selectedIndex = value;
            EditValue = value < 0 ? null : Properties.Items[value].Value;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    protected override void OnEditValueShown() {
        var index = Properties.Items.IndexOf(Properties.Items.GetItemByValue(EditValue));
        showing = true;
        for (var i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == index;
        showing = false;
        if (index != selectedIndex) { selectedIndex = index; SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
    }
    protected override void OnPropertiesChanged() {
        panel.Controls.Clear();
        for (var i = 0; i < Properties.Items.Count; i++) {
            var index = i;
            // ReadOnly disables each button, which greys it out; DevExpress keeps read-only items
            // looking enabled.
            var button = new RadioButton { Text = Properties.Items[i].ToString(), AutoSize = true, Enabled = Properties.Items[i].Enabled && !Properties.ReadOnly, Checked = i == selectedIndex };
            button.CheckedChanged += (s, e) => { if (!showing && button.Checked) SelectedIndex = index; };
            panel.Controls.Add(button);
        }
    }
    public event EventHandler SelectedIndexChanged;
}
