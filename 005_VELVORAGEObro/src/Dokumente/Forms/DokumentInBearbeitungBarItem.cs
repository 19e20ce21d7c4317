/*
 * Menu entry for one document under edit; clicking it opens the end-of-editing dialog for that
 * document. The caption joins the monitor item's time stamp, formatted as hours:minutes
 * day.month.year, with the document name.
 */
using DevExpress.XtraBars;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Dokumente.Forms
{
    public class DokumentInBearbeitungBarItem : MdiControlMenuItem
    {
        private readonly string filePath;
        private readonly string dokumentName;
        private readonly IDokumentBearbeitungsEndeController controller;

        public DokumentInBearbeitungBarItem(IDokumentMonitorItem item, IDokumentBearbeitungsEndeController controller) : base($"{item.Datum:HH:mm dd.MM.yyyy} - {item.Name}")
        {
            this.controller = controller;

            ItemClick += DokumentInBearbeitungBarItem_ItemClick;

            this.DokumentId = item.DokumentId;
            this.filePath = item.Dateipfad;
            this.dokumentName = item.Name;
            Visibility = BarItemVisibility.OnlyInRuntime;
        }

        public int DokumentId { get; }

        private void DokumentInBearbeitungBarItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each click creates a new view model and stores it on the controller, so the
            // controller and the dialog work on the same instance.
            controller.Model = new DokumentBearbeitungsEndeViewModel(controller)
            {
                FilePath = filePath,
                DocId = DokumentId,
                DocName = dokumentName
            };

            using (var form = new DokumentBearbeitungsEndeForm(controller.Model))
            {
                // A visible wait view is hidden while the modal dialog is open and shown again
                // once ShowDialog returns; if it was not visible, it is left alone.
                var isWaitShow = WaitController.IsShown;

                if (isWaitShow == true)
                {
                    WaitController.Hide();
                }

                form.ShowDialog();

                if (isWaitShow == true)
                {
                    Instance.Show();
                }
            }
        }
    }
}
