// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.DocumentManager): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010;

public class DocumentManager : Component {
    Form mdiParent;
    /// <summary>The MDI form whose activated child forms are the documents.</summary>
    public Form MdiParent {
        get => mdiParent;
        set {
            if (mdiParent != null) mdiParent.MdiChildActivate -= OnMdiChildActivate;
            mdiParent = value;
            if (value != null) value.MdiChildActivate += OnMdiChildActivate;
        }
    }
    void OnMdiChildActivate(object sender, EventArgs e) => DocumentActivate?.Invoke(this, new DocumentEventArgs(new BaseDocument { Form = mdiParent.ActiveMdiChild }));
    public event DocumentEventHandler DocumentActivate;
}
