// Stand-in for DevExpress (DevExpress.XtraEditors.CheckedListBoxControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors;

public class CheckedListBoxControl : CheckedListBox, ISupportInitialize {
    /// <summary>The stand-in draws items as plain text.</summary>
    public DevExpress.Utils.DefaultBoolean AllowHtmlDraw { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
    public CheckedListBoxControl() { Items = new CheckedListBoxItemCollection(this); }
    public new CheckedListBoxItemCollection Items { get; }
    internal ObjectCollection BaseItems => base.Items;
    public void MakeItemVisible(int index) => TopIndex = index;
    public void UnCheckAll() { for (var i = 0; i < Items.Count; i++) SetItemChecked(i, false); }
}
