/*
 * Data-bound check and radio editors built on the DevExpress CheckEdit. Each remembers a
 * per-control default and writes it into records that DataStateDetector reports as New. The file
 * also holds a DataGrid table style and a panel that stacks its children into equal-width columns.
 * A GBCheckBox default is a CheckState given through Settings or picked from its own context menu;
 * if no binding exists yet, Settings waits for the DataBindings collection to change.
 * GBRadioButton keeps a boolean default flag per button, shares one static menu rebuilt on every
 * popup from the sibling buttons, and searches itself, its group and then its panel for a data
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Checked is exposed as object so an indeterminate box reads as DBNull.Value. defaultvalue
    /// holds the default CheckState or null, and each instance owns its own context menu.
    /// </summary>
    public class GBCheckBox : DevExpress.XtraEditors.CheckEdit, ISettings {
        private ContextMenu menu;
        /// <summary>
        /// Only a CheckState value here has any effect; null or any other type counts as no
        /// default.
        /// </summary>
        private object defaultvalue;
        private bool threeState = false;

        /// <summary>
        /// Hides the base TextAlign so a WinForms ContentAlignment is translated into the
        /// DevExpress horizontal and vertical text options. The backing field textAlign is declared
        /// further down and starts at MiddleLeft.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public new ContentAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                this.Properties.Appearance.TextOptions.HAlignment = AlignmentConverter.GetHAlignment(value);
                this.Properties.Appearance.TextOptions.VAlignment = AlignmentConverter.GetVAlignment(value);
            }
        }



        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Settings
        {
            get
            {
                return this.defaultvalue;
            }
            // The handler is always detached first, so repeated assignments never subscribe it
            // twice. With no bindings yet, a CheckState is shown at once and the handler waits to
            // apply it to the data; with bindings present it goes straight to SetDefaultValue.
            // Other values are stored but change nothing on screen.
            set
            {
                this.defaultvalue = value;
                this.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;

                if (this.defaultvalue is System.Windows.Forms.CheckState)
                {
                    if (this.DataBindings.Count == 0)
                    {
                        this.DataBindings.CollectionChanged += DataBindings_CollectionChanged;
                        this.CheckState = (System.Windows.Forms.CheckState)this.defaultvalue;
                    }
                    else
                    {
                        this.SetDefaultValue();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps listening until SetDefaultValue reports it is done, that is until the first
        /// binding has a non-null data source. A binding added before its source is set therefore
        /// does not end the wait.
        /// </summary>
        private void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (this.SetDefaultValue())
            {
                this.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
            }
        }

        /// <summary>
        /// Returns true when there is nothing more to wait for: either there is no CheckState
        /// default, or the first binding has a non-null source, whether or not the record was new.
        /// Returns false only for a CheckState default with no binding or a null source.
        /// </summary>
        private bool SetDefaultValue()
        {
            if (this.defaultvalue is System.Windows.Forms.CheckState)
            {
                if (this.DataBindings.Count > 0)
                {
                    object dataSource = this.DataBindings[0].DataSource;
                    if (dataSource != null)
                    {                        
                        //If data is new we will apply default value
                        if (new DataStateDetector().GetState(dataSource) == DataStates.New)
                        {
                            // The state is shown first so that this.Checked below already yields
                            // the value to store.
                            this.CheckState = (System.Windows.Forms.CheckState)this.defaultvalue;
                            Type type = dataSource.GetType();
                            foreach (Binding binding in this.DataBindings)
                            {
                                // Each binding member is looked up as a public property on the
                                // source object itself. When the source type has no property of
                                // that name, WriteValue pushes the control's value through the
                                // binding instead.
                                PropertyInfo prop = type.GetProperty(binding.BindingMemberInfo.BindingMember);
                                if (prop != null)
                                {
                                    // Checked is boxed: true or false for Checked or Unchecked,
                                    // DBNull.Value for Indeterminate.
                                    prop.SetValue(dataSource, this.Checked, null);
                                }
                                else
                                {
                                    binding.WriteValue();
                                }
                            }                            
                        }

                        return true;
                    }
                }
                return false;
            }
            else {
                // No CheckState default means nothing has to be applied, so the collection handler
                // may be removed.
                return true;
            }
        }

        /// <summary>
        /// Read-only view of the same field that Settings returns.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DefaultValue
        {
            get { return this.defaultvalue; }
        }

        /// <summary>
        /// Hides the boolean Checked with an object so binding can carry a three-state value.
        /// Example: Indeterminate reads as DBNull.Value, Checked as true, Unchecked as false.
        /// </summary>
        public object Checked
        {
            get
            {
                if (this.CheckState == System.Windows.Forms.CheckState.Indeterminate)
                    return DBNull.Value;
                return this.CheckState == System.Windows.Forms.CheckState.Checked;
            }
            // Any non-bool value, such as null or DBNull from the data source, falls back to the
            // stored CheckState default. Without a default it becomes Indeterminate when
            // ThreeState is on and Unchecked when it is off.
            set
            {
                if (value is bool)
                {
                    this.CheckState = ((bool)value ? CheckState.Checked : CheckState.Unchecked);
                }
                else if (this.defaultvalue is CheckState)
                {
                    this.CheckState = (CheckState)this.defaultvalue;
                }
                else
                    this.CheckState = ((ThreeState ?
                        CheckState.Indeterminate : CheckState.Unchecked));
            }
        }

        public bool UseVisualStyleBackColor
        {
            get;
            set;
        }

        /// <summary>
        /// Maps the WinForms-style switch onto the DevExpress editor. AllowGrayed enables the third
        /// state, and ValueGrayed sets the grayed edit value: null with ThreeState on, false with
        /// it off.
        /// </summary>
        public bool ThreeState
        {
            get { return this.threeState; }
            set
            {
                this.threeState = value;
                this.Properties.AllowGrayed = value;
                this.Properties.ValueGrayed = (value ? null : (object)false);
            }
        }
        
        /// <summary>
        /// Backing field for TextAlign.
        /// </summary>
        ContentAlignment textAlign = ContentAlignment.MiddleLeft;

        /// <summary>
        /// Chains to the parameterless constructor so alignment and menu are set up before the name
        /// is assigned.
        /// </summary>
        public GBCheckBox(string name)
            : this()
        {
            this.Name = name;
        }

        public GBCheckBox()
        {
            this.TextAlign = ContentAlignment.MiddleLeft;
            // Design-time instances get neither AutoSize nor the context menu.
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                AutoSize = true;
                // Both items share menuSetDefault, which tells them apart by comparing the sender
                // with the item at index 0. The captions come from MultiLang.ml.ml_string with
                // fallback texts.
                menu = new ContextMenu(new MenuItem[]{
                    new MenuItem(global::MultiLang.ml.ml_string(934, "Als Standardwert"),menuSetDefault),
                    new MenuItem(global::MultiLang.ml.ml_string(945, "Standardwert löschen"),menuSetDefault)});
                this.ContextMenu = menu;
            }
        }

        /// <summary>
        /// Acts on the control the menu was opened on, found through SourceControl. The first item
        /// stores the current CheckState as the default, and the second clears it.
        /// </summary>
        void menuSetDefault(object sender, EventArgs e)
        {
            GBCheckBox mi = menu.SourceControl as GBCheckBox;

            if (mi != null)
            {
                if (sender == menu.MenuItems[0])
                {
                    mi.defaultvalue = mi.CheckState;
                }
                else
                {
                    mi.defaultvalue = null;
                }
                // Only the first binding whose source is a DataTable is updated, because of the
                // return inside the loop.
                foreach (Binding binding in mi.DataBindings)
                {
                    if (binding.DataSource is DataTable)
                    {
                        DataTable tab = binding.DataSource as DataTable;
                        // The column default becomes true only when the new default is Checked.
                        // Example: a stored Unchecked, Indeterminate or cleared (null) default all
                        // give false.
                        tab.Columns[binding.BindingMemberInfo.BindingMember].DefaultValue = System.Windows.Forms.CheckState.Checked.Equals(mi.defaultvalue);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Table style for a WinForms DataGrid with a 20-pixel row header and the system highlight
    /// colours for selection.
    /// </summary>
    public class GBDataGridTableStyle : DataGridTableStyle {

        /// <summary>
        /// P/Invoke into the Windows theme API, reporting whether visual styles apply to the
        /// application.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("uxtheme.dll")]
        public extern static bool IsAppThemed();

        public GBDataGridTableStyle() {
            RowHeaderWidth = 20;
            OperatingSystem os = Environment.OSVersion;
            // The version tests short-circuit, so uxtheme.dll is called only when both major is at
            // least 5 and minor is at least 1. Example: 5.1 with theming keeps the default line
            // colour, while 5.0 gets ControlDark.
            if (os.Version.Major < 5 || os.Version.Minor < 1 || !IsAppThemed()) {
                this.GridLineColor = SystemColors.ControlDark;
            }
            SelectionBackColor = SystemColors.Highlight;
            SelectionForeColor = SystemColors.HighlightText;
        }
    }

    /// <summary>
    /// Lays out its children top to bottom, starts a new column when the next child would pass the
    /// panel's bottom edge, then gives every column the same width.
    /// </summary>
    public class GBSpaltenPanel : Panel
    {
        /// <summary>Rechnet die Breite neu berechnet</summary>
        protected override void OnResize(EventArgs e)
        {
            // Suspending layout keeps the many Top, Left and Width changes from each triggering a
            // layout pass.
            this.SuspendLayout();

            // Spacing used between and around controls in every formula below; at 0 the controls
            // touch.
            int gap = 0;
            int top = 0, column = 1;
            foreach (Control con in this.Controls)
            {
                // The top != 0 test always places the first control of a column there, even if it
                // is taller than the panel, so each column holds at least one control.
                if (top != 0 && top + gap + con.Height > this.Height)
                {
                    top = 0;
                    column++;
                }
                con.Top = top + gap;
                top = con.Top + con.Height;
            }

            // Example: a 300-pixel-wide panel with three columns and gap 0 gives every control
            // (300 - 4 * 0) / 3 = 100 pixels.
            int width = (this.Width - (column + 1) * gap) / column;
            int left = gap;
            bool firstColumn = true;
            foreach (Control con in this.Controls)
            {
                // A control whose Top equals gap starts a column, as set by the first loop; each
                // such control except the very first moves left one column width further.
                if (!firstColumn && con.Top == gap)
                    left += width + gap;
                firstColumn = false;

                con.Left = left;
                con.Width = width;
            }

            this.ResumeLayout();

            base.OnResize(e);
        }
    }

    /// <summary>
    /// Radio option drawn by CheckEdit. defaultButton marks the button to select on new records,
    /// and is edited through one context menu shared by all instances.
    /// </summary>
    public class GBRadioButton : DevExpress.XtraEditors.CheckEdit, ISettings {
        private static ContextMenu menu;
        private bool defaultButton = false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public object Settings {
            get {
                return this.defaultButton;
            }
            // Only bool values are accepted. Setting true on an unchecked button applies it at
            // once through SetDefaultValue, while false just clears the flag and leaves the
            // current check.
            set {
                if (value is bool) {
                    this.defaultButton = (bool)value;
                    if (this.defaultButton && !this.Checked) {
                        this.SetDefaultValue();
                    }
                }
            }
        }



        private void SetCheckedStatus() {
            if (defaultButton && !this.Checked) {
                this.Checked = true;
            }
        }

        /// <summary>
        /// With a data source and a New record, the button is checked and its value pushed into
        /// each of its own bindings. With no data source anywhere, the button is only checked. A
        /// record in any other state is left alone.
        /// </summary>
        private void SetDefaultValue() {
            object dataSource = GetDataSource();
            if (dataSource != null) {
                //If data is new we will apply default value
                if (new DataStateDetector().GetState(dataSource) == DataStates.New) {
                    SetCheckedStatus();
                    if (dataSource != null) {
                        Type type = dataSource.GetType();
                        // If the source was found on a sibling and this button has no bindings,
                        // the loop does nothing and only the on-screen state changes.
                        foreach (Binding binding in this.DataBindings) {
                            PropertyInfo prop = type.GetProperty(binding.BindingMemberInfo.BindingMember);
                            if (prop != null) {
                                prop.SetValue(dataSource, this.Checked, null);
                            }
                            else {
                                binding.WriteValue();
                            }
                        }
                    }
                }
            }
            else {
                SetCheckedStatus();
            }
        }

        /// <summary>
        /// Search order: this button's first binding, then GBRadioButton siblings with the same
        /// RadioGroupIndex, then any other control on the same parent. The first non-null source
        /// wins.
        /// </summary>
        private object GetDataSource() {
            //this control
            object dataSource = GetDataSource(this);
            if (this.Parent != null) {
                if (dataSource == null) {
                    //Other RadioButton Group
                    foreach (Control control in this.Parent.Controls) {
                        GBRadioButton rb = control as GBRadioButton;
                        if (rb != null && rb != this && rb.Properties.RadioGroupIndex == this.Properties.RadioGroupIndex) {
                            dataSource = GetDataSource(rb);
                        }
                        if (dataSource != null) {
                            break;
                        }
                    }
                }
                //Other control in same panel
                if (dataSource == null) {
                    foreach (Control control in this.Parent.Controls) {
                        if (control != this) {
                            dataSource = GetDataSource(control);
                        }
                        if (dataSource != null) {
                            break;
                        }
                    }
                }
            }
            return dataSource;
        }

        /// <summary>
        /// Only the first binding of a control is considered.
        /// </summary>
        private object GetDataSource(Control control) {
            if (control.DataBindings.Count > 0) {
                return control.DataBindings[0].DataSource;
            }
            return null;
        }

        /// <summary>
        /// The shared menu is created once and refilled on each Popup, so it lists the buttons of
        /// whichever panel was right-clicked.
        /// </summary>
        static GBRadioButton() {
            menu = new ContextMenu();
            menu.Popup += ContextMenu_Popup;
        }

        public GBRadioButton(string name)
            : this() {
            this.Name = name;
        }            
        
        /// <summary>
        /// When false, focus entering the button skips the base OnEnter, and OnTabStopChanged keeps
        /// the button reachable by Tab.
        /// </summary>
        [DefaultValue(true)]
        public bool CheckedByFocus { get; set; } = true;

        public GBRadioButton() {
            if (!System.Windows.Forms.Designer.DesignMode) {
                this.ContextMenu = menu;
                this.AutoSize = true;
            }
            this.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            // With index 0, every GBRadioButton on a parent falls into one group unless the index
            // is changed afterwards.
            this.Properties.RadioGroupIndex = 0;
        }

        protected override void OnEnter(EventArgs e) {
            if (this.CheckedByFocus) {
                base.OnEnter(e);
            }
        }

        protected override void OnTabStopChanged(EventArgs e) {
            //Reset tabstop to enabled if its disabled, because content is changed by keyboard
            if (!this.CheckedByFocus) {
                // Only a switch to false is undone. The base event is not raised while
                // CheckedByFocus is off.
                if (!this.TabStop) {
                    this.TabStop = true;
                }
            }
            else {
                base.OnTabStopChanged(e);
            }
        }

        public override string Text {
            get {
                return base.Text;
            }
            // Adds a leading ampersand unless the text already contains one, giving the label a
            // mnemonic. Example: "Yes" becomes "&Yes", while "N&o" stays as it is.
            set {
                string content = value;
                if (content.IndexOf("&") == -1) {
                    content = "&" + content;
                }
                base.Text = content;
            }
        }

        /// <summary>Einfügung beim Rechtsklick</summary>
        static void ContextMenu_Popup(object sender, EventArgs e) {
            menu.MenuItems.Clear();
            AddMenuItems();
        }

        /// <summary>Füllt das Contextmenu mit den MenuItems</summary>
        private static void AddMenuItems() {
            // Lists the right-clicked button's GBRadioButton siblings in tab order. Each menu item
            // carries its button as user object and is ticked when that button is the default.
            List<GBRadioButton> list = (menu.SourceControl as GBRadioButton).Parent.Controls
                                        .OfType<GBRadioButton>()
                                        .OrderBy(button => button.TabIndex)
                                        .ToList();
            foreach (GBRadioButton rb in list) {
                MenuItem item = new Components.UserObjectMenuItem(rb);
                item.Text = rb.Text;
                object chk = rb.defaultButton;
                if (chk is bool) {
                    item.Checked = (bool)chk;
                }
                item.Click += item_Click;
                menu.MenuItems.Add(item);
            }
        }

        /// <summary>Klick auf einen Menupunkt</summary>
        static void item_Click(object sender, EventArgs e) {
            // Clicking the current default switches it off: every listed button loses its flag and
            // nothing is reselected. Clicking any other button makes it the only default and also
            // checks it on screen.
            Components.UserObjectMenuItem item = (Components.UserObjectMenuItem)sender;
            GBRadioButton rb = (GBRadioButton)item.GetUserObject();
            // The old flag is captured before the loop below clears every flag.
            bool oldValue = true.Equals(rb.defaultButton);

            // Clears only the buttons listed in the menu, which are the siblings on the same
            // parent.
            foreach (Components.UserObjectMenuItem i in menu.MenuItems) {
                GBRadioButton gb = (GBRadioButton)i.GetUserObject();
                gb.defaultButton = false;
            }
            if (!oldValue) {
                //select the state
                item.Checked = true;
                rb.defaultButton = true;
                rb.Checked = true;
            }
        }
    }
}
