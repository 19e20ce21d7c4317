/*
 * Keeps a radio group and the controller's SelectedRange in two-way sync. Choosing a radio item
 * writes its value to the controller, and a PropertyChanged for SelectedRange moves the selection
 * to the item holding that value. The initial sync runs before the handlers are attached, so it
 * does not write back to the controller.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Components;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class BindSelectedRangeToRadioButtonInitializer
    {
        private readonly DateRangeController controller;
        private readonly RadioGroup radioGroup;
        private readonly string selectedRangePropertyName;

        public BindSelectedRangeToRadioButtonInitializer(RadioGroup radioGroup, DateRangeController controller)
        {
            this.controller = controller;
            this.radioGroup = radioGroup;
            // The property name is resolved once, so each PropertyChanged can be filtered by a
            // string comparison.
            selectedRangePropertyName = this.controller.GetPropertyName(() => this.controller.SelectedRange);
            RefreshSelectedRange();
            AddCheckedChangedEventHandling();
        }
        private void AddCheckedChangedEventHandling()
        {
            radioGroup.SelectedIndexChanged += (object sender, EventArgs args) =>
            {
                // Index -1 means nothing is selected and is ignored. Item values must be DateRange
                // values, or the cast throws.
                if (radioGroup.SelectedIndex < 0)
                    return;
                controller.SelectedRange = (DateRangeController.DateRange)radioGroup.Properties.Items[radioGroup.SelectedIndex].Value;
            };
            controller.PropertyChanged += (object sender, PropertyChangedEventArgs args) =>
            {
                if (args.PropertyName == selectedRangePropertyName)
                    RefreshSelectedRange();
            };
        }
        private void RefreshSelectedRange()
        {
            var item = radioGroup.Properties.Items.GetItemByValue(controller.SelectedRange);
            radioGroup.SelectedIndex = radioGroup.Properties.Items.IndexOf(item);
        }
    }
}
