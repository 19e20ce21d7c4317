/*
 * Opens a calendar dialog over the active form for a Vorgangsart item's Kalender value. The
 * dialog's XML is written back to the item only when the dialog ends with OK; otherwise the item
 * stays unchanged.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Services
{
    public class KalenderDialogService : IKalenderDialogService
    {
        public void Show(IVorgangsartItem vorgangsartItem)
        {
            using (KalenderForm tcd = new KalenderForm(vorgangsartItem.Kalender))
            {
                tcd.ShowDialog(Form.ActiveForm);

                if (tcd.DialogResult == DialogResult.OK)
                {
                    vorgangsartItem.Kalender = tcd.GetXML();
                }
            }
        }
    }
}
