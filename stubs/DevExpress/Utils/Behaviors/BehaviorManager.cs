// Stand-in for DevExpress (DevExpress.Utils.Behaviors.BehaviorManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Behaviors;

public class BehaviorManager : Component {
    /// <summary>Creates a behavior, lets the caller set it up and attaches it to the target.</summary>
    public void Attach<T>(object target, Action<T> setup) where T : Behavior, new() { var behavior = new T(); setup?.Invoke(behavior); behavior.Attach(target); }
    public BehaviorManager() { }
    public BehaviorManager(IContainer container) { container.Add(this); }
    /// <summary>Attaches the behaviors to the target.</summary>
    public void SetBehaviors(object target, Behavior[] behaviors) { foreach (var b in behaviors) b.Attach(target); }
}
