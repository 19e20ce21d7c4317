// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutTabPageChangingEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

/// <summary>Raised before another tab page of a tabbed group is shown; Cancel keeps the current page.</summary>
public class LayoutTabPageChangingEventArgs : CancelEventArgs {
    public LayoutTabPageChangingEventArgs(LayoutGroup prevPage, LayoutGroup page) { PrevPage = prevPage; Page = page; }
    public LayoutGroup PrevPage { get; }
    public LayoutGroup Page { get; }
}
