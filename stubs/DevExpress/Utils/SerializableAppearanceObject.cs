// Stand-in for DevExpress (DevExpress.Utils.SerializableAppearanceObject): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class SerializableAppearanceObject : AppearanceObject {
}
