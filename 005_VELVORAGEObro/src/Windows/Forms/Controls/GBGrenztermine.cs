/*
 * Shows Grenztermine in a grid, with filter controls for either a Von/Bis time range or current
 * appointments only. The constructor first ties the time-range radio button to the Von and Bis
 * editors. It then binds the current-only radio button to the view model and wires the buttons to
 * the view model's commands. Each time the view model reports a new DetailsDataSource, that source
 * is copied into the detail grid view's Tag. Writing the report is bracketed by BeginWriteReport
 * and EndWriteReport on the injected report object.
 */
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.VorOrtTermin.BL;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBGrenztermine : GridControlView<GrenztermineViewModel>
    {
        private VorOrtTermineReport report;
        private readonly GrenztermineControl control;

        public GBGrenztermine(GrenztermineViewModel viewModel, GrenztermineControl control, 
            VorOrtTermineReport report)
            : base(viewModel, control, control.GridControl)
        {
            this.control = control;
            this.report = report;

            // The initializer is not stored anywhere; only the effect of constructing it matters
            // here.
            new RadioButtonReadonlyInitializer(control.RadioButtonTermineImZeitbereich,
                    control.Von, this.control.Bis);

            BindControlsToView();

            InitButtonCommands();
        }

        private void InitButtonCommands()
        {
            new ButtonCommandInitializer(control.ButtonAnwenden, ViewModel.LoadCommand);

            // Pressing a button in a Ladungen cell runs the view model's OpenLadungenCommand.
            control.repositoryItemButtonEditLadungen.ButtonPressed += RepositoryItemButtonEditLadungen_ButtonClick;
        }

        private void BindControlsToView()
        {
            new ControlDataBinder(ViewModel).BindTo(control.RadioButtonNurAktuelleTermine,
                "NurAktuelleTermine");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            // The handler is attached before the base binding runs. It is therefore registered
            // ahead of any handler the base call adds to the same event.
            notify.PropertyChanged += Notify_PropertyChanged_ForFkColumnsFilter;
            base.InitDataBinding(notify);
        }

        private void Notify_PropertyChanged_ForFkColumnsFilter(object sender, PropertyChangedEventArgs e)
        {
            // Every other property change is ignored here.
            if (e.PropertyName == nameof(ViewModel.DetailsDataSource))
                SetDataSourceForAutoGridColumnManager();
            
        }

        private void SetDataSourceForAutoGridColumnManager()
        {
            // Each change notification overwrites the Tag with the current DetailsDataSource.
            control.GridViewDetails.Tag = ViewModel.DetailsDataSource;
        }

        private void RepositoryItemButtonEditLadungen_ButtonClick(object sender,
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // FindForm returns the containing form, which is then passed as the command parameter.
            Form mdiform = FindForm();
            
            Command.Execute(ViewModel.OpenLadungenCommand, mdiform);
        }

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            // Runs only after the base class has finished its first-use setup.
            new BringSubFormToFrontOnFocus(FindForm());
        }

        public override bool WriteReport(ReportWriter rp)
        {
            bool result = false;
            // The finally block makes EndWriteReport run even when the base write throws. In that
            // case the exception still propagates and no result is returned.
            try
            {
                this.report.BeginWriteReport();
                result = base.WriteReport(rp);
            }
            finally
            {
                this.report.EndWriteReport();
            }
            return result;
        }
    }
}
