// Stand-in for DevExpress (DevExpress.XtraEditors.XtraMessageBoxForm): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors;

/// <summary>
/// When AllowHtmlText is True, this stub strips the tags and links only bare http or https
/// addresses, and it captions each button with its DialogResult name, such as Yes or Cancel, unlike
/// DevExpress.
/// </summary>
public class XtraMessageBoxForm : XtraForm {
    /// <summary>Builds the box from the arguments and shows it modally.</summary>
    public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs args) {
        Text = args.Caption; FormBorderStyle = FormBorderStyle.FixedDialog; MinimizeBox = MaximizeBox = false; StartPosition = FormStartPosition.CenterParent; AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink;
        var message = args.AllowHtmlText == DefaultBoolean.True ? (Control)new LinkLabel() : new Label();
        message.Text = args.AllowHtmlText == DefaultBoolean.True ? System.Text.RegularExpressions.Regex.Replace(args.Text ?? "", "<[^>]*>", "") : args.Text;
        message.AutoSize = true; message.MaximumSize = new Size(600, 0); message.Margin = new System.Windows.Forms.Padding(12);
        if (message is LinkLabel link) { foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(link.Text, @"https?://\S+")) link.Links.Add(m.Index, m.Length, m.Value); link.LinkClicked += (s, e) => args.RaiseHyperlinkClick(new HyperlinkClickEventArgs((string)e.Link.LinkData)); }
        var buttonRow = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom };
        var buttons = new Dictionary<DialogResult, SimpleButton>();
        foreach (var result in args.Buttons.AsEnumerable().Reverse()) { var b = new SimpleButton { Text = result.ToString(), DialogResult = result }; buttons[result] = b; buttonRow.Controls.Add(b); }
        var body = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
        if (args.Icon != null) body.Controls.Add(new PictureBox { Image = args.Icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new System.Windows.Forms.Padding(12) });
        body.Controls.Add(message);
        Controls.Add(body); Controls.Add(buttonRow);
        if (args.Buttons.Length > args.DefaultButtonIndex) AcceptButton = buttons[args.Buttons[args.DefaultButtonIndex]];
        args.RaiseShowing(new XtraMessageShowingArgs(this, buttons));
        return ShowDialog(args.Owner);
    }
}
