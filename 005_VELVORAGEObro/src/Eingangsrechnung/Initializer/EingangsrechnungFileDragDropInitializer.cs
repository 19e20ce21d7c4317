/*
 * Hooks file drag and drop onto the incoming-invoice control. A dropped Outlook item is saved
 * through OutlookMailManager.SaveSelectedItem, whose out values are discarded, and the file is
 * passed to the controller's AddDokumentCommand. The initializer object is not kept, and
 * Add(control) does the wiring.
 */
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Eingangsrechnung.Initializer
{
    class EingangsrechnungFileDragDropInitializer
    {
        public EingangsrechnungFileDragDropInitializer(GBEingangsrechnung control, EingangsrechnungsController controller)
        {
            new VELVORA.GEObüro.Forms.Initializer.FileDragDropInitializer(file =>
            {
                return new OutlookMailManager().SaveSelectedItem(file, out var abLinkID, out var eMailSubject, out var emailInfo, out var isInReadOnlyFolder,
                    out var outlookDateTimeReceived);
            }, VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(control),
            file => Core.Commands.Command.Execute(controller.AddDokumentCommand, file))
            .Add(control);
        }
    }
}
