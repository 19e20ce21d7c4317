/*
 * Attaches file drag-and-drop to a control. Dropped mail items are saved through the Outlook
 * helper, and dropped files ending in BS.ZIP, .LICENSE.ZIP, BS.IST or BS.ISTX go to the license
 * controller's import command.
 */
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Lizenzen.Views
{
    public class LizenzFileDragDrop
    {
        public LizenzFileDragDrop(Control control)
        {
            new FileDragDropInitializer(@file =>
            {
                return new OutlookMailManager().SaveSelectedItem(file, out _, out _, out _, out _, out _);
            }, CoreFactory.CreateUserCommunicator(control), s =>
            {
                // Suffixes are compared ignoring case, and any other file is ignored without a
                // message.
                if (s.EndsWith("BS.ZIP", System.StringComparison.OrdinalIgnoreCase)
                    || s.EndsWith(".LICENSE.ZIP", System.StringComparison.OrdinalIgnoreCase)
                    || s.EndsWith("BS.IST", System.StringComparison.OrdinalIgnoreCase)
                    || s.EndsWith("BS.ISTX", System.StringComparison.OrdinalIgnoreCase))
                {
                    Windows.Forms.AboutForm.CreateLizenzController(CoreFactory.CreateUserCommunicator(control)).FileImportCommand.Execute(s);
                }
            }).Add(control);
        }
    }
}
