/*
 * Keeps a per-control default text for a WinForms TextBox and lets the user manage it through a
 * context menu that replaces the box's own, with cut, copy, paste and clear plus save, insert and
 * remove default items. The default lives in defaultValue, where null means none, and
 * SaveDefaultValue is the one path that changes it and refreshes the items' enabled state and
 * tooltips. GetControlSettings packs the value into a TextBoxSettings, and a PropertyChanged
 * notification for ControlSettings copies a loaded value back. RestoreSettings writes the default
 * into the text and, through reflection, into the bound data object, but only while that object is
 * new or no binding exists yet, in which case the data write waits for the first DataBindings
 * change.
 */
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
    /// Class to save TextBox settings
    /// </summary>
    [Serializable]
    public class TextBoxSettings :
        ControlSettings
    {
        /// <summary>
        /// Gets or sets the default value
        /// </summary>
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// Class to handle automatic TextBox settings
    /// </summary>
    public class TextBoxSettingsController :
        AutoControlSettings
    {
        /// <summary>
        /// Kept as fields so later saves and removals can switch their Enabled state and tooltips.
        /// </summary>
        private ToolStripItem ItemRemoveDefault;
        private ToolStripItem ItemSaveDefault;
        private ToolStripItem ItemSetDefault;

        private readonly TextBox textBox;
        /// <summary>
        /// Null means no default is set: insert and remove are disabled, the tooltips are cleared
        /// and GetControlSettings returns null.
        /// </summary>
        private string defaultValue;

        /// <summary>
        /// Initializes a new instance of TextBoxSettingsController class
        /// </summary>
        /// <param name="textBox">TextBox</param>
        /// <param name="ident">Identification</param>
        public TextBoxSettingsController(TextBox textBox, string ident)
        {
            this.textBox = textBox;
            Ident = ident;
            // The menu is built before subscribing to PropertyChanged because SaveDefaultValue
            // touches the menu items, which would still be null otherwise.
            CreateContextMenu();
            PropertyChanged += TextBoxSettingsController_PropertyChanged;
        }

        private void CreateContextMenu()
        {
            ContextMenuStrip ContextMenuStripExt = new();
            ContextMenuStripExt.Items.Add(ml.ml_string(15, "Ausschneiden")).Click += Cut;
            ContextMenuStripExt.Items.Add(ml.ml_string(16, "Kopieren")).Click += Copy;
            ContextMenuStripExt.Items.Add(ml.ml_string(17, "Einfügen")).Click += Paste;
            ContextMenuStripExt.Items.Add(ml.ml_string(19, "Löschen")).Click += Delete;
            // A "-" text yields a separator between the edit commands and the default-value
            // commands.
            ContextMenuStripExt.Items.Add("-");
            ItemSaveDefault = ContextMenuStripExt.Items.Add(ml.ml_string(1033, "Als Standardwert festlegen"));
            ItemSetDefault = ContextMenuStripExt.Items.Add(ml.ml_string(1034, "Standardwert einfügen"));
            ItemRemoveDefault = ContextMenuStripExt.Items.Add(ml.ml_string(1035, "Standardwert löschen"));
            ItemSaveDefault.Click += ItemSaveDefault_Click;
            ItemRemoveDefault.Click += ItemRemoveDefault_Click;
            ItemSetDefault.Click += ItemSetDefault_Click;
            textBox.ContextMenuStrip = ContextMenuStripExt;
            // Starts with insert and remove disabled, since no default has been loaded yet.
            EnableDefaultValue();
        }

        private void ItemSetDefault_Click(object sender, EventArgs e)
        {
            // Inserting goes through RestoreSettings, so the same new-record check applies and the
            // value is also written into the bound data.
            RestoreSettings();
        }

        private void TextBoxSettingsController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (controlSettings is not null && e.PropertyName == this.GetPropertyName(() => ControlSettings))
            {
                // The cast assumes the stored settings are a TextBoxSettings; any other
                // ControlSettings type throws here.
                SaveDefaultValue(((TextBoxSettings)controlSettings).DefaultValue);
            }
        }

        private void SetDefaultValueTooltip()
        {
            // For example a default of "A1" shows the localized prefix followed by "A1"; with no
            // default the tooltip is cleared.
            ItemRemoveDefault.ToolTipText = defaultValue is not null ? ml.ml_string(1036, "Vorbelegung: ") + defaultValue : null;
            ItemSetDefault.ToolTipText = ItemRemoveDefault.ToolTipText;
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
            textBox.Text = defaultValue;
        }

        private void Cut(object sender, EventArgs e)
        {
            textBox.Cut();
        }

        private void Copy(object sender, EventArgs e)
        {
            textBox.Copy();
        }

        private void Paste(object sender, EventArgs e)
        {
            textBox.Paste();
        }

        private void Delete(object sender, EventArgs e)
        {
            textBox.Clear();
        }

        /// <summary>
        /// Saves the settings
        /// </summary>
        public override void SaveSettings()
        {
            // An empty box stores an empty string, which is not null, so it counts as a default
            // and keeps insert and remove enabled.
            SaveDefaultValue(textBox.Text);
        }

        private void SaveDefaultValue(string text)
        {
            defaultValue = text;
            EnableDefaultValue();
            SetDefaultValueTooltip();
        }

        /// <summary>
        /// Restores the settings
        /// </summary>
        public override void RestoreSettings()
        {
            if (IsBoundToDataWithNewState() && defaultValue is not null)
            {
                textBox.Text = defaultValue;

                if (textBox.DataBindings.Count == 0)
                {
                    // Removing before adding keeps a single subscription when RestoreSettings runs
                    // several times before a binding appears.
                    textBox.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
                    textBox.DataBindings.CollectionChanged += DataBindings_CollectionChanged;
                }
                else
                {
                    SetDefaultValue();
                }
            }
        }

        private void DataBindings_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Unsubscribes first so only the first change to the bindings triggers the data write.
            textBox.DataBindings.CollectionChanged -= DataBindings_CollectionChanged;
            SetDefaultValue();
        }

        private void SetDefaultValue()
        {
            // Every binding's member is looked up on the first binding's data source, so all
            // bindings are expected to share one object.
            object dataSource = textBox.DataBindings[0].DataSource;
            Type type = dataSource.GetType();

            foreach (Binding binding in textBox.DataBindings)
            {
                var prop = type.GetProperty(binding.BindingMemberInfo.BindingMember);
                // Nullable types are unwrapped before converting; for an int? member a default of
                // "5" becomes the int 5, while text that cannot be parsed makes Convert.ChangeType
                // throw.
                prop.SetValue(dataSource, Convert.ChangeType(defaultValue, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
            }
        }

        private bool IsBoundToDataWithNewState()
        {
            // Without bindings the state is unknown yet; the write is deferred in RestoreSettings.
            if (textBox.DataBindings.Count == 0)
            {
                return true;
            }
            // Only the first binding's data source decides whether the record counts as new.
            DataStateDetector stateDetector = new();
            object dataSource = textBox.DataBindings[0].DataSource;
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
