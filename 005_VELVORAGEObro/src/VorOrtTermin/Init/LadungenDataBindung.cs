/*
 * Connects the Ladungen view model to the control's editors, buttons and grid. In WinForms a
 * form's HandleCreated fires before Load, so the bindings set up on HandleCreated exist before
 * InitAfterBinding runs on Load, and each handler detaches itself so it runs once. Afterwards,
 * property changes on the view model either replace the grid's data source or toggle the close
 * button. Printing or choosing another template only refreshes the grid.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenDataBindung
    {
        private System.Windows.Forms.Form form;
        private readonly LadungenControl control;
        private readonly LadungenViewModel viewModel;
        private readonly GridViewDistinctDataInitializer distinctInitializer;

        public LadungenDataBindung(LadungenForm form, LadungenControl control, LadungenViewModel viewModel)
        {
            // The distinct initializer belongs to the grid view and is unregistered around every
            // data-source swap below.
            distinctInitializer = new(control.GridView, null, null);
            this.viewModel = viewModel;
            this.control = control;
            this.form = form;
            form.HandleCreated += FormLadungen_HandleCreated;
            form.Load += Form_Load;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            form.Load -= Form_Load;
            viewModel.InitAfterBinding();
        }

        private void FormLadungen_HandleCreated(object sender, EventArgs e)
        {
            form.HandleCreated -= FormLadungen_HandleCreated;
            InitDataBinding(viewModel);
        }

        protected virtual void InitDataBinding(INotifyPropertyChanged notify)
        {
            var binder = new ControlDataBinder(notify, "EditValue");

            // Each call pairs one editor with the view-model property named by the string, so
            // these strings have to match the view model's property names.
            binder.BindTo(control.OrtControl, "Ort", "EditValue");
            binder.BindTo(control.TerminControl, "Datum", "EditValue");
            binder.BindTo(control.ZeitControl, "Zeit", "EditValue");
            binder.BindTo(control.AuftragControl.Edit, "AuftragId", "EditValue");
            binder.BindTo(control.VorgangsArtControl.Edit, "VorgangsartId", "EditValue");
            binder.BindTo(control.GrenzterminVorlageControl.Edit, "Vorlage", "EditValue");
            binder.BindTo(control.DatumControl, "DatumSchriftverkehr", "EditValue");

            control.EditButton.AddCommand(viewModel.EditTemplateCommand);
            control.PreviewButton.AddCommand(viewModel.PreviewCommand);
            control.CreateButton.AddCommand(viewModel.PrintCommand);

            control.CloseButton.Click += (_, __) => form.Close();
            // These refreshes redraw the grid from its current source without going through
            // SetDataSourceToGridControl.
            viewModel.PrintCommand.Executed += (_, __) => control.GridView.RefreshData();
            control.GrenzterminVorlageControl.Edit.EditValueChanged += (_, __) => control.GridView.RefreshData();
            BindToGridControl(notify);
        }

        private void BindToGridControl(INotifyPropertyChanged notify)
        {
            notify.PropertyChanged += (_, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(viewModel.DataSource):
                        SetDataSourceToGridControl();
                        break;
                    case nameof(viewModel.ProcessinPrinting):
                        // The close button is disabled while ProcessinPrinting is true.
                        // PreventFormCloseWhileProcessingDocument also cancels FormClosing in that
                        // state, which covers every other way of closing.
                        control.CloseButton.Enabled = !viewModel.ProcessinPrinting;
                        break;
                    default:
                        break;
                }
            };
        }

        private void SetDataSourceToGridControl()
        {
            try
            {
                // The distinct initializer is unregistered and the grid is put into update mode
                // before the swap, and the finally block restores both even if assigning the
                // source throws.
                distinctInitializer.Unregister();
                control.GridControl.BeginUpdate();
                control.GridControl.DataSource = null;
                control.GridControl.DataSource = viewModel.DataSource;
            }
            finally
            {
                control.GridControl.EndUpdate();
                distinctInitializer.Register();
            }
        }
    }
}
