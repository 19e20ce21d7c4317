// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.DocumentManager): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010;

/// <summary>Keeps the child forms of an MDI form as the documents of its view.</summary>
public class DocumentManager : Component, ISupportInitialize {
    Form mdiParent;
    BaseView view;
    public DocumentManager() { }
    public DocumentManager(IContainer container) { container.Add(this); }
    /// <summary>The MDI form whose activated child forms are the documents.</summary>
    public Form MdiParent {
        get => mdiParent;
        set {
            if (mdiParent != null) mdiParent.MdiChildActivate -= OnMdiChildActivate;
            mdiParent = value;
            if (value != null) value.MdiChildActivate += OnMdiChildActivate;
        }
    }
    public BaseView View { get => view; set { view = value; if (value != null) value.Manager = this; } }
    public List<BaseView> ViewCollection { get; } = new List<BaseView>();
    public BarAndDockingController BarAndDockingController { get; set; }
    public IDXMenuManager MenuManager { get; set; }
    public ToolTipController ToolTipController { get; set; } = new ToolTipController();
    /// <summary>The stand-in shows no tab headers, so a point hits at most the active document.</summary>
    public BaseViewHitInfo CalcHitInfo(Point point) => new BaseViewHitInfo(point, View?.ActiveDocument);
    void OnMdiChildActivate(object sender, EventArgs e) {
        var form = mdiParent.ActiveMdiChild;
        var document = View?.GetDocument(form) ?? (form == null ? null : new BaseDocument { Form = form });
        if (View != null && document != null) View.OnDocumentActivated(document);
        OnDocumentActivate(document);
    }
    internal void OnDocumentActivate(BaseDocument document) => DocumentActivate?.Invoke(this, new DocumentEventArgs(document));
    public void BeginInit() { }
    public void EndInit() { if (View == null && ViewCollection.Count > 0) View = ViewCollection[0]; }
    public event DocumentEventHandler DocumentActivate;
}
