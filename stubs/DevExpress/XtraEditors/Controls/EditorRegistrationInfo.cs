// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorRegistrationInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class EditorRegistrationInfo {
    public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
    public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
}
