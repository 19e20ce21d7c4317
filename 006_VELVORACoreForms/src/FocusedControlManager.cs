/*
 * Remembers which control inside a monitored container last had focus and can later put focus back
 * on it. Init hooks GotFocus on every nested control so FocusedControl stays current.
 * SaveFocusedPosition turns that control into a path of child positions from the root.
 * ResetFocusedPosition replays the path with NextControl and focuses the control it reaches. When
 * the path runs through a NavBarControl, it also scrolls that nav bar. The path maps layout items
 * and nav bar groups, which aren't plain child indices, and it is the state shared between the
 * save and reset calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraBars.Docking;
using System.ComponentModel;
using System.Reflection;

namespace VELVORA.Core.Forms
{
    /// <summary>	
    /// Summary description for FocusedControlManager.
    /// </summary>
    public class FocusedControlManager : Component
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        # region Filed

        /// <summary>
        /// Positions from the monitored root down to the saved control; null after a save with
        /// nothing focused or when the control was not under the root.
        /// </summary>
        private int[] controlIndices;

        private NavBarControl navBarControl = null;

        private Control controlToMonitor;

        #endregion
        # region Constructors

        /// <summary>
        /// Set by the GotFocus handler and by ResetFocusedPosition; a control whose parent is a
        /// DataGrid is stored as the grid.
        /// </summary>
        public Control FocusedControl { get; private set; }

        [DefaultValue(null)]
        public Control ControlToMonitor
        {
            get
            {
                return this.controlToMonitor;
            }
            set
            {
                // remove events for last control
                RemoveFocusTracking();

                controlToMonitor = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            this.ControlToMonitor = null;
        }

        /// <summary>
        /// Save the control index path
        /// </summary>
        public void SaveFocusedPosition()
        {
            controlIndices = null;
            Control focusedControl = FocusedControl;

            if (focusedControl != null)
            {
                // Save control path
                controlIndices = GetControlPath(focusedControl);
            }
        }
        public void ResetFocusedPosition()
        {
            if (controlIndices != null)
            {
                // Enable focus on control
                this.navBarControl = null;
                SetControlFocus(controlToMonitor, this.controlIndices);

                // Reset scrollbar position
                if (navBarControl != null)
                {
                    // ViewInfo is non-public, so it is fetched by reflection; TopY receives the
                    // control's offset summed from the nav bar downward.
                    GetNavBarView(this.navBarControl).TopY = GetTop(controlToMonitor, controlIndices);
                }
            }
        }

        public void Init()
        {
            if (controlToMonitor != null)
            {

                // Only controls present at this moment get a handler; controls added later are
                // tracked only after Init runs again.
                HandleFocusTracking(controlToMonitor.Controls);
            }
        }
        #endregion
        #region Helpers
        private Control SetControlFocus(Control control, int[] indices)
        {
            for (int index = 0; index < indices.Length; index++)
            {
                control = NextControl(control, indices[index]);

                if (control is NavBarControl)
                    this.navBarControl = (NavBarControl)control;
            }
            control.Focus();
            FocusedControl = control;

            return control;
        }
        /// <summary>
        /// Inverse of one GetControlPath step: nav bars index their groups, layout controls their
        /// items, other controls their Controls collection; an index out of range leaves the
        /// control unchanged.
        /// </summary>
        private Control NextControl(Control control, int index)
        {
            if (control is NavBarControl)
            {
                control = ((NavBarControl)control).Groups[index].ControlContainer;
            }
            else if (control is LayoutControl)
            {
                control = (((LayoutControl)control).Items[index] as LayoutControlItem).Control;
            }
            else if (control.Controls.Count > index)
            {
                control = control.Controls[index];
            }
            return control;
        }
        private NavBarViewInfo GetNavBarView(NavBarControl navBar)
        {
            PropertyInfo pinfo = typeof(NavBarControl).GetProperty("ViewInfo", BindingFlags.NonPublic | BindingFlags.Instance);

            return pinfo.GetValue(navBar, null) as NavBarViewInfo;
        }
        /// <summary>
        /// Adds up Top values along the path, restarting at zero on reaching a NavBarControl and
        /// adding the group's own Top for a group container, so the result is measured from the nav
        /// bar.
        /// </summary>
        private int GetTop(Control control, int[] indices)
        {
            int top = 0;

            foreach (int index in indices)
            {
                top = (control is NavBarControl) ? 0 : top += control.Top;

                if (control is NavBarGroupControlContainer)
                {
                    top += control.Parent.Top;
                }
                control = NextControl(control, index);
            }
            return top += control.Top;
        }

        #endregion

        #region Event Trace





        private void RemoveFocusTracking()
        {
            if (controlToMonitor != null)
            {
                RemoveFocusTracking(controlToMonitor.Controls);
            }

        }
        private void RemoveFocusTracking(Control.ControlCollection controlCollection)
        {

            foreach (Control control in controlCollection)
            {
                control.GotFocus -= new EventHandler(control_GotFocus);
                RemoveFocusTracking(control.Controls);
            }

        }
        private void HandleFocusTracking(Control.ControlCollection controlCollection)
        {
            foreach (Control control in controlCollection)
            {
                // Removing first keeps a repeated Init from attaching the handler twice.
                control.GotFocus -= new EventHandler(control_GotFocus);
                control.GotFocus += new EventHandler(control_GotFocus);

                HandleFocusTracking(control.Controls);
            }
        }
        private void control_GotFocus(object sender, EventArgs e)
        {
            FocusedControl = sender as Control;

            LogWriter.Trace(Logger, this, FocusedControl?.Tag?.ToString());

            // Focus inside a DataGrid is recorded as the grid itself, matching how GetControlPath
            // ends paths at grids.
            if (FocusedControl.Parent is DataGrid)
            {
                FocusedControl = FocusedControl.Parent;
            }
        }
        #endregion
        #region Helper
        private bool IsSubControl(Control control)
        {
            return control == controlToMonitor ? false : true;
        }
        /// <summary>
        /// Walks parents up to the monitored root, collecting each step's position, then reverses
        /// the list. Example: root.Controls[2] is a panel, panel.Controls[0] a LayoutControl whose
        /// item 3 holds an edit; from the edit the loop collects 3, 0, 2 and returns [2, 0, 3].
        /// </summary>
        private int[] GetControlPath(Control control)
        {
            List<int> indices = new List<int>();

            while (IsSubControl(control))
            {
                if (control is DockPanel)
                {
                    // Inside a dock panel no position is kept: the empty path makes
                    // ResetFocusedPosition focus the monitored root itself.
                    indices.Clear();
                    break;
                }

                // A group container is reached through its nav bar group, so the group index is
                // recorded and the walk continues at the nav bar.
                if (control is NavBarGroupControlContainer)
                {
                    NavBarGroup group = ((NavBarGroupControlContainer)control).OwnerGroup;
                    navBarControl = group.NavBar;

                    indices.Add(navBarControl.Groups.IndexOf(group));

                    control = navBarControl;
                }

                if (control is DataGrid || control is GridControl)
                {
                    // Positions collected below a grid are dropped, so the path ends at the grid.
                    indices.Clear();
                }

                if (control.Parent == null)
                {
                    return null;
                }

                if (control.Parent is LayoutControl)
                {
                    LayoutControl layoutControl = (LayoutControl)control.Parent;

                    for (int index = 0; index < layoutControl.Items.Count; index++)
                    {
                        LayoutControlItem layoutItem = layoutControl.Items[index] as LayoutControlItem;

                        if (layoutItem != null && layoutItem.Control == control)
                        {
                            indices.Add(index);
                            break;
                        }
                    }
                }
                else
                {
                    indices.Add(control.Parent.Controls.IndexOf(control));
                }

                control = control.Parent;
            }
            indices.Reverse();

            return indices.ToArray();
        }
        #endregion



    }
}
