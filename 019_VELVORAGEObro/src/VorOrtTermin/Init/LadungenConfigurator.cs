/*
 * Constructing this class requires one instance of each Ladungen setup helper. The constructor
 * body is empty, so all wiring happens inside those helpers' own constructors.
 */
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenConfigurator
    {
        public LadungenConfigurator(LadungenPolicies ladungenPolicies,LadungenEditorWrapper ladungenEditorWrapper,LadungenContextMenu contextMenu,LadungenDataBindung ladungenDataBindung,PreventFormCloseWhileProcessingDocument preventFormCloseWhileProcessingDocument,LadungenSettingsInit ladungenSettingsInit,LoadWhileSettingsRestoring loadWhileSettingsRestoring) {
        }
    }
}
