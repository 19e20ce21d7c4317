/*
 * Extends the standard property grid with three additions. It remembers the height of the
 * description panel, reports whether any property value was edited, and adds a context menu that
 * resets the selected property. It also reroutes Tab, Shift+Tab, Up and Down so they step through
 * grid items, including one level of sub-items. The ISettings getter reads the panel's line count,
 * and the setter stores it in lines, applying it at once if the control exists and otherwise once
 * in OnCreateControl. Both the panel and the inline editor are found by reflection on internal
 * WinForms type names.
 */
using VELVORA.Core.Contracts.Settings;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    public class TabStopItemPropertyGrid : PropertyGrid, ISettings
    {
        #region Fields

        /// <summary>
        /// -1 means no stored count; only values &gt;= 0 are ever applied to the panel.
        /// </summary>
        private int lines = -1;
        /// <summary>
        /// Set by OnPropertyValueChanged; nothing in this class clears it again.
        /// </summary>
        private bool propertyChanged = false;
        /// <summary>
        /// Created only outside design mode, so it stays null when the designer hosts the grid.
        /// </summary>
        private ToolStripItem resetToolStripMenuItem;
        /// <summary>
        /// Ensures the stored line count is applied only on the first OnCreateControl call.
        /// </summary>
        private bool isCreateControl;
        private static global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();
        #endregion

        #region ISettings

        /// <summary>
        /// Check if a property was changed in the property grid and forces the consumer to retet the object
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool PropertyChanged { get => propertyChanged; }

        /// <summary>
        /// Restore / save the tool inforation box height
        /// </summary>
        public object Settings
        {
            get
            {
                // Yields -1 when the grid is hidden or the panel is not found, so a saved setting
                // can be -1.
                return this.getDescriptionLineCount();
            }
            set
            {
                // Non-int values, null included, are ignored and lines keeps its old value.
                // Example: 5 set before creation gives lines = 5, which OnCreateControl applies
                // later.
                if (value is int)
                {
                    lines = (int)value;
                    if (lines >= 0 && this.Created)
                    {
                        this.setDescriptionLineCount(lines);
                    }
                }
            }
        }

        #endregion

        #region Constructors

        public TabStopItemPropertyGrid()
        {
            // In design mode neither the menu nor its handlers are attached.
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                this.ContextMenuStrip = new ContextMenuStrip();
                // The label comes from ml_string with key 899 and a fallback text.
                resetToolStripMenuItem = ContextMenuStrip.Items.Add(global::MultiLang.ml.ml_string(899, "Zurücksetzen"));
                resetToolStripMenuItem.Click += new EventHandler(resetToolStripMenuItem_Click);
                ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
            }
        }

        /// <summary>
        /// Delegates to the base grid's ResetSelectedProperty for the selected item.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e) => ResetSelectedProperty();

        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var gridItem = this.SelectedGridItem;
            // Disabled first so any exception in the check, such as a missing selection, leaves
            // the item disabled; the catch swallows it.
            resetToolStripMenuItem.Enabled = false;
            try
            {
                var treeOwner = this.SelectedObject;
                var rootDesc = getDescriptor(gridItem);
                // For a nested item, the owner passed to CanResetValue is the value of its
                // top-level ancestor property on the selected object, not the selected object
                // itself.
                if (rootDesc != gridItem.PropertyDescriptor)
                {
                    treeOwner = rootDesc.GetValue(this.SelectedObject);
                }

                resetToolStripMenuItem.Enabled = gridItem.PropertyDescriptor.CanResetValue(treeOwner);
            }
            catch { }
        }

        /// <summary>
        /// Walks up Parent until an item whose parent has no descriptor, such as a category or the
        /// root, and returns that item's descriptor. Example: Size.Width under a category returns
        /// the descriptor of Size.
        /// </summary>
        private PropertyDescriptor getDescriptor(GridItem item)
        {
            if (item.Parent.PropertyDescriptor == null)
            {
                return item.PropertyDescriptor;
            }
            else
            {
                return getDescriptor(item.Parent);
            }
        }
        protected override void OnCreateControl()
        {
            // Base creation runs first, so the child controls that setDescriptionLineCount
            // searches already exist.
            base.OnCreateControl();
            if (System.Windows.Forms.Designer.DesignMode)
            {
                return;
            }

            // Later calls return here, so the stored count is not reapplied over a height the user
            // has changed since.
            if (isCreateControl)
            {
                return;
            }
            isCreateControl = true;

            if (lines >= 0)
            {
                setDescriptionLineCount(lines);
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Returns the current height of the help/description panel.
        /// </summary>
        private int getDescriptionLineCount()
        {
            // A hidden grid returns -1 without any reflection.
            if (this.Visible)
            {
                try
                {
                    // Reads Controls through reflection on the runtime type; the result is this
                    // grid's own child collection.
                    var controls = (ControlCollection)this.GetType().GetProperty("Controls").GetValue(this, null);
                    foreach (Control control in controls)
                    {
                        Type type = control.GetType();
                        // Matches the help panel by type name only; the first match decides, and a
                        // non-int Lines gives -1.
                        if (type.Name == "DocComment")
                        {
                            var result = type.GetProperty("Lines").GetValue(control, null);
                            return (result is int) ? (int)result : -1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged at debug level and fall through to -1.
                    VELVORA.Core.LogWriter.Debug(Logger, this, (string)null, ex, "getDescriptionLineCount");
                }
            }

            return -1;
        }

        /// <summary>
        /// Sets the line count of the description/help area of the grid control.
        /// </summary>
        /// <param name="nNumLines">Number of lines to display</param>
        /// <returns>True if there were no exceptions</returns>
        private bool setDescriptionLineCount(int nNumLines)
        {
            try
            {
                // Same lookup as getDescriptionLineCount; any reflection failure makes the method
                // return false.
                var controls = (ControlCollection)this.GetType().GetProperty("Controls").GetValue(this, null);
                foreach (Control control in controls)
                {
                    Type type = control.GetType();
                    if (type.Name == "DocComment")
                    {
                        // Show more lines for 'help' description window
                        // This relies on a hack (userSized = true) to get this value
                        // to persist between control resets.  This is a complete
                        // hack but seems to work just ok.
                        type.GetProperty("Lines").SetValue(control, nNumLines, null);
                        // The field is declared on the panel's base type, hence BaseType; a null
                        // field lookup throws here and leads to false.
                        type.BaseType.GetField("userSized", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, true);
                    }
                }

                // Also true when no matching panel was found.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Marks the grid as changed after a property value was edited
        /// </summary>
        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            base.OnPropertyValueChanged(e);
            // Stays true for the life of the grid once any value is edited.
            propertyChanged = true;
        }

        /// <summary>
        /// Enables faster editing with only enter and tab and Up / Down key's pressed
        /// WARNING this is an experimental code!
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Control c = ActiveControl;
            GridItemCollection parentCollection = null, gridItems;
            GridItem selectedItem = SelectedGridItem;
            int rootIndex = -1;
            bool isRoot = false;

            // Without a selected item that has a parent, the base grid handles the key.
            if (selectedItem == null || selectedItem.Parent == null)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // While the inline text editor has focus, every key except Tab and Shift+Tab goes to
            // the base grid. Before that, Enter tries to move focus to a ListBox child of the
            // editor and clicks it.
            if (c.GetType().ToString() == "System.Windows.Forms.PropertyGridInternal.PropertyGridView+GridViewEdit" && keyData != Keys.Tab && keyData != (Keys.Shift | Keys.Tab))
            {
                if (keyData == Keys.Enter)
                {
                    Control dropdownFormHook = TryFocusDropDownList(c);
                    if (dropdownFormHook != null)
                    {
                        ActiveControl = dropdownFormHook;
                        InvokeOnClick(ActiveControl, new EventArgs());
                        // return true - don't propagate up the tree
                        return true;
                    }
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }

            // When the grid view has focus on a nested item, Tab only moves focus into that item's
            // editor instead of selecting another item.
            if (c.GetType().ToString() == "System.Windows.Forms.PropertyGridInternal.PropertyGridView" && keyData == Keys.Tab && selectedItem.Parent.Parent != null)
            {
                SetupControlFocus(ActiveControl);
                // return true - don't propagate up the tree - the underlying property grid view might move the focus back away and close the child property controls form if we don't do this
                return true;
            }

            if (keyData == Keys.Tab
             || keyData == (Keys.Shift | Keys.Tab)
             || keyData == Keys.Up
             || keyData == Keys.Down)
            {
                // Siblings of the selected item; navigation mostly moves within this collection.
                GridItemCollection items = selectedItem.Parent.GridItems;
                var expanded = selectedItem.Expanded;

                if (selectedItem.Parent.Parent != null)
                {
                    //we might have a subItem node. Store handle to the parent grid in this case
                    parentCollection = selectedItem.Parent.Parent.GridItems;
                }
                else
                {
                    //we are not a subItem
                    isRoot = true;
                    // Top-level case: rootIndex is the item's position among its siblings.
                    for (int iCounter = 0, j = items.Count; iCounter < j; iCounter++)
                    {
                        if (items[iCounter] == selectedItem)
                        {
                            rootIndex = iCounter;
                            break;
                        }
                    }

                    // A top-level item without children is stepped over like a plain sibling,
                    // using ++index or --index.
                    if (selectedItem.GridItems.Count <= 0)
                    {
                        isRoot = false;
                    }
                }

                int index = -1;
                // Index of the selected item among its siblings; the nested case below needs it.
                for (int i = 0, j = items.Count; i < j; i++)
                {
                    if (items[i] == selectedItem)
                    {
                        index = i;
                        break;
                    }
                }
                //I see no other way to determine if we are a sub item or not :-(
                if (parentCollection != null)
                {
                    // For a nested item, rootIndex becomes the position of its parent inside the
                    // grandparent collection.
                    for (int i = 0, j = parentCollection.Count; i < j; ++i)
                    {
                        if (items[index].Parent == parentCollection[i])
                        {
                            rootIndex = i;
                            break;
                        }
                    }
                }


                // Shift+Tab and Up move backward; Tab and Down move forward.
                if ((keyData & Keys.Shift) == Keys.Shift || keyData == Keys.Up)
                {
                    //move up the tree
                    if (isRoot)
                    {
                        // From an expandable top-level item, moving up enters the previous
                        // sibling's last child if that sibling is expanded, otherwise selects the
                        // sibling itself. Example: rootIndex 3 and item 2 expanded with 4 children
                        // selects child index 3. At rootIndex 0 the same item stays selected.
                        if (rootIndex - 1 >= 0)
                        {
                            parentCollection = items;
                            if (parentCollection[rootIndex - 1].Expanded)
                            {
                                items = parentCollection[rootIndex - 1].GridItems;
                                index = items.Count - 1;
                            }
                            else
                            {
                                index = rootIndex - 1;
                            }
                        }
                    }
                    else
                    {
                        --index;
                    }

                    // Stepping back from the first child selects that child's own parent, provided
                    // the parent is not the first entry of its collection. Otherwise the selection
                    // wraps to the last sibling. Example: first child of the parent at rootIndex 2
                    // selects parentCollection[2].
                    if (index < 0)
                    {
                        index = items.Count - 1;

                        if (parentCollection != null && rootIndex - 1 >= 0)
                        {
                            SelectedGridItem = parentCollection[rootIndex];
                            return true;
                        }
                    }
                }
                else
                {
                    //move down the tree
                    if (isRoot)
                    {
                        // An expanded top-level item moves into its first child. A collapsed one
                        // moves to the next sibling, or stays put when it is the last.
                        if (expanded)
                        {
                            index = 0;
                            items = selectedItem.GridItems;
                        }
                        else
                        {
                            if (rootIndex + 1 < items.Count)
                            {
                                index = rootIndex + 1;
                            }
                        }
                    }
                    else
                    {
                        ++index;
                    }

                    //move back to root of the tree
                    if (index >= items.Count)
                    {
                        index = 0;
                        rootIndex++;

                        if (parentCollection != null)
                        {
                            if (rootIndex < parentCollection.Count)
                            {
                                SelectedGridItem = parentCollection[rootIndex];
                                return true;
                            }
                            else
                            {
                                return base.ProcessCmdKey(ref msg, keyData);
                            }
                        }
                    }
                }

                // Selecting first and then focusing puts the new item's editor in focus with its
                // text selected.
                SelectedGridItem = items[index];
                SetupControlFocus(ActiveControl);

                //We are finished - return true -- dont propagate up the tree
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private Control TryFocusDropDownList(Control thisControl)
        {
            // Only direct children are searched; the first ListBox found receives focus.
            foreach (Control thisSubControl in thisControl.Controls)
            {
                if (thisSubControl is ListBox)
                {
                    thisSubControl.Focus();
                    return thisSubControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Focuses each inline editor child and calls its SelectAll, looked up on the editor's base
        /// type, when that method exists.
        /// </summary>
        private void SetupControlFocus(Control thisControl)
        {
            if (thisControl == null) return;
            foreach (Control thisSubControl in thisControl.Controls)
            {
                if (thisSubControl.GetType().ToString() == "System.Windows.Forms.PropertyGridInternal.PropertyGridView+GridViewEdit")
                {
                    MethodInfo mi = thisSubControl.GetType().BaseType.GetMethod("SelectAll");
                    thisSubControl.Focus();
                    if (mi != null)
                    {
                        mi.Invoke(thisSubControl, null);
                    }
                }
            }
        }
        #endregion
    }
}
