/*
 * Builds a document edit-end controller over the shared DokumentenManagement singleton, so each
 * caller gets a new controller on the same manager.
 */
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Dokumente.Controller;

namespace VELVORA.GEObüro.Factories
{
    public class DokumentBearbeitungsEndeControllerFactory
    {
        public static IDokumentBearbeitungsEndeController Create()
        {
            return new DokumentBearbeitungsEndeController(DokumentenManagement.Instance);
        }
    }
}
