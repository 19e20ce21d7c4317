// Stand-in for DevExpress (DevExpress.XtraEditors.XtraMessageShowingArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class XtraMessageShowingArgs : EventArgs {
    public XtraMessageShowingArgs(Form form, Dictionary<DialogResult, SimpleButton> buttons) { Form = form; buttonsByResult = buttons; }
    readonly Dictionary<DialogResult, SimpleButton> buttonsByResult;
    public Form Form { get; }
    public MessageButtonCollection Buttons => new MessageButtonCollection(buttonsByResult);
}
