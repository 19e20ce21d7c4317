// Stand-in for DevExpress (DevExpress.XtraEditors.XtraMessageBoxArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors;

/// <summary>
/// Holds one box's content and buttons; XtraMessageBoxForm raises Showing and HyperlinkClick
/// through the internal Raise methods.
/// </summary>
public class XtraMessageBoxArgs {
    public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex) { Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex; }
    public IWin32Window Owner { get; }
    public string Text { get; }
    public string Caption { get; }
    public DialogResult[] Buttons { get; }
    public Icon Icon { get; }
    public int DefaultButtonIndex { get; }
    public DefaultBoolean AllowHtmlText { get; set; }
    public event EventHandler<XtraMessageShowingArgs> Showing;
    public event EventHandler<HyperlinkClickEventArgs> HyperlinkClick;
    internal void RaiseShowing(XtraMessageShowingArgs e) => Showing?.Invoke(this, e);
    internal void RaiseHyperlinkClick(HyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);
}
