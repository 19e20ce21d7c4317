/*
 * Hosts Abrechnungsart settings controls in a DevExpress NavBar of collapsible groups and manages
 * their size, colors and expansion. Init runs first: it collapses every group and hooks resize and
 * visibility events. When LastGroupFillsEmptyNavBarArea is set, it also makes the last group take
 * the free height. When a hosted control first becomes visible, matching setting items are
 * restored and its binding values are written back; OnSettingsSet writes all controls and then
 * expands the groups that ShouldExpandGroup accepts.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public partial class AbrechnungsartNavBar : AbrechnungsartControl
    {        
        /// <summary>
        /// Lower bound in pixels for the last group's client height, used when the free area below
        /// it is smaller.
        /// </summary>
        private const int LAST_GROUP_MIN_SIZE = 150;

        public AbrechnungsartNavBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read only in Init, so it must be set before Init to take effect.
        /// </summary>
        [DefaultValue(false), Browsable(true)]
        public bool LastGroupFillsEmptyNavBarArea
        {
            get;
            set;
        }

        /// <summary>
        /// One flag per group in collection order.
        /// </summary>
        public bool[] GroupExpansionState
        {
            get
            {
                List<bool> groupExpansionState = new List<bool>();
                foreach (NavBarGroup navBarGroup in navBarControl1.Groups)
                {
                    groupExpansionState.Add(navBarGroup.Expanded);
                }
                return groupExpansionState.ToArray();
            }
            set
            {
                bool[] groupExpansionState = value;
                // A null array or one whose length differs from the group count is ignored
                // entirely; for example, four flags for three groups change nothing.
                if(groupExpansionState != null)
                {
                    if(groupExpansionState.Length == navBarControl1.Groups.Count)
                    {
                        for(int i = 0; i < groupExpansionState.Length; i++)
                        {
                            navBarControl1.Groups[i].Expanded = groupExpansionState[i];
                        }
                    }
                }
                
            }
        }

        public override void Init(bool added, IEnumerable<AbrechnungsartBerechnung> currentBerechnungen)
        {
            base.Init(added, currentBerechnungen);
            // Only the direct children of the NavBar get the handler, which restores settings for
            // each one as it first becomes visible.
            foreach (Control control in navBarControl1.Controls)
            {
                control.VisibleChanged += new EventHandler(control_VisibleChanged);
            }
            // Control color translated through the current default skin, so panels and group boxes
            // blend with the group background.
            Color backColor = CommonSkins.GetSkin(UserLookAndFeel.Default).TranslateColor(SystemColors.Control);
            for (int i = 0; i < navBarControl1.Groups.Count; i++)
            {
                NavBarGroup group = navBarControl1.Groups[i];
                group.Expanded = false;
                bool isLastGroup = i == (navBarControl1.Groups.Count - 1);
                // The last group fills the remaining space instead of sizing to its content, so it
                // gets no Resize hooks or AutoScroll.
                if (LastGroupFillsEmptyNavBarArea && isLastGroup)
                {
                    group.CalcGroupClientHeight += new NavBarCalcGroupClientHeightEventHandler(navBarGroup_CalcGroupClientHeight);
                    group.GroupClientHeight += 1;// löst calculation des NavBarControl aus
                }
                else
                {
                    // Alle sichtbaren Controls innerhalb einer Gruppe
                    foreach (Control control in group.ControlContainer.Controls)
                    {
                        // Auto-sizing GBPanels change size with their content, which raises Resize
                        // and grows the container below.
                        if (control is GBPanel)
                        {
                            ((GBPanel)control).AutoSize = true;
                        }
                        control.Resize += new EventHandler(control_Resize);
                        SetTableLayoutPanelBackColor(control, backColor);
                    }
                    group.ControlContainer.AutoScroll = true;
                }
            }
        }

        /// <summary>
        /// Applies the color to every TableLayoutPanel and GroupBox in the whole subtree, including
        /// the control itself; other controls keep their color.
        /// </summary>
        private void SetTableLayoutPanelBackColor(Control control, Color backColor)
        {
            if (control is TableLayoutPanel || control is GroupBox)
            {
                control.BackColor = backColor;
            }
            foreach (Control subControl in control.Controls)
            {
                SetTableLayoutPanelBackColor(subControl, backColor);
            }
        }

        public override void OnSettingsSet()
        {
            base.OnSettingsSet();
            foreach (Control control in navBarControl1.Controls)
            {
                writeToObject(control);
            }
            ExpandNotEmptyGroups();
        }

        public override AbrechnungsartBerechnung GetHauptLeistung(out Control control)
        {
            control = null;
            // Returns the first group in collection order that is expanded and visible and whose
            // Tag names a Berechnung marked as Hauptleistung, with its control container as the
            // out value; otherwise it returns the base result.
            foreach (NavBarGroup navBarGroup in navBarControl1.Groups)
            {
                if (navBarGroup.Expanded && navBarGroup.Visible)
                {
                    AbrechnungsartBerechnung berechnung = getBerechnung((string)navBarGroup.Tag);
                    if (berechnung.IsHauptLeistung)
                    {
                        control = navBarGroup.ControlContainer;
                        return berechnung;
                    }
                }
            }
            return base.GetHauptLeistung(out control);
        }

        /// <summary>
        /// Grows the group's container to fit its children and raises the event height to that
        /// value, never lowering it.
        /// </summary>
        private void group_CalcGroupClientHeight(object sender, NavBarCalcGroupClientHeightEventArgs e)
        {
            int height = adjustNavBarGroupControlContainerHeight(e.Group.ControlContainer);
            if (height > e.Height)
            {
                e.Height = height;
            }
        }

        private void control_Resize(object sender, EventArgs e)
        {
            SuspendLayout();            
            NavBarGroupControlContainer container = (NavBarGroupControlContainer)((Control)sender).Parent;
            adjustNavBarGroupControlContainerHeight(container);            
            ResumeLayout(true);
        }

        /// <summary>
        /// Only grows the container, never shrinks it; returns the content height even when the
        /// container is already taller.
        /// </summary>
        private int adjustNavBarGroupControlContainerHeight(NavBarGroupControlContainer container)
        {
            int height = getHeigth(container);
            if (container.Height < height)
            {
                container.Height = height;
            }
            return height;
        }

        /// <summary>
        /// Lowest child bottom plus vertical padding. For example, children ending at 40 and 120
        /// with padding 5 and 5 give 130; an empty container yields the padding alone.
        /// </summary>
        private int getHeigth(NavBarGroupControlContainer container)
        {
            int bottom = 0;
            foreach (Control control in container.Controls)
            {
                if (bottom < control.Bounds.Bottom)
                {
                    bottom = control.Bounds.Bottom;
                }
            }
            return bottom + container.Padding.Top + container.Padding.Bottom;
        }

        #region ** einige copy-pasted scheiß hacks **

        /// <summary>
        /// Reads the NavBar's non-public view info field by reflection.
        /// </summary>
        DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo GetViewInfo(NavBarControl navBar)
            => typeof(NavBarControl).GetField("viewInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navBar) as DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo;

        /// <summary>
        /// Reads the NavBar's non-public group painter by reflection; the cast yields null for
        /// other painter types.
        /// </summary>
        DevExpress.XtraNavBar.ViewInfo.ExplorerBarNavGroupPainter GetGroupPainter(NavBarControl navBar)
            => typeof(NavBarControl).GetField("groupPainter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navBar) as DevExpress.XtraNavBar.ViewInfo.ExplorerBarNavGroupPainter;

        /// <summary>
        /// Sets the last group's client height to the free space below its header and footer, with
        /// a minimum. For example, client height 600, group top 200 px below the client top, header
        /// 30 and footer 10 give 360; a result of 100 becomes 150.
        /// </summary>
        private void navBarGroup_CalcGroupClientHeight(object sender, DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventArgs e)
        {
            NavBarViewInfo vi = GetViewInfo(navBarControl1);
            NavGroupInfoArgs indicator = vi.Groups[vi.Groups.Count - 1] as NavGroupInfoArgs;
            GetGroupPainter(navBarControl1).CalcFooterBounds(indicator, indicator.Bounds, Size.Empty);
            int topHeight = indicator.Bounds.Top - vi.Client.Top;
            int bottomHeight = vi.Client.Height - topHeight - indicator.Bounds.Height - indicator.FooterBounds.Height;
            e.Height = (bottomHeight >= LAST_GROUP_MIN_SIZE) ? bottomHeight : LAST_GROUP_MIN_SIZE;
        }

        #endregion

        /// <summary>
        /// Returns the child with the greatest Bounds.Bottom, the first one on ties, or null when
        /// there are no children.
        /// </summary>
        private Control getBottomSubControl(Control control)
        {
            Control bottomSubControl = null;
            foreach (Control child in control.Controls)
            {
                if (bottomSubControl != null)
                {
                    if (child.Bounds.Bottom <= bottomSubControl.Bounds.Bottom)
                    {
                        continue;
                    }
                }
                bottomSubControl = child;
            }
            return bottomSubControl;
        }

        private void control_VisibleChanged(object sender, EventArgs e)
        {
            /* Hack, um den Controls nach dem Erstellen ihre Einstellungen zuzuweisen.
             * Die Forms ballern die BeforeSetSettings bereits vor dem Designer durch, also
             * vor diesem Event.*/
            Control changedControl = (Control)sender;
            // An unnamed parent marks a control not yet handled; naming it Wrapper makes later
            // events under that parent skip this block.
            if (changedControl.Parent.Name == string.Empty)
            {
                changedControl.Parent.Name = "Wrapper";

                var formAbDetail = (AbrechnungsartDetailForm)changedControl.FindForm();
                if (formAbDetail != null)
                {
                    // einzelne Items mit dem Namen der Subcontrols wieder her stellen
                    foreach (var item in formAbDetail.AbrechnungsartSettingsController.SettingItemProvider.GetItems())
                    {
                        // Matches by substring, so a short control name also matches keys of other
                        // controls whose names contain it.
                        if (item.Item1.IndexOf(changedControl.Name) > -1)
                        {
                            formAbDetail.AbrechnungsartSettingsController.Restore(item.Item1, item.Item2);
                        }
                    }
                    // Werte des Objekts in die DataBindings schreiben
                    writeToObject(changedControl);
                }
                // The handler is removed only once the block above ran; if the parent already had
                // a name, it stays subscribed.
                changedControl.VisibleChanged -= new EventHandler(control_VisibleChanged);
            }
        }

        /// <summary>
        /// Schreibt die Werte der DataBindings (z.B. IsVisible-Binding) bevor das Settings-Item gesetzt wird vom
        /// DataSource des Controls in die DataBindings.PropertyName
        /// </summary>        
        private void writeToObject(Control control)
        {
            // Recurses through all descendants but does not write the passed control's own
            // bindings.
            foreach (Control subControl in control.Controls)
            {
                foreach (Binding binding in subControl.DataBindings)
                {
                    binding.WriteValue();
                }
                writeToObject(subControl);
            }            
        }

        public void ExpandNotEmptyGroups()
        {
            foreach (NavBarGroup navBarGroup in navBarControl1.Groups)
            {
                // Only opens groups; a group that is already expanded is left as is, even when
                // ShouldExpandGroup rejects it.
                if (navBarGroup.Visible && ShouldExpandGroup(navBarGroup))
                {
                    navBarGroup.Expanded = true;
                }
            }
        }

        private void navBarControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // Das ist der NavBarStandardbehaviour, wird benötigt, da im DetailForm der MouseClickEvent der NavBar verbraucht wird.
            if (!Designer.DesignMode)
            {
                // Toggles a group only for clicks on its caption outside the expand button.
                NavBarHitInfo a = (sender as NavBarControl).CalcHitInfo(e.Location);
                if (!a.InGroupCaption || a.InGroupButton) { return; }
                a.Group.Expanded = !a.Group.Expanded;
            }            
        }        
    
        protected virtual bool ShouldExpandGroup(NavBarGroup group)
        {
            // Hidden groups never expand. Otherwise the decision goes to the overload with the
            // caption and the Tag as a string, or null for other Tag types.
            if (!group.Visible)
            {
                return false;
            }
            return ShouldExpandGroup(group.Tag as string, group.Caption);
        }
    }
}
