/*
 * Shows a monthly staff list in three grids (hours, amounts, balances), binds the filter and print
 * options to the view model, and prints the selected lists. The base view manages the hours grid,
 * while this class manages the amounts and balances grids alongside it: it suspends and resumes
 * them with the base, and rebinds each when the view model reports a new data source for it.
 * Behaviors created in the constructor tie the view model, the date and checkbox editors and the
 * filtering of the three grid views together. The grids, their view bars and the layout are also
 * registered with the settings manager under fixed keys.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Personalmonatsliste.Behaviors;
using VELVORA.GEObüro.Personalmonatsliste.BL;
using VELVORA.GEObüro.Personalmonatsliste.Forms;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Personalmonatsliste.ViewModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Grid view whose base grid is the hours grid; it also manages the amounts and balances grids
    /// from the same control.
    /// </summary>
    public class GBPersonalmonatsliste : GridControlView<PersonalmonatslisteViewModel>
    {
        /// <summary>
        /// Kept so the amounts and balances grids, editors and bars can be reached; the base class
        /// only receives the hours grid.
        /// </summary>
        private readonly PersonalmonatslisteControl personalmonatslisteControl;

        /// <summary>
        /// Both ends of the constructor do the wiring: the hours grid goes to the base, the
        /// remaining controls are wired here.
        /// </summary>
        public GBPersonalmonatsliste(PersonalmonatslisteViewModel viewModel, PersonalmonatslisteControl control)
            : base(viewModel, control, control.GridControlStunden)
        {
            personalmonatslisteControl = control;
            InitDateTimeColumns();
            InitBehaviors();
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void InitDateTimeColumns()
        {
            // Registers the "ausgewertet_bis" field as a date field in the column manager of the
            // balances grid.
            personalmonatslisteControl.AutoGridColumnInitializerSalden.AutoGridColumnManager.Manager.DateFields.Add("ausgewertet_bis");
        }

        /// <summary>
        /// The created objects are discarded, so each behavior has to connect itself to the view
        /// model and controls in its own constructor.
        /// </summary>
        private void InitBehaviors()
        {
            _ = new PersonalmonatslisteStandVomAusgewertetBisBehavior(ViewModel, personalmonatslisteControl, SettingsControlManager);
            _ = new PersonalmonatslisteSelectBehavior(ViewModel, personalmonatslisteControl);
            _ = new PersonalmonatslisteColumnColorBehavior(personalmonatslisteControl);
            _ = new RadioButtonReadonlyInitializer(personalmonatslisteControl.CheckAusgewertetBis, personalmonatslisteControl.DateAuswertenBis);
            // Ties filtering across the amounts, balances and hours grid views.
            _ = new SyncGridViewFilteringBehavior(personalmonatslisteControl.GridViewBeträge, personalmonatslisteControl.GridViewSalden, personalmonatslisteControl.GridViewStunden);
        }

        /// <summary>
        /// Extends the base suspension, which covers the hours grid, to the other two grids, so all
        /// three are updated as one batch.
        /// </summary>
        protected override void BeginUpdate()
        {
            base.BeginUpdate();
            personalmonatslisteControl.GridControlBeträge.BeginUpdate();
            personalmonatslisteControl.GridControlSalden.BeginUpdate();
        }

        /// <summary>
        /// Resumes the base grid first, then the amounts and balances grids, matching BeginUpdate.
        /// </summary>
        protected override void EndUpdate()
        {
            base.EndUpdate();
            personalmonatslisteControl.GridControlBeträge.EndUpdate();
            personalmonatslisteControl.GridControlSalden.EndUpdate();
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var dataBinding = new ControlDataBinder(notify);
            dataBinding.BindTo(personalmonatslisteControl.DateAuswertenBis, "AusgewertetBisDate", "EditValue");
            dataBinding.BindTo(personalmonatslisteControl.CheckStandVom, "StandVomActive", "EditValue");
            dataBinding.BindTo(personalmonatslisteControl.CheckAusgewertetBis, "AusgewertetBisActive", "EditValue");
            dataBinding.BindTo(personalmonatslisteControl.CheckPrintAlle, "PrintAlleListenActive", "EditValue");
            dataBinding.BindTo(personalmonatslisteControl.CheckPrintPersonal, "PrintPersonalmonatslisteActive", "EditValue");
            dataBinding.BindTo(personalmonatslisteControl.CheckPrintSalden, "PrintSaldenlisteActive", "EditValue");
            // A second binding on the same date editor: its ReadOnly state follows StandVomActive,
            // so the date cannot be edited while the "Stand vom" mode is on.
            dataBinding.BindTo(personalmonatslisteControl.DateAuswertenBis, "StandVomActive", "ReadOnly");

            // The two extra grids are not bound through the binder. Their data sources are pushed
            // by hand whenever the view model raises PropertyChanged.
            notify.PropertyChanged += (_, e) => ExecuteBindingFor(e.PropertyName);
        }

        /// <summary>
        /// Only the two data source properties lead to a rebind; any other property name is
        /// ignored.
        /// </summary>
        private void ExecuteBindingFor(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(PersonalmonatslisteViewModel.DataSource):
                    SetDataSourceToGridControlBeträge();
                    break;
                case nameof(PersonalmonatslisteViewModel.DataSourceSalden):
                    SetDataSourceToGridControlSalden();
                    break;
            }
        }

        /// <summary>
        /// Clearing to null first means the assignment always replaces the current source, even
        /// when the view model returns the same list instance. The finally block resumes the grid
        /// even if an assignment throws.
        /// </summary>
        private void SetDataSourceToGridControlSalden()
        {
            try
            {
                personalmonatslisteControl.GridControlSalden.BeginUpdate();
                personalmonatslisteControl.GridControlSalden.DataSource = null;
                personalmonatslisteControl.GridControlSalden.DataSource = ViewModel.DataSourceSalden;
            }
            finally
            {
                personalmonatslisteControl.GridControlSalden.EndUpdate();
            }
        }

        /// <summary>
        /// Same rebind pattern as for the balances grid, applied to the amounts grid and
        /// ViewModel.DataSource.
        /// </summary>
        private void SetDataSourceToGridControlBeträge()
        {
            try
            {
                personalmonatslisteControl.GridControlBeträge.BeginUpdate();
                personalmonatslisteControl.GridControlBeträge.DataSource = null;
                personalmonatslisteControl.GridControlBeträge.DataSource = ViewModel.DataSource;
            }
            finally
            {
                personalmonatslisteControl.GridControlBeträge.EndUpdate();
            }
        }

        /// <summary>
        /// Registers three view bars, each with its grid, then the three grids and the layout
        /// control, each under its own fixed key.
        /// </summary>
        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(personalmonatslisteControl.BarAnsichtenStunden, personalmonatslisteControl.GridControlStunden, "DD6D2C62-1142-4D3A-BFB9-533D51A3C387");
            settingItemProvider.Add(personalmonatslisteControl.BarAnsichtenBeträge, personalmonatslisteControl.GridControlBeträge, "06A4085E-2825-4CC1-A2AE-DBB6E4F13D86");
            settingItemProvider.Add(personalmonatslisteControl.BarAnsichtenSaldenliste, personalmonatslisteControl.GridControlSalden, "D9DF5643-DCC7-4BF3-8D1C-B3441C84DA22");
            settingItemProvider.Add(personalmonatslisteControl.GridControlStunden, "EEBE0613-380D-4E20-8E6E-747D05B491E3");
            settingItemProvider.Add(personalmonatslisteControl.GridControlBeträge, "170A9B1F-5CBD-4F4D-8428-993B2B80BE01");
            settingItemProvider.Add(personalmonatslisteControl.GridControlSalden, "C83CCBC6-5287-43B3-AFC1-989CD8B6AAC6");
            settingItemProvider.Add(personalmonatslisteControl.LayoutControl, "EEA63EEB-A12B-49C5-A181-661871542651");
        }

        /// <summary>
        /// With "Stand vom" active, the base check is skipped and the view always counts as valid.
        /// </summary>
        public override bool CheckAll()
        {
            if (ViewModel.StandVomActive)
            {
                return true;
            }
            return base.CheckAll();
        }

        /// <summary>
        /// Writes the report subtitle for the chosen evaluation mode and then the selected lists.
        /// The result is always true.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            if (ViewModel.StandVomActive)
            {
                rp.WriteSubTitel("Tagebuchauswertung mit Stand vom " + ViewModel.StandVomDate.ToShortDateString());
            }
            else
            {
                // The range starts one day after the StandVomDate. For example, 31.01 becomes
                // 01.02, and the range then runs to AusgewertetBisDate. That nullable date must
                // have a value here, because .Value throws otherwise.
                DateTime von = ViewModel.StandVomDate.AddDays(1);
                rp.WriteSubTitel("Tagebuchauswertung vom " + von.ToShortDateString() + " bis zum " + ViewModel.AusgewertetBisDate.Value.ToShortDateString());
            }

            // The hours and amounts lists print when either "all lists" or the staff list option
            // is set. Each is followed by a page break.
            if (ViewModel.PrintAlleListenActive || ViewModel.PrintPersonalmonatslisteActive)
            {

                rp.WriteSubTitel("Stunden je Mitarbeiter");
                // The base report writes the hours grid, which is the grid given to the base
                // constructor.
                base.WriteReport(rp);

                rp.WritePageBreak();
                rp.WriteSubTitel("Kosten je Mitarbeiter");
                rp.Write(personalmonatslisteControl.GridControlBeträge, false);

                rp.WritePageBreak();
            }

            // The balances list prints when either "all lists" or its own option is set, so "all
            // lists" gives all three sections.
            if (ViewModel.PrintAlleListenActive || ViewModel.PrintSaldenlisteActive)
            {
                rp.WriteSubTitel("Saldenliste je Mitarbeiter");
                rp.Write(personalmonatslisteControl.GridControlSalden, false);
            }

            return true;
        }
    }
}
