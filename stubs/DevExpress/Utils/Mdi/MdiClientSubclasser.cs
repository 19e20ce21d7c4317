// Stand-in for DevExpress (DevExpress.Utils.Mdi.MdiClientSubclasser): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Mdi;

public static class MdiClientSubclasser {
    /// <summary>The MDI client area of an MDI parent form, or null.</summary>
    public static MdiClient GetMdiClient(Form form) => form?.Controls.OfType<MdiClient>().FirstOrDefault();
}
