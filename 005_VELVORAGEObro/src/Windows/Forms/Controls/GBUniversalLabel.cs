/*
 * Lets the user store the current value of a linked editor as a default, or clear it, through the
 * label's context menu. The value is kept in defaultvalue, exposed through ISettings.Settings, and
 * copied into DefaultValue of the bound DataTable column, so new rows start with it. Assigning
 * Settings applies the value to the editor at once if it already has a data binding. If it has
 * none yet, the label waits on DataBindings.CollectionChanged until one appears. Values are read
 * from and written to the editor by reflection, through the property named in each binding.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBUniversalLabel : GBLabel, ISettings
    {
        /// <summary>
        /// One menu per label; it is attached only when the linked editor is not a GBCheckBox.
        /// </summary>
        ContextMenu menu;
        object defaultvalue;
        Control settingsControl;

        public GBUniversalLabel()
        {
            menu = new ContextMenu(
                new MenuItem[] {
                new MenuItem(ml.ml_string(934,"Als Standardwert"), menuSetDefault),
                new MenuItem(ml.ml_string(945,"Standardwert löschen"), menuRemoveDefaultValue),
                });
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object Settings
        {
            get { return defaultvalue; }
            set { 
                // SettingsControl must be set before Settings, because the value is applied to
                // that control immediately.
                defaultvalue = value;
                this.SetDefaultValueTo(SettingsControl, value);
            }
        }

        private void SetDefaultValueTo(Control control, object value)
        {
            // The handler is always removed first, so repeated assignments never subscribe it
            // twice.
            control.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
            if (value != null) {
                // An editor without bindings defers the value until a binding is added; an editor
                // with bindings gets it right away.
                if (control.DataBindings.Count == 0) {
                    control.DataBindings.CollectionChanged += DataBindings_CollectionChanged;
                }
                else {
                    this.SetValueTo(this.SettingsControl, this.DefaultValue);
                }
            }
        }

        void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // The handler unsubscribes only once SetValueTo reports completion; without a binding
            // or a data source it keeps waiting.
            if (this.SetValueTo(this.SettingsControl, this.DefaultValue)) {
                var control = (Control)sender;
                control.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
            }
        }

        private bool SetValueTo(Control control, object value)
        {
            // Returns true for a null value or when a data source exists, even if nothing was
            // written. The value is written only while the source's state is Unchanged, so a
            // record that has already been edited keeps its edits.
            if (value != null) {
                if (control.DataBindings.Count > 0) {
                    var source = control.DataBindings[0].DataSource;
                    if (source != null) {
                        var state = new DataStateDetector().GetState(source);
                        if (state == VELVORA.Core.Contracts.Data.DataStates.Unchanged) {
                            SetValueToControl(control, value);
                            SetValueToDataSource(source, control, value);
                            SetDefaultValuesForDataTable(this);
                        }
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        private void SetValueToDataSource(object dataSource, Control control, object value)
        {
            var sourceType = dataSource.GetType();
            foreach (Binding load in control.DataBindings) {
                // For each binding, the source type is searched for a property named after the
                // binding member; bindings without such a property are skipped.
                var p = sourceType.GetProperty(load.BindingMemberInfo.BindingMember);
                if (p != null) {
                    p.SetValue(dataSource, value, null);
                }
            }
        }

        private void SetValueToControl(Control control, object value)
        {
            var controlType = control.GetType();
            foreach (Binding bind in control.DataBindings) {
                // The editor must have a public property with the binding's property name, because
                // First throws otherwise. WriteValue then pushes the new value through the
                // binding.
                var loadProperty = controlType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == bind.PropertyName).First();
                loadProperty.SetValue(control, value, new object[] { });

                bind.WriteValue();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object DefaultValue
        {
            get
            {
                return defaultvalue;
            }
        }

        public Control SettingsControl
        {
            get
            {
                return settingsControl;
            }
            set
            {
                settingsControl = value;
                if (value is GBCheckBox) {
                    this.ContextMenu = null;
                }
                else {
                    this.ContextMenu = menu;
                }
            }
        }

        private static object GetValueFromControl(Control control)
        {
            // Reads only the first binding's property; an editor without bindings yields null.
            if (control.DataBindings.Count > 0) {
                var controlType = control.GetType();
                foreach (Binding bind in control.DataBindings) {
                    var loadProperty = controlType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == bind.PropertyName).First();
                    return loadProperty.GetValue(control, new object[] { });
                }
            }
            return null;
        }

        private void menuRemoveDefaultValue(object sender, EventArgs e)
        {
            // SourceControl identifies the label whose menu was opened, since one handler serves
            // every label.
            GBUniversalLabel cb = menu.SourceControl as GBUniversalLabel;
            if (cb != null) {
                cb.defaultvalue = null;
                SetDefaultValuesForDataTable(cb);
            }
        }

        private void menuSetDefault(object sender, EventArgs e)
        {
            GBUniversalLabel cb = menu.SourceControl as GBUniversalLabel;
            if (cb != null) {
                cb.defaultvalue = GetValueFromControl(cb.SettingsControl);
                SetDefaultValuesForDataTable(cb);
            }
        }

        private static void SetDefaultValuesForDataTable(GBUniversalLabel cb)
        {
            // Only the first binding whose source is a DataTable is updated. Clearing writes null
            // as that column's default.
            foreach (Binding b in cb.settingsControl.DataBindings) {
                var table = b.DataSource as DataTable;
                if (table != null) {
                    table.Columns[b.BindingMemberInfo.BindingMember].DefaultValue = cb.defaultvalue;
                    break;
                }
            }
        }
    }
}
