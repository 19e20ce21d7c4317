using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.ManagementCockpit.Initializer;

namespace VELVORA.GEObüro.ManagementCockpit.Forms
{
    /// <summary>
    /// The content of the period picker: the predefined ranges and, for a custom range, its first
    /// and last day.
    /// </summary>
    public class DateRangePanel : XtraUserControl
    {
        private readonly DateRangeController controller;
        private readonly RadioGroup radioGroup = new RadioGroup { Dock = DockStyle.Fill };
        private readonly DateEdit dateEditVon = new DateEdit { Dock = DockStyle.Top };
        private readonly DateEdit dateEditBis = new DateEdit { Dock = DockStyle.Top };

        public DateRangePanel(DateRangeController controller)
        {
            this.controller = controller;
            Size = new Size(220, 200);
            Controls.Add(radioGroup);
            Controls.Add(dateEditBis);
            Controls.Add(dateEditVon);

            new RadioGroupInitializer(radioGroup);
            new BindSelectedRangeToRadioButtonInitializer(radioGroup, controller);

            dateEditVon.DateTime = controller.Von;
            dateEditBis.DateTime = controller.Bis;
            dateEditVon.EditValueChanged += SetCustomRange;
            dateEditBis.EditValueChanged += SetCustomRange;
            controller.PropertyChanged += (s, e) => ShowRange();
            ShowRange();
        }

        /// <summary>
        /// The day fields take input only while the custom range is chosen; otherwise they show
        /// the bounds of the chosen range.
        /// </summary>
        private void ShowRange()
        {
            var custom = controller.SelectedRange == DateRangeController.DateRange.Custom;
            dateEditVon.Enabled = dateEditBis.Enabled = custom;
            if (!custom)
            {
                dateEditVon.DateTime = controller.Von;
                dateEditBis.DateTime = controller.Bis;
            }
        }

        private void SetCustomRange(object sender, EventArgs e)
        {
            if (controller.SelectedRange == DateRangeController.DateRange.Custom)
                controller.SetDateRange(dateEditVon.DateTime, dateEditBis.DateTime, DateRangeController.DateRange.Custom);
        }
    }
}
