/*
 * Base wizard step with a colored title panel, public flags defaulting to true and virtual Save
 * and Accept hooks that succeed unless overridden.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class WizardStep : GBControl
    {
        public string SchrittName { get { return Schrittname.Text; } }
      
        public bool SupportsAccept = true;
        public bool SupportsPrev = true;
        public bool ShowButtons = true;

        public WizardStep()
        {
            InitializeComponent();
            // The green from GEObüroMain is applied only outside the designer, and the panel
            // copies the label's color.
            if (DesignMode == false)
            {
                Schrittname.BackColor = GEObüroMain.GBGreenColor;
                panel2.BackColor = Schrittname.BackColor;
            }
        }

        public virtual bool Save()
        {
            return true;
        }

        public virtual bool Accept()
        {
            return true;
        }
    }
}
