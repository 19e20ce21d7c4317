// Stand-in for DevExpress (DevExpress.XtraBars.LinkPersistInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>
/// Links made from this stub's info take BeginGroup, Visible and the user-defined Caption or edit
/// Width; MostRecentlyUsed is ignored.
/// </summary>
public class LinkPersistInfo {
    public LinkPersistInfo(BarItem item) { Item = item; }
    public LinkPersistInfo(BarItem item, bool beginGroup) : this(item) { BeginGroup = beginGroup; }
    public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width) : this(item, beginGroup) {
        UserDefine = userDefine; Caption = caption; Visible = visible; MostRecentlyUsed = mostRecentlyUsed; Width = width;
    }
    public BarItem Item { get; }
    public bool BeginGroup { get; set; }
    public BarLinkUserDefines UserDefine { get; set; }
    public string Caption { get; set; }
    public bool Visible { get; set; } = true;
    public bool MostRecentlyUsed { get; set; } = true;
    public int Width { get; set; }
    /// <summary>The link this information describes.</summary>
    internal BarItemLink CreateLink() {
        var link = Item.CreateLink();
        link.BeginGroup = BeginGroup;
        link.Visible = Visible;
        if ((UserDefine & BarLinkUserDefines.Caption) != 0) link.Caption = Caption;
        if ((UserDefine & BarLinkUserDefines.Width) != 0 && link is BarEditItemLink edit) edit.Width = Width;
        return link;
    }
}
