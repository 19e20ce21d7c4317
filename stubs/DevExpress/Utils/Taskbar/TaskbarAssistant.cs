// Stand-in for DevExpress (DevExpress.Utils.Taskbar.TaskbarAssistant): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Taskbar;

/// <summary>The jump list of the program's taskbar button; Windows Forms has no taskbar, so it only keeps its entries.</summary>
public class TaskbarAssistant : Component {
    public Control ParentControl { get; set; }
    public List<JumpListCategory> JumpListCustomCategories { get; } = new List<JumpListCategory>();
    public List<JumpListItemTask> JumpListTasksCategory { get; } = new List<JumpListItemTask>();
    public void Refresh() { }
}
