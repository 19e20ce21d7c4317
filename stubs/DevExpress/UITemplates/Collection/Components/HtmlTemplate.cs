// Stand-in for DevExpress (DevExpress.Utils.Html.HtmlTemplate, as the template editors hold it): plain Windows Forms, no look and feel of its own.

namespace DevExpress.UITemplates.Collection.Components;

/// <summary>The markup and styles of a template editor; the stand-in keeps them and shows none.</summary>
public class HtmlTemplate {
    public string Template { get; set; }
    public string Styles { get; set; }
}
