// Stand-in for DevExpress (DevExpress.XtraSplashScreen.TypeInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSplashScreen;

public class TypeInfo {
    public TypeInfo(string typeName) { TypeName = typeName; }
    public string TypeName { get; }
}
