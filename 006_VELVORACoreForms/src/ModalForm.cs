/*
 * Base form that, outside the Windows Forms designer, calls SetModal and opens centred on its
 * parent.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public partial class ModalForm: VELVORAForm
    {
        public ModalForm()
        {
            InitializeComponent();
            
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                SetModal();
                this.StartPosition = FormStartPosition.CenterParent;
            }
        }
    }
}
