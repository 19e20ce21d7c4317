// Stand-in for DevExpress (DevExpress.XtraEditors.XtraUserControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class XtraUserControl : UserControl {
    /// <summary>Runs once, when the control is loaded for the first time.</summary>
    protected virtual void OnFirstLoad() { }
    bool firstLoaded;
    protected override void OnLoad(EventArgs e) { if (!firstLoaded) { firstLoaded = true; OnFirstLoad(); } base.OnLoad(e); }
}
