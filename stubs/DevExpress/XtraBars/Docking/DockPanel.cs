// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockPanel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public class DockPanel : Panel {
    public DockVisibility Visibility { get => Visible ? DockVisibility.Visible : DockVisibility.Hidden; set => Visible = value != DockVisibility.Hidden; }
    public DockPanel() { }
    public static bool OptimizeBoundsCalculation { get; set; }
    public double SavedSizeFactor { get; set; }
    public DockPanel(bool createContainer, DockingStyle dock, DockManager manager) { DockManager = manager; Dock = dock; if (createContainer) CreateControlContainer(); }
    public DockManager DockManager { get; set; }
    /// <summary>Float leaves the panel undocked; the other styles dock it as the Windows Forms styles of that name.</summary>
    public new DockingStyle Dock { get => base.Dock switch { DockStyle.Top => DockingStyle.Top, DockStyle.Bottom => DockingStyle.Bottom, DockStyle.Left => DockingStyle.Left, DockStyle.Right => DockingStyle.Right, DockStyle.Fill => DockingStyle.Fill, _ => DockingStyle.Float }; set => base.Dock = value switch { DockingStyle.Top => DockStyle.Top, DockingStyle.Bottom => DockStyle.Bottom, DockingStyle.Left => DockStyle.Left, DockingStyle.Right => DockStyle.Right, DockingStyle.Fill => DockStyle.Fill, _ => DockStyle.None }; }
    public Guid ID { get; set; }
    public Size OriginalSize { get; set; }
    public bool FloatVertical { get; set; }
    public DockingStyle SavedDock { get; set; }
    public int SavedIndex { get; set; }
    public bool Tabbed { get; set; }
    /// <summary>The dock panel that holds this one (a tab or split container), or null.</summary>
    public DockPanel ParentPanel => Parent as DockPanel;
    /// <summary>The number of dock panels this panel holds.</summary>
    public int Count => Controls.OfType<DockPanel>().Count();
    /// <summary>The held panel that is shown in front; setting it brings that panel to the front.</summary>
    public DockPanel ActiveChild { get => Controls.OfType<DockPanel>().FirstOrDefault(p => p == activeChild) ?? Controls.OfType<DockPanel>().FirstOrDefault(); set { activeChild = value; value?.BringToFront(); } }
    DockPanel activeChild;
    public int ActiveChildIndex { get => Controls.OfType<DockPanel>().ToList().IndexOf(ActiveChild); set { var l = Controls.OfType<DockPanel>().ToList(); if (value >= 0 && value < l.Count) ActiveChild = l[value]; } }
    /// <summary>The area that holds the panel's controls, or null for a panel that holds other panels.</summary>
    public ControlContainer ControlContainer => Controls.OfType<ControlContainer>().FirstOrDefault();
    protected virtual void CreateControlContainer() => Controls.Add(new ControlContainer { Dock = DockStyle.Fill });
    /// <summary>Puts the control into the panel's control container, which is made when missing.</summary>
    public void AddControl(Control control) { if (ControlContainer == null) CreateControlContainer(); ControlContainer.Controls.Add(control); }
    /// <summary>Shows this panel as a tab beside the given one: both then stand in the same holder.</summary>
    public void DockAsTab(DockPanel panel) { var holder = panel.Parent; if (holder == null) return; Parent?.Controls.Remove(this); base.Dock = DockStyle.Fill; holder.Controls.Add(this); if (holder is DockPanel p) p.Tabbed = true; }
    public event VisibilityChangedEventHandler VisibilityChanged;
    protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); var v = Visibility; VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this, v, v == DockVisibility.Visible ? DockVisibility.Hidden : DockVisibility.Visible)); }
    protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); if (e.Button == MouseButtons.Right) DockManager?.RaisePopupMenuShowing(this, e.Location); }
}
