// Stand-in for DevExpress (DevExpress.XtraTab.XtraTabControl): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;

namespace DevExpress.XtraTab;

public class XtraTabControl : TabControl, ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
    protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(SelectedTabPage)); }
    public event TabPageChangedEventHandler SelectedPageChanged;
    /// <summary>Raised when a page has been selected, with the page.</summary>
    public new event TabPageEventHandler Selected;
    protected override void OnSelected(TabControlEventArgs e) { base.OnSelected(e); Selected?.Invoke(this, new TabPageEventArgs(e.TabPage as XtraTabPage, e.TabPageIndex)); }
    /// <summary>Raised before another page is selected; a cancel keeps the current page.</summary>
    public event TabPageChangingEventHandler SelectedPageChanging;
    protected override void OnSelecting(TabControlCancelEventArgs e) {
        base.OnSelecting(e);
        var args = new TabPageChangingEventArgs(SelectedTabPage, e.TabPage as XtraTabPage);
        SelectedPageChanging?.Invoke(this, args);
        e.Cancel |= args.Cancel;
    }
}
