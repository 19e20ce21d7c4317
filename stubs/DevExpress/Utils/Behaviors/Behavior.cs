// Stand-in for DevExpress (DevExpress.Utils.Behaviors.Behavior): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Behaviors;

public abstract class Behavior {
    protected internal abstract void Attach(object target);
}
