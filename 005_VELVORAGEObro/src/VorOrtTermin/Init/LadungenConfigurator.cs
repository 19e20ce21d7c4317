/*
 * Gathers the seven Ladungen setup objects in one constructor whose body is empty and which stores
 * none of them.
 */
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenConfigurator
    {
        /// <summary>
        /// Each argument does its wiring in its own constructor, so building this class requires
        /// all seven to be built first.
        /// </summary>
        public LadungenConfigurator(
            LadungenPolicies ladungenPolicies,
            LadungenEditorWrapper ladungenEditorWrapper,
            LadungenContextMenu contextMenu,
            LadungenDataBindung ladungenDataBindung,
            PreventFormCloseWhileProcessingDocument preventFormCloseWhileProcessingDocument,
            LadungenSettingsInit ladungenSettingsInit,
            LoadWhileSettingsRestoring loadWhileSettingsRestoring)
        { }
    }
}
