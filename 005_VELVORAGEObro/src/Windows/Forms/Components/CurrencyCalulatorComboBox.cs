using System.Windows.Forms;

using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public abstract partial class CurrencyCalulatorComboBox : DevExpress.XtraEditors.ComboBoxEdit
    {

    }
}
