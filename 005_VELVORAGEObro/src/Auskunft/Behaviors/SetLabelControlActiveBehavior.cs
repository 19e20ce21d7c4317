/*
 * Keeps a DevExpress label in step with two bool properties of the AuskunftViewModel, each named
 * by a string. One property chooses between the active and inactive text and colours; the other,
 * which is optional, decides whether the label is enabled. The constructor applies the state once
 * and subscribes to PropertyChanged. After that, every change of either named property re-applies
 * colours and text. Values are read by reflection, so the names must refer to public bool
 * properties of the view model's runtime type.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Auskunft.Behaviors
{
    public class SetLabelControlActiveBehavior
    {
        readonly Color activeForeColor;
        readonly Color activeBackColor;
        readonly Color inactiveForeColor;
        readonly Color inactiveBackColor;
        readonly Color disabledForeColor;
        readonly Color disabledBackColor;
        readonly string propertyNameValue;
        readonly string propertyNameEnabled;
        readonly AuskunftViewModel viewModel;
        readonly LabelControl labelControl;
        readonly string textActive;
        readonly string textInactive;

        public SetLabelControlActiveBehavior(LabelControl labelControl, AuskunftViewModel viewModel, string textActive, string textInactive, string propertyNameValue, string propertyNameEnabled = null)
        {
            this.textInactive = textInactive;
            this.textActive = textActive;
            this.labelControl = labelControl;
            this.viewModel = viewModel;
            this.propertyNameValue = propertyNameValue;
            this.propertyNameEnabled = propertyNameEnabled;

            // The active state uses the product colour as background, with a fore colour derived
            // from it by GetReadableColor.
            activeBackColor = Constants.GEObüroColor;
            activeForeColor = activeBackColor.GetReadableColor();

            disabledForeColor = AppearanceHelper.GetDisabledColor();
            disabledBackColor = Color.Transparent;

            inactiveForeColor = AppearanceHelper.GetSystemColor(SystemColors.ControlText);
            inactiveBackColor = AppearanceHelper.GetSystemColor(SystemColors.Control);

            this.viewModel.PropertyChanged += ViewModel_PropertyChanged_SetLabelColors;
            SetFilterLabelColors();
            SetLabelText();
        }

        void ViewModel_PropertyChanged_SetLabelColors(object sender, PropertyChangedEventArgs e)
        {
            // When propertyNameEnabled is null, an event with a null PropertyName also passes this
            // check and refreshes the label.
            if (e.PropertyName != propertyNameValue && e.PropertyName != propertyNameEnabled) return;
            SetFilterLabelColors();
            SetLabelText();
        }

        void SetLabelText()
        {
            // The text follows only the value property, so a disabled label still shows textActive
            // when the value is true.
            var isFilterEnabled = IsFilterActive();
            var text = GetLabelText(isFilterEnabled);
            labelControl.Text = text;
        }

        string GetLabelText(bool isFilterEnabled)
        {
            if (isFilterEnabled == false)
            {
                return textInactive;
            }

            return textActive;
        }

        bool IsFilterActive()
        {
            return GetActiveValue(propertyNameValue);
        }

        bool IsFilterEnabled()
        {
            // Without an enabled property, the label is always enabled.
            return propertyNameEnabled == null || GetActiveValue(propertyNameEnabled);
        }

        void SetFilterLabelColors()
        {
            var active = IsFilterActive();
            var enabled = IsFilterEnabled();

            labelControl.Enabled = enabled;
            SetColors(labelControl, active, enabled);
        }

        bool GetActiveValue(string propertyName)
        {
            // For an unknown name, GetProperty returns null and this throws. A property that is
            // not a bool fails the cast.
            return (bool)viewModel.GetType().GetProperty(propertyName)
                .GetValue(viewModel);
        }

        void SetColors(LabelControl filterLabelControl, bool active, bool enabled)
        {
            var foreColor = GetForeColor(active, enabled);
            var backColor = GetBackColor(active, enabled);
            SetLabelColors(filterLabelControl, foreColor, backColor);
        }

        void SetLabelColors(LabelControl filterLabelControl, Color foreColor, Color backColor)
        {
            filterLabelControl.BackColor = backColor;
            filterLabelControl.ForeColor = foreColor;
            filterLabelControl.Appearance.BorderColor = foreColor;
            // The border takes the fore colour, so it changes with the state too.
            filterLabelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;

        }

        Color GetForeColor(bool active, bool enabled)
        {

            // Disabled wins over active. For example, active true with enabled false gives
            // disabledForeColor on a transparent background.
            if (!enabled)
            {
                return disabledForeColor;
            }

            if (!active)
            {
                return inactiveForeColor;
            }

            return activeForeColor;
        }

        Color GetBackColor(bool active, bool enabled)
        {
            if (!enabled)
            {
                return disabledBackColor;
            }

            if (!active)
            {
                return inactiveBackColor;
            }

            return activeBackColor;
        }
    }
}
