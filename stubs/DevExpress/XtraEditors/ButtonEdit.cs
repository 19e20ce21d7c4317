// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class ButtonEdit : TextEdit {
    readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = System.Windows.Forms.Padding.Empty };
    public ButtonEdit() { Controls.Add(buttonPanel); Properties.Buttons.Changed += (s, e) => ShowButtons(); ShowButtons(); }
    public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
    /// <summary>Whether a button gets its own Windows Forms button; drop-down arrows of the inner control stand for the combo button.</summary>
    protected virtual bool ShowsButton(EditorButton button) => button.Visible;
    void ShowButtons() {
        buttonPanel.Controls.Clear();
        foreach (var b in Properties.Buttons.Where(ShowsButton)) {
            // Each button is a plain Windows Forms button, 22 pixels wide, showing its caption or
            // a text glyph from ButtonText. DevExpress instead paints skinned buttons inside the
            // edit box.
            var button = new Button { Text = b.Caption ?? ButtonText(b.Kind), Image = b.ImageOptions.Image ?? b.Image, Enabled = b.Enabled, Width = 22, Height = Inner.PreferredSize.Height, Margin = System.Windows.Forms.Padding.Empty, Tag = b };
            button.Click += (s, e) => PerformClick(b);
            buttonPanel.Controls.Add(button);
        }
    }
    static string ButtonText(ButtonPredefines kind) => kind switch { ButtonPredefines.Ellipsis => "…", ButtonPredefines.Delete => "×", ButtonPredefines.Plus => "+", ButtonPredefines.Minus => "-", ButtonPredefines.Search => "?", ButtonPredefines.OK => "✓", ButtonPredefines.Combo => "▾", ButtonPredefines.DropDown => "▾", _ => "" };
    public void PerformClick(EditorButton button) { var e = new ButtonPressedEventArgs(button); Properties.RaiseButtonPressed(this, e); button.RaiseClick(this); Properties.RaiseButtonClick(this, e); OnButtonClick(e); }
    protected virtual void OnButtonClick(ButtonPressedEventArgs e) { }
    public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
}
