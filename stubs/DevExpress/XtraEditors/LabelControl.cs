// Stand-in for DevExpress (DevExpress.XtraEditors.LabelControl): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors;

public class LabelControl : Label {
    public AppearanceObject Appearance { get; } = new AppearanceObject();
    public bool AllowHtmlString { get; set; }
    /// <summary>The text without the HTML tags it may hold.</summary>
    public string PlainText => AllowHtmlString ? System.Text.RegularExpressions.Regex.Replace(Text ?? "", "<[^>]*>", "") : Text;
}
