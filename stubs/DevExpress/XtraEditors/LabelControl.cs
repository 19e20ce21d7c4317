// Stand-in for DevExpress (DevExpress.XtraEditors.LabelControl): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors;

public class LabelControl : Label {
    public AppearanceObject Appearance { get; } = new AppearanceObject();
    public bool AllowHtmlString { get; set; }
    /// <summary>None keeps the set size; the other modes let the label grow with its text.</summary>
    public LabelAutoSizeMode AutoSizeMode { get => AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; set => AutoSize = value != LabelAutoSizeMode.None; }
    /// <summary>The size the text needs.</summary>
    public Size CalcBestSize() => GetPreferredSize(Size.Empty);
    public IStyleController StyleController { get; set; }
    /// <summary>NoBorder draws none; every other style a single line.</summary>
    public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Simple; set => base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
    /// <summary>The text without the HTML tags it may hold.</summary>
    public string PlainText => AllowHtmlString ? System.Text.RegularExpressions.Regex.Replace(Text ?? "", "<[^>]*>", "") : Text;
}
