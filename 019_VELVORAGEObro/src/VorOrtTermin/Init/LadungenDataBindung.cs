/*
 * Connects the Ladungen form's controls to LadungenViewModel. When the handle is created, it binds
 * the editors to view-model properties, attaches commands to the buttons and starts listening for
 * property changes. On the form's Load event, it asks the view model to fill its fields. A new
 * DataSource on the view model is reassigned to the grid inside an update block, with the
 * distinct-data initializer unregistered. ProcessinPrinting enables or disables the close button.
 */
using DevExpress.XtraGrid.Views.Base;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Grid = DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenDataBindung
    {
        private Form form;
        private readonly LadungenControl control;
        private readonly LadungenViewModel viewModel;
        private readonly GridViewDistinctDataInitializer distinctInitializer;

        public LadungenDataBindung(Windows.Forms.LadungenForm form,LadungenControl control,LadungenViewModel viewModel)
        {
            // Created once up front, so SetDataSourceToGridControl can unregister and re-register
            // the same initializer around each data-source change.
            distinctInitializer = new GridViewDistinctDataInitializer(control.GridView,null,null);
            this.viewModel = viewModel;
            this.control = control;
            this.form = form;
            form.HandleCreated += FormLadungen_HandleCreated;
            form.Load += Form_Load;
        }

        private void Form_Load(object sender,EventArgs e) {
            // The Load handler is one-shot. In Windows Forms, HandleCreated comes before Load, so
            // InitAfterBinding runs after InitDataBinding has set up the bindings.
            form.Load -= Form_Load;
            viewModel.InitAfterBinding();
        }

        private void FormLadungen_HandleCreated(object sender,EventArgs e) {
            form.HandleCreated -= FormLadungen_HandleCreated;
            InitDataBinding(viewModel);
        }

        protected virtual void InitDataBinding(INotifyPropertyChanged notify) {
            ControlDataBinder binder = new ControlDataBinder(notify,"EditValue");
            binder.BindTo(control.OrtControl,"Ort","EditValue");
            binder.BindTo(control.TerminControl,"Datum","EditValue");
            binder.BindTo(control.ZeitControl,"Zeit","EditValue");
            binder.BindTo(control.AuftragControl.Edit,"AuftragId","EditValue");
            binder.BindTo(control.VorgangsArtControl.Edit,"VorgangsartId","EditValue");
            binder.BindTo(control.GrenzterminVorlageControl.Edit,"Vorlage","EditValue");
            binder.BindTo(control.DatumControl,"DatumSchriftverkehr","EditValue");
            control.EditButton.AddCommand(viewModel.EditTemplateCommand);
            control.PreviewButton.AddCommand(viewModel.PreviewCommand);
            control.CreateButton.AddCommand(viewModel.PrintCommand);
            control.CloseButton.Click += (_,__) => form.Close();
            // After a print, and whenever the template selection changes, the grid re-reads its
            // rows from the current data.
            viewModel.PrintCommand.Executed += (_,__) => control.GridView.RefreshData();
            control.GrenzterminVorlageControl.Edit.EditValueChanged += (_,__) => control.GridView.RefreshData();
            BindToGridControl(notify);
        }

        private void BindToGridControl(INotifyPropertyChanged notify) {
            notify.PropertyChanged += (_,e) => {
                switch(e.PropertyName) {
                    case nameof(viewModel.DataSource):
                        SetDataSourceToGridControl();
                        break;
                    case nameof(viewModel.ProcessinPrinting):
                        // The close button stays disabled while printing.
                        // PreventFormCloseWhileProcessingDocument cancels FormClosing in the same
                        // state.
                        control.CloseButton.Enabled = !viewModel.ProcessinPrinting;
                        break;
                }
            };
        }

        private void SetDataSourceToGridControl() {
            try {
                distinctInitializer.Unregister();
                control.GridControl.BeginUpdate();
                // Setting null first makes the grid drop the old source, even if the new value is
                // the same instance.
                control.GridControl.DataSource = null;
                control.GridControl.DataSource = viewModel.DataSource;
            } finally {
                control.GridControl.EndUpdate();
                distinctInitializer.Register();
            }
        }
    }
}
