/*
 * Shows a full-text search ("Auskunft") as a grid view. The constructor attaches a report
 * generator, sets up the filter labels and registers the bar and grid layout for settings.
 * InitDataBinding binds the search box and its commands, makes printing include all rows, and
 * pushes the index statistic to the detail form, both now and whenever it changes. The first time
 * the view becomes visible, it closes the detail form if ViewModel.CanUseVolltextindex() returns
 * false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraBars;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Auskunft;
using VELVORA.GEObüro.Auskunft.Behaviors;
using VELVORA.GEObüro.Auskunft.Initializers;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auskunft.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Grid view over AuskunftViewModel, with its grid taken from
	/// AuskunftControl.GridControlErgebnisse.
	/// </summary>
	public class GBAuskunft : GridControlView<AuskunftViewModel>
	{
		private readonly AuskunftControl auskunftControl;

		/// <summary>
		/// Holds the bar settings initializer returned by the settings provider; it is set only
		/// once QueryItems fires.
		/// </summary>
		GridControlBarSettingsInitializer barSettingsInitializer;

		private IContainer components;

		public GBAuskunft(AuskunftViewModel viewModel,
			AuskunftControl auskunftControl,
			SetFilterResultsVisibilityBehavior setFilterResultsVisibilityBehavior,
			LoadViewModelOnTextEditReturnBehavior loadViewModelOnTextEditReturnBehavior,
			SetLabelFilteringEnabledBehavior setLabelFilteringEnabledBehavior)
			: base(viewModel, auskunftControl, auskunftControl.GridControlErgebnisse)
		{
			// The report generator is set on the view model's controller before any other setup in
			// this constructor.
			ViewModel.Controller.ReportGenerator = CreateReportGenerator();

			this.auskunftControl = auskunftControl;

			InitializeComponent();
			SetFilterResultsButtonText();
			RegisterSettings();
			// The initializer is built only for what its constructor does to the four filter
			// labels, and no reference to it is kept.
			new AuskunftFilterLabelInitializer(viewModel,
				auskunftControl.LabelControlFilterArchiviert,
				auskunftControl.LabelControlFilterAuftragsliste,
				auskunftControl.LabelControlFilterFirma,
			    auskunftControl.LabelControlFilterAdressliste);

            // This handler removes itself on its first visible call, so the index check below runs
            // at most once per view.
            VisibleChanged += GBAuskunft_VisibleChanged;
		}

        private void GBAuskunft_VisibleChanged(object sender, EventArgs e)
        {
            if(Visible)
            {
                VisibleChanged -= GBAuskunft_VisibleChanged;

                if (!ViewModel.CanUseVolltextindex())
                {
                    // BeginInvoke delays the close until after the current VisibleChanged handling
                    // has finished, rather than closing the form from inside the event.
                    FormDetail.BeginInvoke(new Action(() =>
                    {
                        FormDetail.Close();
                    }));
                }
            }
        }

        private void RegisterSettings()
        {
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        /// <summary>
        /// Registers the result bar and grid under a fixed identifier, then applies the predefined
        /// bar layout from "Auskunft.xml" to the returned initializer.
        /// </summary>
        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            this.barSettingsInitializer =
            settingItemProvider.Add(this.auskunftControl.Bar, this.auskunftControl.GridControlErgebnisse, "29019AF8-3D1A-414B-9308-105FE4392E37");

            new PredefinedBarsettingsInitializer(barSettingsInitializer, "Auskunft.xml");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var dataBinder = new ControlDataBinder(notify);
            // The filter-results button runs SucheMoreVorgängeCommand, and the search text is
            // bound two-way to ViewModel.Suchbegriffe.
            this.auskunftControl.SimpleButtonFilterResults.AddCommand(ViewModel.SucheMoreVorgängeCommand);
            dataBinder.BindTo(this.auskunftControl.TextEditSuchbegriffe, () => ViewModel.Suchbegriffe);

            // The editor's Delete button also runs LoadCommand.
            new RepositoryItemButtonActionInitializer(auskunftControl.TextEditSuchbegriffe.Properties,
                ButtonPredefines.Delete, ViewModel.LoadCommand);

            // Pressing Return in the search box runs LoadCommand.
            new ControlKeyDownEvent(auskunftControl.TextEditSuchbegriffe, key => key == Keys.Return || key == Keys.Return, ViewModel.LoadCommand);
            // The hard cast throws if Report is not a GridControlReport.
            EnablePrintingAllRows();

            // Pushes the current statistic first, then subscribes so that later
            // FulltextIndexStatistic changes update the detail form as well.
            SetFulltextIndexStatistics();

            notify.PropertyChanged += Notify_PropertyChanged_InfoFulltextIndexStatistics;
        }

        private void Notify_PropertyChanged_InfoFulltextIndexStatistics(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(AuskunftViewModel.FulltextIndexStatistic))
            {
                SetFulltextIndexStatistics();
            }
        }

        private void SetFulltextIndexStatistics()
        {
            FormDetail.SetFulltextIndexStatus(ViewModel.FulltextIndexStatistic);
        }

        private void EnablePrintingAllRows()
        {
            ((GridControlReport) Report).PrintAllRows = true;
        }

        private void SetFilterResultsButtonText()
        {
            this.auskunftControl.SimpleButtonFilterResults.Text =
                "Es werden nicht alle Einträge angezeigt. Suche eingrenzen ...";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
