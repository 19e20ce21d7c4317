/*
 * Sets the date edit's mask to DateTimeAdvancingCaret. The caret then moves to the next date part
 * once one part is filled, so dates can be typed without separators.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

namespace VELVORA.Core.Forms.Initializer {
    public class DateEditNoSeperatorInputInitializer {

        public DateEditNoSeperatorInputInitializer(DateEdit dateEdit) {
            dateEdit.Properties.Mask.MaskType = MaskType.DateTimeAdvancingCaret;
        }
    }
}
