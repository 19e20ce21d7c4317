/*
 * Adapts a BaseComboBox to IControlProvider<int?> by exposing its selected value as a nullable int
 * and raising EditChanged whenever that value changes.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms
{
    public class ComboBoxProvider : IControlProvider<int?>
    {
        private readonly BaseComboBox comboBox;

        public Control Control => comboBox;

        public int? Value
        {
            // A selected value that is not an int reads as null.
            get => comboBox.SelectedValue as int?;

            set => comboBox.SelectedValue = value;
        }

        public event EventHandler EditChanged;

        public ComboBoxProvider(BaseComboBox comboBox)
        {
            this.comboBox = comboBox;
            this.comboBox.SelectedValueChanged += (sender, e) => OnEditChanged();
        }

        public bool IsValid()
        {
            // Null and any negative value count as invalid; 0 and above are valid.
            return Value.HasValue && Value > -1;
        }

        protected virtual void OnEditChanged()
        {
            EditChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
