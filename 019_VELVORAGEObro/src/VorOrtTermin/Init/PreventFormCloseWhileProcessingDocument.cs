/*
 * Cancels every attempt to close the Ladungen form while the view model's ProcessinPrinting is
 * true, that is, during print or preview.
 */
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class PreventFormCloseWhileProcessingDocument
    {
        public PreventFormCloseWhileProcessingDocument(Windows.Forms.LadungenForm form,LadungenViewModel viewModel)
        {
            form.FormClosing += (_,e) => e.Cancel = viewModel.ProcessinPrinting;
        }
    }
}
