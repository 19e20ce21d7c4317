// Stand-in for DevExpress (DevExpress.Utils.Taskbar.JumpListCategory): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Taskbar;

public class JumpListCategory {
    public JumpListCategory() { }
    public JumpListCategory(string caption) { Caption = caption; }
    public string Caption { get; set; }
    public List<JumpListItemTask> JumpItems { get; } = new List<JumpListItemTask>();
}
