// Stand-in for DevExpress (DevExpress.UITemplates.Collection.Editors.RadioButtonGroup): plain Windows Forms, no look and feel of its own.
using DevExpress.UITemplates.Collection.Components;
using DevExpress.XtraEditors;

namespace DevExpress.UITemplates.Collection.Editors;

/// <summary>A row of toggle buttons, one for each item; SelectedValue is the value of the pressed one.</summary>
public class RadioButtonGroup : UserControl {
    readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
    object selectedValue;
    public RadioButtonGroup() { Controls.Add(panel); }
    public ButtonGroupItemCollection Items { get; } = new ButtonGroupItemCollection();
    /// <summary>
    /// This stub keeps HtmlTemplate, ItemSize and StyleController but never uses them, and shows
    /// plain Windows Forms toggle buttons; DevExpress draws the items from the HTML template.
    /// </summary>
    public HtmlTemplate HtmlTemplate { get; } = new HtmlTemplate();
    public ItemsSelector.Size ItemSize { get; set; }
    public IStyleController StyleController { get; set; }
    public object SelectedValue {
        get => selectedValue;
        set {
            if (Equals(selectedValue, value)) return;
            selectedValue = value;
            foreach (RadioButton button in panel.Controls) button.Checked = Equals(((ButtonGroupItem)button.Tag).Value, value);
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    protected override void OnLayout(LayoutEventArgs e) {
        if (panel.Controls.Count != Items.Count) {
            panel.Controls.Clear();
            foreach (var item in Items) {
                var button = new RadioButton { Appearance = Appearance.Button, AutoSize = true, Text = item.Caption, Tag = item, Checked = Equals(item.Value, selectedValue) };
                button.CheckedChanged += (s, a) => { if (button.Checked) SelectedValue = item.Value; };
                panel.Controls.Add(button);
            }
        }
        base.OnLayout(e);
    }
    public event EventHandler SelectedItemChanged;
}
