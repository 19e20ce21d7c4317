/*
 * Runs a Verrechnungsliste screen with two grids: a details grid handed to the base view and a
 * Verrechnungsliste grid managed here. The constructor adds the details expand behaviour, a date
 * column and currency footer sums. InitDataBinding registers the details context menu and binds
 * the Von/Bis dates, then replaces the Verrechnungsliste grid's data source whenever the view
 * model reports a new one. Reports write the details section and then the Verrechnungsliste
 * section.
 */
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Verrechnungsliste;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Factories;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBVerrechnungsliste : GridControlView<VerrechnungslisteViewModel>
    {
        private readonly VerrechnungslisteControl verrechnungslisteControl;
        /// <summary>
        /// Set when settings are queried and handed to the predefined bar settings initializer.
        /// </summary>
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBVerrechnungsliste(VerrechnungslisteControl verrechnungslisteControl, VerrechnungslisteViewModel verrechnungslisteViewModel)
            : base(verrechnungslisteViewModel, verrechnungslisteControl, verrechnungslisteControl.GridControlDetails)
        {
            this.verrechnungslisteControl = verrechnungslisteControl;
            InitBehaviors();
            ConfigureColumns();
            AddFooterSummen();
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void InitBehaviors()
        {
            new VerrechnungslisteExpandBehavior(verrechnungslisteControl.GridViewDetails);
        }

        private void ConfigureColumns()
        {
            ((DefaultGridColumnManager)verrechnungslisteControl.AutoGridColumnManager.Manager).DateFields.Add("Tagebuch#Datum");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            // The context menu is registered after the base binding; it needs FindForm, so the
            // control has to be hosted on a FormDetail by then.
            RegisterContextMenu();

            ControlDataBinder dataBinder = new ControlDataBinder(notify, "EditValue");
            dataBinder.BindTo(verrechnungslisteControl.DateEditVon, nameof(VerrechnungslisteViewModel.Von));
            dataBinder.BindTo(verrechnungslisteControl.DateEditBis, nameof(VerrechnungslisteViewModel.Bis));
            notify.PropertyChanged += (_, e) => { ExecuteBindingFor(e.PropertyName); };
        }

        private void ExecuteBindingFor(string propertyName)
        {
            // Only DataSourceVerrechnungsliste changes are handled; all other notifications are
            // ignored here.
            if (propertyName == nameof(ViewModel.DataSourceVerrechnungsliste))
                SetDataSourceToVerrechnungslisteGridControl();
        }

        private void SetDataSourceToVerrechnungslisteGridControl()
        {
            try
            {
                verrechnungslisteControl.GridControlVerrechnungsliste.BeginUpdate();
                // Clearing the source first makes the next assignment a change even if the view
                // model hands over the same object; BeginUpdate defers the redraw.
                verrechnungslisteControl.GridControlVerrechnungsliste.DataSource = null;
                verrechnungslisteControl.GridControlVerrechnungsliste.DataSource = ViewModel.DataSourceVerrechnungsliste;
            }
            finally
            {
                // In finally so the grid is unlocked even if the assignment throws.
                verrechnungslisteControl.GridControlVerrechnungsliste.EndUpdate();
            }
        }

        protected override void BeginUpdate()
        {
            base.BeginUpdate();
            verrechnungslisteControl.GridControlVerrechnungsliste.BeginUpdate();
        }

        protected override void EndUpdate()
        {
            base.EndUpdate();
            verrechnungslisteControl.GridControlVerrechnungsliste.EndUpdate();
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(verrechnungslisteControl.GridControlVerrechnungsliste, "EF87F8E2-16DD-45A1-9C3F-F46B6B246371");
            // The bar settings are tied to the details grid, and the predefined layouts come from
            // "Verrechnungsliste.xml".
            barSettingsInitializer = settingItemProvider.Add(verrechnungslisteControl.Bar, verrechnungslisteControl.GridControlDetails, "FE00B889-EB96-4080-902B-0E20BCD8F469");
            new PredefinedBarsettingsInitializer(barSettingsInitializer, "Verrechnungsliste.xml");
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // Each grid's selection is cleared before it is written. The details grid goes through
            // the base report and the Verrechnungsliste grid through rp.Write with false. The
            // method returns true whatever the base returns.
            rp.WriteSubTitel("Details");
            verrechnungslisteControl.GridViewDetails.ClearSelection();
            base.WriteReport(rp);

            rp.WriteSubTitel("Verrechnungsliste");
            verrechnungslisteControl.GridViewVerrechnungsliste.ClearSelection();
            rp.Write(verrechnungslisteControl.GridControlVerrechnungsliste, false);

            return true;
        }

        private void AddFooterSummen()
        {
            // Both grids get footer sums in currency format with two decimals: Kosten and Leistung
            // in details, and the two Verrechnung columns in the list.
            new VerrechnungslisteGridViewInitializer(verrechnungslisteControl.GridViewDetails);
            new AddGridViewFooterSummenInitializer(
                verrechnungslisteControl.GridViewDetails,
                verrechnungslisteControl.AutoGridColumnManagerInitializerDetails,
                ViewModel.Controller,
                "∑={0:C2}",
                new[] { "Kosten", "Leistung" });
            new AddGridViewFooterSummenInitializer(
                verrechnungslisteControl.GridViewVerrechnungsliste,
                verrechnungslisteControl.AutoGridColumnManagerInitializerVerrechnungsliste,
                ViewModel.Controller,
                "∑={0:C2}",
                new[] { "Verrechnung_Leistung", "Verrechnung_Kosten" });
        }

        private void RegisterContextMenu()
        {
            var view = verrechnungslisteControl.GridViewDetails;
            // The direct cast requires the hosting form to be a FormDetail.
            var currentForm = (FormDetail)FindForm();
            // The Aufträge entries read the view model's DataSource through a delegate each time,
            // and use OnAktualisieren as their refresh callback.
            verrechnungslisteControl.GridControlDetails.CreateOrGetContextMenu()
                .AddRowHeaderMonitor()
                .AddStandard(verrechnungslisteControl.GridControlDetails, verrechnungslisteControl.AutoGridColumnManagerInitializerDetails.AutoGridColumnManager)
                .AddAufträge(view, currentForm, () => ViewModel.DataSource, OnAktualisieren);
        }
    }
}
