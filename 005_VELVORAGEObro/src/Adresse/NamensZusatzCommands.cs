/*
 * Provides a command that opens the name-suffix dialog for a TextEdit. A NamensZusatzController
 * splits the edit's text into suffix and surname, which NamenszusatzForm then shows. The result is
 * written back only when the dialog closes with OK.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Commands;
using PropertyChanged;

namespace VELVORA.GEObüro.Adresse
{
    public class NamensZusatzCommands
    {
        public DefaultCommand NachnameCommand { get; }

        public NamensZusatzCommands()
        {
            NachnameCommand = new DefaultCommand(o => NachnameZusatz((TextEdit)o));
        }

        private void NachnameZusatz(TextEdit edit)
        {
            var controller = new NamensZusatzController(new GEObüro.Data.AdressDataManager(GEObüro.Data.OleDb.GBDB.Instance, null));
            var viewmodel = new NamenszusatzViewModel(controller);
            // Model is assigned before Nachname, so setting Nachname splits the name into the view
            // model immediately.
            controller.Model = viewmodel;

            controller.Nachname = edit.Text;

            using (var dlg = new Forms.NamenszusatzForm(viewmodel))
            {
                dlg.ShowDialog();
                if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    edit.Text = controller.Nachname;
                }
            }
        }
    }
}
