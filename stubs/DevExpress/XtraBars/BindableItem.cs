// Stand-in for DevExpress (DevExpress.XtraBars.BindableItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

internal class BindableItem : Component, IBindableComponent {
    readonly BarEditItem item;
    public BindableItem(BarEditItem item) { this.item = item; item.EditValueChanged += (s, e) => EditValueChanged?.Invoke(this, e); }
    public object EditValue { get => item.EditValue; set => item.EditValue = value; }
    public event EventHandler EditValueChanged;
    public ControlBindingsCollection DataBindings => bindings ??= new ControlBindingsCollection(this);
    ControlBindingsCollection bindings;
    public BindingContext BindingContext { get => context ??= item.Manager?.Form?.BindingContext ?? new BindingContext(); set => context = value; }
    BindingContext context;
}
