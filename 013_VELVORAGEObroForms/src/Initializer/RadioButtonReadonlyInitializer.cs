/*
 * Enables the passed controls only while the CheckEdit is checked. The state is applied once at
 * construction and again on every CheckedChanged, so unchecking disables them all.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer
{
    public class RadioButtonReadonlyInitializer
    {
        private CheckEdit radioButtonControl;
        private Control[] enablingControls;

        public RadioButtonReadonlyInitializer(CheckEdit radioButtonControl, params Control[] enablingControls)
        {
            this.radioButtonControl = radioButtonControl;
            this.enablingControls = enablingControls;

            this.EnableControls();

            this.radioButtonControl.CheckedChanged += (_, __) => this.EnableControls();
        }

        private void EnableControls()
        {
            foreach (Control item in this.enablingControls)
            {
                item.Enabled = this.radioButtonControl.Checked;
            }
        }
    }
}
