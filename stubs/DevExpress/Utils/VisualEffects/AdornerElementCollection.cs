// Stand-in for DevExpress (DevExpress.Utils.VisualEffects.AdornerElementCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.VisualEffects;

public class AdornerElementCollection : List<AdornerElement> {
}
