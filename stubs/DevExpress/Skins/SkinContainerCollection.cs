// Stand-in for DevExpress (DevExpress.Skins.SkinContainerCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Skins;

public class SkinContainerCollection : System.Collections.ObjectModel.Collection<SkinContainer> {
}
