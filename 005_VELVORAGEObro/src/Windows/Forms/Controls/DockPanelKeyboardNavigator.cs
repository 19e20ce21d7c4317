/*
 * Intercepts Tab key-down messages for the whole application so that Tab and Shift+Tab inside a
 * docked panel move focus through the form's controls, and Ctrl+Tab and Ctrl+Shift+Tab switch the
 * active tab of the nearest tabbed panel. The message filter is registered only while a
 * DockManager is assigned outside design mode. PreFilterMessage searches the active form for the
 * focused control, climbs to the DockPanel owned by that manager and dispatches by modifier; a
 * true result swallows the key. The static isShiftPressed flag carries the direction to
 * CustomControlContainer.Activate, so a container entered by navigation selects its first or last
 * child.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// This component intercepts Tab and Shift+Tab keys to navigate around a DevExpress DockManager.
    /// It uses a message PreProcessing Hook, to intercept keys before they are sent to the active control.
    /// </summary>
    public class DockPanelKeyboardNavigator : Component, IMessageFilter
    {
        /// <summary>
        /// Win32 key-down message id and the virtual-key code for Tab, matched against Message.Msg
        /// and WParam.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_TAB = 0x09;

        /// <summary>
        /// Static, so it is shared by every navigator and by the nested container class; it holds
        /// the Shift state of the most recent Tab key-down.
        /// </summary>
        private static bool isShiftPressed;
        private DockManager dockManager;

        [DefaultValue((string) null)]
        public DockManager DockManager
        {
            get { return dockManager; }
            set
            {
                // Assigning the same manager again does nothing, and in design mode the field
                // changes but no filter is registered.
                if (dockManager != value)
                {
                    dockManager = value;

                    if (Designer.DesignMode)
                    {
                        return;
                    }

                    // Removing before adding keeps the filter from being registered twice when one
                    // manager replaces another; assigning null leaves it unregistered.
                    Application.RemoveMessageFilter(this);

                    if (dockManager != null)
                    {
                        Application.AddMessageFilter(this);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Unregisters the filter so the application stops routing messages to a disposed
                // component.
                Application.RemoveMessageFilter(this);
            }
        }

        private DockPanel GetParentDockPanel(Control cChild)
        {
            // Starts at the parent, not the control itself, and skips panels that belong to a
            // different DockManager; returns null when no ancestor qualifies.
            for (Control c = cChild.Parent; c != null; c = c.Parent)
            {
                DockPanel dp = c as DockPanel;
                if (dp != null)
                    if (dp.DockManager == DockManager)
                        return dp;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search that returns the first control whose Focused flag is set, or null
        /// when no control in the tree holds focus.
        /// </summary>
        public Control GetFocusedControl(Control control)
        {
            if (control.Focused)
            {
                return control;
            }

            foreach (Control child in control.Controls)
            {
                var result = GetFocusedControl(child);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Modifier state is read from Control.ModifierKeys while the message is being
            // filtered, not from the message itself.
            if (m.Msg == WM_KEYDOWN && m.WParam.ToInt32() == VK_TAB)
            {
                bool CTRL = ((Control.ModifierKeys & Keys.Control) == Keys.Control);
                bool SHIFT = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
                isShiftPressed = SHIFT;
                Form activeForm = Form.ActiveForm;
                if (activeForm != null)
                {
                    Control focusedControl = GetFocusedControl(activeForm);
                    // Controls placed directly in a DataGrid keep their own Tab handling.
                    if (focusedControl != null && !(focusedControl.Parent is DataGrid))
                    {
                        DockPanel dockPanel = GetParentDockPanel(focusedControl);

                        // When the focus is outside every panel of this manager, false is returned
                        // and the key reaches the control normally.
                        if (dockPanel != null)
                        {
                            if (CTRL)
                            {
                                return SelectNextDockPanel(SHIFT, dockPanel);
                            }
                            else
                            {
                                return SelectNextControl(SHIFT, out activeForm, focusedControl);
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Forward moves with wrapping, backward without; if that finds nothing, the fallback
        /// starts from null, which selects the first control going forward or the last going
        /// backward. For example, Shift+Tab on the form's first tab stop lands on its last. The
        /// result is always true, so a plain Tab inside a panel is always consumed.
        /// </summary>
        private bool SelectNextControl(bool bShift, out Form activeForm, Control focusedControl)
        {
            activeForm = focusedControl.FindForm();

            if (bShift)
            {
                if (activeForm.SelectNextControl(focusedControl, false, true, true, false))
                {
                    return true;
                }
            }
            else
            {
                if (activeForm.SelectNextControl(focusedControl, true, true, true, true))
                {
                    return true;
                }
            }

            activeForm.SelectNextControl(null, !bShift, true, true, false);
            return true;
        }

        /// <summary>
        /// Cycles ActiveChildIndex with wrap-around: with Count 3, index 2 goes forward to 0 and
        /// index 0 goes backward to 2. Returns false when there is no tabbed panel, so Ctrl+Tab is
        /// passed through.
        /// </summary>
        private bool SelectNextDockPanel(bool bShift, DockPanel dockPanel)
        {
            dockPanel = FindTabableDockPanel(dockPanel);
            if (dockPanel != null)
            {
                if (bShift)
                {
                    if (dockPanel.ActiveChildIndex == 0)
                    {
                        dockPanel.ActiveChildIndex = dockPanel.Count - 1;
                    }
                    else
                    {
                        dockPanel.ActiveChildIndex--;
                    }
                }
                else
                {
                    if (dockPanel.ActiveChildIndex >= dockPanel.Count - 1)
                    {
                        dockPanel.ActiveChildIndex = 0;
                    }
                    else
                    {
                        dockPanel.ActiveChildIndex++;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// makes sure the panel is actually a tab panel
        /// </summary>
        /// <param name="dockPanel">the panel to check</param>
        /// <remarks>
        /// if dockPanel is not a tab panel but a child of a tab-panel, the parent is
        /// returned until we find a parent that is a tab-panel. If no tab panel is found
        /// null is returned
        /// </remarks>
        /// <returns>the panel, or an ancestor of the panel that is tabbed</returns>
        private static DockPanel FindTabableDockPanel(DockPanel dockPanel)
        {
            // The loop header does all the work, following ParentPanel until a tabbed panel or
            // null is reached.
            for (; dockPanel != null && !dockPanel.Tabbed; dockPanel = dockPanel.ParentPanel)
            {
            }

            return dockPanel;
        }

        /// <summary>
        /// special DockPanel subclass that doesn't allow focus on itself
        /// </summary>
        public class CustomDockPanel : DockPanel
        {
            public CustomDockPanel()
            {
                // Clearing Selectable and ContainerControl keeps the panel itself out of focus and
                // tab order; both constructors must set them.
                SetStyle(ControlStyles.Selectable, false);
                SetStyle(ControlStyles.ContainerControl, false);
            }

            public CustomDockPanel(
                bool createContainer,
                DockingStyle dock,
                DockManager manager) : base(createContainer, dock, manager)
            {
                SetStyle(ControlStyles.Selectable, false);
                SetStyle(ControlStyles.ContainerControl, false);
            }

            /// <summary>
            /// Supplies the direction-aware container below in place of the standard one.
            /// </summary>
            protected override void CreateControlContainer()
            {
                Controls.Add(new CustomControlContainer());
            }
        }

        public class CustomControlContainer : ControlContainer
        {
            /// <summary>
            /// When focus is already inside or there are no children, default activation applies;
            /// otherwise the first child (forward) or the last child (Shift held) is selected,
            /// without wrapping.
            /// </summary>
            protected override void Activate()
            {
                if (ContainsFocus || Controls.Count == 0)
                {
                    base.Activate();
                }
                else if (isShiftPressed)
                {
                    SelectNextControl(null, false, true, true, false);
                }
                else
                {
                    SelectNextControl(null, true, true, true, false);
                }
            }
        }
    }
}
