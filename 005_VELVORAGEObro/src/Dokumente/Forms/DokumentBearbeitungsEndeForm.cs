/*
 * Shows a small fixed-size dialog that offers to accept, discard or reopen an edited document.
 * Each button runs a command of the supplied view model, and the window title shows the document
 * name. The view model closes the dialog through its Finish callback, which the constructor sets
 * to Close.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Dokumente.Controller;

namespace VELVORA.GEObüro.Dokumente.Forms
{
    public partial class DokumentBearbeitungsEndeForm : XtraForm
    {
        private readonly IDokumentBearbeitungsEndeViewModel model;

        public DokumentBearbeitungsEndeForm(IDokumentBearbeitungsEndeViewModel model)
        {
            this.model = model;
            InitializeComponent();
            // InitBinding uses the buttons created by InitializeComponent, so it must run after
            // it.
            InitBinding();
            StartPosition = FormStartPosition.CenterParent;

            this.model.Finish = () =>
            {
                Close();
            };

            // FormResizeMode.None goes with the disabled minimize and maximize boxes set in the
            // designer.
            new FormSizeInitializer(this, layoutControl1, FormResizeMode.None);

            SetzeIcon(model);
        }

        private void SetzeIcon(IDokumentBearbeitungsEndeViewModel model)
        {
            var docName = model.DocName;

            // The bitmap is only needed to get an icon handle, so it is disposed once Icon has
            // been set.
            using (var bmp = new Bitmap(IconReader.GetFileTypeImage(docName, false)))
            {
                Icon = Icon.FromHandle(bmp.GetHicon());
            }
        }

        private void InitBinding()
        {
            simpleButtonAccept.AddCommand(model.AcceptChangesCommand);
            simpleButtonCancel.AddCommand(model.CancelChangesCommand);
            simpleButtonOpen.AddCommand(model.OpenDocumentCommand);

            // Binds the window caption to DocName, so the title follows the model's value.
            this.DataBindings.Add("Text", model, "DocName");
        }
    }
}
