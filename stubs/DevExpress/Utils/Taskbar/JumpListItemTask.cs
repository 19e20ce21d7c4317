// Stand-in for DevExpress (DevExpress.Utils.Taskbar.JumpListItemTask): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Taskbar;

/// <summary>An entry of the jump list: the program it starts and its arguments.</summary>
public class JumpListItemTask {
    public JumpListItemTask() { }
    public JumpListItemTask(string caption) { Caption = caption; }
    public string Caption { get; set; }
    public string Path { get; set; }
    public string Arguments { get; set; }
    public string IconPath { get; set; }
}
