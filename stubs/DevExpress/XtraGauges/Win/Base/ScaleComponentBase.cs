// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Base, the scale components of the gauges): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Base;

/// <summary>A scale of a gauge: its value between MinValue and MaxValue, its ranges and labels. Value can be bound.</summary>
public class ScaleComponentBase : Component, ISupportInitialize, IBindableComponent {
    float value;
    ControlBindingsCollection dataBindings;
    public string Name { get; set; }
    public float Value { get => value; set { if (this.value == value) return; this.value = value; ValueChanged?.Invoke(this, EventArgs.Empty); } }
    public float MinValue { get; set; }
    public float MaxValue { get; set; } = 100;
    public int MajorTickCount { get; set; } = 11;
    public int MinorTickCount { get; set; } = 4;
    public Tickmark MajorTickmark { get; } = new Tickmark();
    public Tickmark MinorTickmark { get; } = new Tickmark();
    public BrushAppearance AppearanceMajorTickmark { get; } = new BrushAppearance();
    public BrushAppearance AppearanceMinorTickmark { get; } = new BrushAppearance();
    public BrushAppearance AppearanceTickmarkText { get; } = new BrushAppearance();
    public BrushAppearance AppearanceScale { get; } = new BrushAppearance();
    public RangeCollection Ranges { get; } = new RangeCollection();
    public LabelCollection Labels { get; } = new LabelCollection();
    /// <summary>The value as the major tick marks' format shows it.</summary>
    public string ValueText { get { try { return string.Format(MajorTickmark.FormatString ?? "{0}", Value); } catch (FormatException) { return Value.ToString(); } } }
    public event EventHandler ValueChanged;
    public ControlBindingsCollection DataBindings => dataBindings ??= new ControlBindingsCollection(this);
    public BindingContext BindingContext { get; set; } = new BindingContext();
    public void BeginInit() { }
    public void EndInit() { }
}
