/*
 * Makes the date edit's Today button close the popup and set day 1 of the current month and year
 * instead of today's date.
 */
using DevExpress.XtraEditors;
using System;

namespace VELVORA.Core.Forms.Initializer {
    public class DateEditSetCurrentMonthOnTodayInitializer {

        public DateEditSetCurrentMonthOnTodayInitializer(DateEdit edit) {
            edit.Properties.TodayClick += (s, e) => {
                edit.CancelPopup();
                edit.EditValue = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            };
        }
    }
}
