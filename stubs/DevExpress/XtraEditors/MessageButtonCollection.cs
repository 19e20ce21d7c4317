// Stand-in for DevExpress (DevExpress.XtraEditors.MessageButtonCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class MessageButtonCollection {
    readonly Dictionary<DialogResult, SimpleButton> buttons;
    public MessageButtonCollection(Dictionary<DialogResult, SimpleButton> buttons) { this.buttons = buttons; }
    public SimpleButton this[DialogResult result] => buttons.TryGetValue(result, out var b) ? b : null;
}
