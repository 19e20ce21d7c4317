/*
 * Gives a DevExpress TextEdit the same stored default text as the TextBox controller, persisting
 * it as a TextBoxSettings so both controllers share one settings type. Instead of replacing the
 * menu, it keeps three menu items and appends them to the editor's built-in menu just before it
 * opens. Saving, removing and loading the default all go through SaveDefaultValue, which here
 * refreshes only the enabled state and sets no tooltips. RestoreSettings writes the default into
 * the text and via reflection into the bound object when no binding exists yet or the bound record
 * is new, deferring the data write until the first DataBindings change if unbound.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Components;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using MultiLang;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Class to handle automatic TextEdit settings
    /// </summary>
    public class TextEditSettingsController :
        AutoControlSettings
    {
        private DXMenuItem ItemSaveDefault;
        private DXMenuItem ItemSetDefault;
        private DXMenuItem ItemRemoveDefault;

        private readonly TextEdit edit;
        private string defaultValue;

        /// <summary>
        /// Initializes a new instance of TextEditSettingsController class
        /// </summary>
        /// <param name="edit">TextEdit</param>
        /// <param name="ident">Identification</param>
        public TextEditSettingsController(TextEdit edit, string ident)
        {
            this.edit = edit;
            Ident = ident;
            ItemSaveDefault = new DXMenuItem(ml.ml_string(1033, "Als Standardwert festlegen"), ItemSaveDefault_Click);
            ItemSetDefault = new DXMenuItem(ml.ml_string(1034, "Standardwert einfügen"), ItemSetDefault_Click);
            ItemRemoveDefault = new DXMenuItem(ml.ml_string(1035, "Standardwert löschen"), ItemRemoveDefault_Click);
            PropertyChanged += TextBoxSettingsController_PropertyChanged;
            // The items already exist and are added to the editor's menu each time it is shown.
            edit.Properties.BeforeShowMenu += Properties_BeforeShowMenu;
        }

        private void Properties_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            // A separator is drawn above the added items only when the editor's menu already holds
            // entries of its own.
            ItemSaveDefault.BeginGroup = ((DXSubMenuItem)e.Menu).Items.Count > 0;
            ((DXSubMenuItem)e.Menu).Items.Add(ItemSaveDefault);
            ((DXSubMenuItem)e.Menu).Items.Add(ItemSetDefault);
            ((DXSubMenuItem)e.Menu).Items.Add(ItemRemoveDefault);
            // Refreshed at every opening so the items match defaultValue even if nothing has saved
            // or loaded a default yet.
            EnableDefaultValue();
        }

        private void ItemSetDefault_Click(object sender, EventArgs e)
        {
            // Inserting reuses RestoreSettings, so the new-record check and the data write apply
            // here too.
            RestoreSettings();
        }

        private void TextBoxSettingsController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (controlSettings is not null && e.PropertyName == this.GetPropertyName(() => ControlSettings))
            {
                // The cast assumes the loaded settings are a TextBoxSettings, matching what
                // GetControlSettings produces.
                SaveDefaultValue(((TextBoxSettings)controlSettings).DefaultValue);
            }
        }

        private void EnableDefaultValue()
        {
            ItemRemoveDefault.Enabled = defaultValue is not null;
            ItemSetDefault.Enabled = ItemRemoveDefault.Enabled;
        }

        private void ItemRemoveDefault_Click(object sender, EventArgs e)
        {
            SaveDefaultValue(null);
        }

        private void ItemSaveDefault_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Restores the default value
        /// </summary>
        public void ResetDefaultValue()
        {
            // Sets only the editor text, with no state check and no write into bound data.
            edit.Text = defaultValue;
        }

        /// <summary>
        /// Saves the settings
        /// </summary>
        public override void SaveSettings()
        {
            SaveDefaultValue(edit.Text);
        }

        private void SaveDefaultValue(string text)
        {
            defaultValue = text;
            EnableDefaultValue();
        }

        /// <summary>
        /// Restores the settings
        /// </summary>
        public override void RestoreSettings()
        {
            // The count check comes first so IsBoundToDataWithNewState, which indexes the first
            // binding without a guard, is never reached for an unbound editor.
            if ((edit.DataBindings.Count == 0 || IsBoundToDataWithNewState()) && defaultValue is not null)
            {
                edit.Text = defaultValue;

                if (edit.DataBindings.Count == 0)
                {
                    edit.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
                    // Removing before adding avoids a duplicate handler when this runs more than
                    // once before a binding appears.
                    edit.DataBindings.CollectionChanged += DataBindings_CollectionChanged;
                }
                else
                {
                    SetDefaultValue();
                }
            }
        }

        private void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Unsubscribing first limits the write to the first change in the bindings.
            edit.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
            SetDefaultValue();
        }

        private void SetDefaultValue()
        {
            // All bindings are resolved against the first binding's data source type; for a
            // decimal? member the default text is converted to decimal under the current culture,
            // and unparsable text throws.
            object dataSource = edit.DataBindings[0].DataSource;
            Type type = dataSource.GetType();

            foreach (Binding binding in edit.DataBindings)
            {
                var prop = type.GetProperty(binding.BindingMemberInfo.BindingMember);
                prop.SetValue(dataSource, Convert.ChangeType(defaultValue, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
            }
        }

        private bool IsBoundToDataWithNewState()
        {
            // Only the first binding's data source decides the state; callers must make sure a
            // binding exists.
            DataStateDetector stateDetector = new();
            object dataSource = edit.DataBindings[0].DataSource;
            return stateDetector.GetState(dataSource) == DataStates.New;
        }

        /// <summary>
        /// Gets the control's settings
        /// </summary>
        /// <returns>Settings</returns>
        protected override ControlSettings GetControlSettings()
        {
            return defaultValue is null ? null : new TextBoxSettings() { DefaultValue = defaultValue };
        }
    }
}
