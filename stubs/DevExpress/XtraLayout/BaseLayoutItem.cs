// Stand-in for DevExpress (DevExpress.XtraLayout.BaseLayoutItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

/// <summary>
/// Keeps an item's bounds, visibility and parent link. Location is relative to the parent group,
/// and ScreenLocation adds each parent's location and caption height. Visible is false when any
/// parent is hidden. A change of Visibility lays out the owner again and raises Shown or Hidden
/// only when Visible flips.
/// </summary>
public class BaseLayoutItem : Component, ISupportInitialize, IBindableComponent {
    LayoutVisibility visibility;
    public string Name { get; set; }
    public virtual string Text { get; set; }
    public bool TextVisible { get; set; } = true;
    public string CustomizationFormText { get; set; }
    public Point Location { get; set; }
    public Size Size { get; set; } = new Size(100, 26);
    public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
    public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
    public Size MinSize { get; set; }
    public Size MaxSize { get; set; }
    public SizeConstraintsType SizeConstraintsType { get; set; }
    public Size TextSize { get; set; }
    public int TextToControlDistance { get; set; } = 5;
    public Locations TextLocation { get; set; }
    public bool AllowHotTrack { get; set; } = true;
    public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
    public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }
    public DevExpress.XtraLayout.Utils.Padding Padding { get; set; }
    public object Tag { get; set; }
    public LayoutVisibility Visibility { get => visibility; set { var wasVisible = Visible; visibility = value; Owner?.PerformLayout(); if (Visible != wasVisible) (Visible ? Shown : Hidden)?.Invoke(this, EventArgs.Empty); } }
    /// <summary>Raised when a change of Visibility shows the item.</summary>
    public event EventHandler Shown;
    /// <summary>Raised when a change of Visibility hides the item.</summary>
    public event EventHandler Hidden;
    public bool Visible => Visibility != LayoutVisibility.Never && Visibility != LayoutVisibility.OnlyInCustomization && (Parent?.Visible ?? true);
    public LayoutGroup Parent { get; internal set; }
    public LayoutControl Owner { get => owner ?? Parent?.Owner; internal set => owner = value; }
    LayoutControl owner;
    internal int Level => Parent == null ? 0 : Parent.Level + 1;
    internal Point ScreenLocation => Parent == null ? Location : new Point(Parent.ScreenLocation.X + Location.X, Parent.ScreenLocation.Y + Location.Y + Parent.CaptionHeight);
    internal Rectangle ScreenBounds => new Rectangle(ScreenLocation, Size);
    /// <summary>Places the Windows Forms controls of the item.</summary>
    internal virtual void Arrange(Point origin, bool visible) { }
    /// <summary>Moves the item beside another item of its layout.</summary>
    public void Move(BaseLayoutItem baseItem, InsertType insertType) { Parent?.Remove(this); (baseItem.Parent ?? Owner?.Root)?.Insert(this, baseItem, insertType); Owner?.PerformLayout(); }
    public ControlBindingsCollection DataBindings => bindings ??= new ControlBindingsCollection(this);
    ControlBindingsCollection bindings;
    public BindingContext BindingContext { get => bindingContext ?? Owner?.BindingContext; set => bindingContext = value; }
    BindingContext bindingContext;
    public void BeginInit() { }
    public void EndInit() { }
    public virtual bool Enabled { get => enabled; set => enabled = value; }
    bool enabled = true;
}
