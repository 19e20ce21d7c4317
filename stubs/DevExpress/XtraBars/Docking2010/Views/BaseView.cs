// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.BaseView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views;

/// <summary>The documents of a document manager: its MDI parent's child forms, and the forms floated out of it.</summary>
public class BaseView : Component, ISupportInitialize {
    readonly Dictionary<Form, BaseDocument> documents = new Dictionary<Form, BaseDocument>();
    readonly List<BaseDocument> floating = new List<BaseDocument>();
    public DocumentManager Manager { get; internal set; }
    protected virtual BaseDocument CreateDocument(Form form) => new BaseDocument { Form = form };
    internal BaseDocument GetDocument(Form form) {
        if (form == null) return null;
        if (!documents.TryGetValue(form, out var document)) {
            document = CreateDocument(form);
            documents[form] = document;
            form.Disposed += (s, e) => { documents.Remove(form); floating.Remove(document); };
            form.Activated += (s, e) => { if (floating.Contains(document)) { ActiveFloatDocument = document; Manager?.OnDocumentActivate(document); } };
        }
        return document;
    }
    /// <summary>The docked documents: the MDI children of the manager's form.</summary>
    public BaseDocumentCollection Documents => new BaseDocumentCollection((Manager?.MdiParent?.MdiChildren ?? new Form[0]).Select(GetDocument).ToList());
    public BaseDocumentCollection FloatDocuments => new BaseDocumentCollection(floating.ToList());
    public BaseDocument ActiveDocument { get; set; }
    public BaseDocument ActiveFloatDocument { get; set; }
    public BaseDocument AddDocument(Form form) {
        if (Manager?.MdiParent != null) form.MdiParent = Manager.MdiParent;
        var document = GetDocument(form);
        DocumentAdded?.Invoke(this, new DocumentEventArgs(document));
        return document;
    }
    public void ActivateDocument(Control control) => (control as Form ?? control?.FindForm())?.Activate();
    /// <summary>Takes a document out of the MDI parent as a window of its own.</summary>
    internal void Float(BaseDocument document, Point location) {
        if (document?.Form == null || floating.Contains(document)) return;
        var e = new DocumentCancelEventArgs(document);
        BeginFloating?.Invoke(this, e);
        if (e.Cancel) return;
        var form = document.Form;
        form.MdiParent = null;
        form.StartPosition = FormStartPosition.Manual;
        form.Location = location;
        floating.Add(document);
        Floating?.Invoke(this, new DocumentEventArgs(document));
        if (!form.Visible) form.Show(Manager?.MdiParent);
        EndFloating?.Invoke(this, new DocumentEventArgs(document));
    }
    /// <summary>Puts a floating document back into the MDI parent.</summary>
    internal void Dock(BaseDocument document) {
        if (document?.Form == null || !floating.Contains(document)) return;
        var e = new DocumentCancelEventArgs(document);
        BeginDocking?.Invoke(this, e);
        if (e.Cancel) return;
        floating.Remove(document);
        document.Form.MdiParent = Manager?.MdiParent;
        EndDocking?.Invoke(this, new DocumentEventArgs(document));
    }
    internal void OnDocumentActivated(BaseDocument document) { ActiveDocument = document; DocumentActivated?.Invoke(this, new DocumentEventArgs(document)); }
    public void BeginInit() { }
    public void EndInit() { }
    public event DocumentEventHandler DocumentAdded;
    public event DocumentEventHandler DocumentActivated;
    public event DocumentCancelEventHandler BeginFloating;
    public event DocumentEventHandler Floating;
    public event DocumentEventHandler EndFloating;
    public event DocumentCancelEventHandler BeginDocking;
    public event DocumentEventHandler EndDocking;
    /// <summary>
    /// This stub never raises PopupMenuShowing, unlike DevExpress, whose view raises it before the
    /// context menu of a document opens.
    /// </summary>
    public event PopupMenuShowingEventHandler PopupMenuShowing;
}
