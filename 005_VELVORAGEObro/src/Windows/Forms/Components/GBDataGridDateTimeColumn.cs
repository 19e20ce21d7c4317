/*
 * Makes a date grid column whose editor is a GBDateTimePicker; setting Format also sets the
 * picker's CustomFormat, so the cell and its editor use one pattern.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class GBDataGridDateTimeColumn : DataGridDateTimeColumn {
        public GBDataGridDateTimeColumn()
            : base(new GBDateTimePicker()) {
        }

        public override string Format {
            set {
                base.Format = value;
                ((GBDateTimePicker)Control).CustomFormat = value;
            }
        }
    }
}
