// Stand-in for DevExpress (DevExpress.XtraPrinting.LinkCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraPrinting;

/// <summary>The links of a printing system; a link added here prints through it.</summary>
public class LinkCollection : Collection<object> {
    readonly PrintingSystemBase owner;
    internal LinkCollection(PrintingSystemBase owner) { this.owner = owner; }
    public void AddRange(object[] links) { foreach (var link in links) Add(link); }
    protected override void InsertItem(int index, object item) { if (item is LinkBase link) link.Owner = owner; base.InsertItem(index, item); }
}
