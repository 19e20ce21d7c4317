/*
 * Creates a document info controller over the shared DokumentenManagement singleton. Its
 * ShowDialog event is wired to open a modal DokumentInfoForm, whose window settings are stored for
 * the current user under a fixed title and GUID key.
 */
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Factories
{
    public class DokumentInfoControllerFactory
    {
        public static IDokumentInfoController Create()
        {
            var controller = new DokumentInfoController(DokumentenManagement.Instance);

            controller.ShowDialog +=
                (id) =>
                {
                    var initializer = new FormSettingsInitializer(
                        "Dokumenthistorie",
                        "4E392C67-9E3F-4084-8711-2F9E75EEC680",
                        GBDB.Instance, GBForm.UserID);

                    // Each ShowDialog event builds a new form, and the using block disposes it
                    // once the modal dialog closes.
                    using (var form = new DokumentInfoForm(controller, initializer))
                        form.ShowDialog();
                };

            return controller;
        }
    }
}
