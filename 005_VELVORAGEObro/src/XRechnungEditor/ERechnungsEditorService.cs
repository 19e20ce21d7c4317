/*
 * Opens the e-invoice editor as a modal dialog for one document id, using a dependency container
 * that is built for this single call.
 */
using Autofac;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.XRechnungEditor.IO;
using VELVORA.GEObüro.XRechnungEditor.ViewModels;

namespace VELVORA.GEObüro.XRechnungEditor
{
    public class ERechnungsEditorService
    {
        public void Show(int dokumentId)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<XRechnungEditorModule>();

            // The container and the form are disposed once the dialog closes. CurrentDocId is set
            // before ShowDialog, so the view model knows its document when the form is displayed.
            using (var container = builder.Build())
            {
                using (var editorForFile = container.Resolve<XRechnungEditorForm>())
                {
                    editorForFile.ViewModel.CurrentDocId = dokumentId;
                    editorForFile.ShowDialog();
                }
            }
        }
    }
}
