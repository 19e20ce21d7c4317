/*
 * Shows one permission group: a name field, a property grid for extra rights, and grids for dialog
 * rights and document rights. When the view model raises a change for the current configuration or
 * for either rights list, the matching control receives the new object or data source. The
 * constructor sets the policy on the dialog rights grid view, subscribes to settings queries and
 * view model changes, maps the transaction type foreign key column, and turns on automatic
 * navigator updates. The view model is supplied through the constructor, and CreateViewModel
 * throws.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Rechtegruppe;
using VELVORA.GEObüro.Rechtegruppe.BL;
using VELVORA.GEObüro.Rechtegruppe.Behaviors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBRechtegruppe : GBObjektView<RechtegruppeViewModel, int>
    {
        /// <summary>
        /// Casts the base MainControl each time it is read; the constructor receives a
        /// RechtegruppeControl for it.
        /// </summary>
        RechtegruppeControl RechtegruppeControl => (RechtegruppeControl)MainControl;
        private readonly IPolicy dialogrechtePolicy;

        /// <summary>
        /// Of the injected objects, only the policy and the report are used in this constructor.
        /// </summary>
        public GBRechtegruppe(RechtegruppeViewModel viewModel, RechtegruppeControl control, FilterDialogrechteBehavior filterDialogrechteBehavior, GroupDialogrechteKategorieName setDefaultAppearanceGridDialogrechte, SetRechtegruppeVorgangsartColumnVisibility setDefaultAppearanceGridDokumentenrechte, IPolicy dialogrechtePolicy, IReport report) : base(viewModel, control)
        {
            this.dialogrechtePolicy = dialogrechtePolicy;
            Report = report;
            InitPolicies();
            InitEvents();
            InitForeignKeyColumns();
            InitNavigator();
            NewCommandCanceledAfterLoadingNewId = false;
        }

        /// <summary>
        /// Pushes each changed view model value straight into its control; any other property name
        /// falls through to the empty default.
        /// </summary>
        private void ViewModel_PropertyChanged_SetDataSources(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.CurrentRechtekonfiguration):
                    RechtegruppeControl.PropertyGridControlZusatzrechte.SelectedObject = ViewModel.CurrentRechtekonfiguration;
                    break;
                case nameof(ViewModel.DialogRechteItems):
                    RechtegruppeControl.GridControlDialogrechte.DataSource = ViewModel.DialogRechteItems;
                    break;
                case nameof(ViewModel.RechtegruppeVorgangsarten):
                    RechtegruppeControl.GridControlDokumentrechte.DataSource = ViewModel.RechtegruppeVorgangsarten;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Registers the two grids and the property grid with the settings manager, each under a
        /// fixed key and a name.
        /// </summary>
        protected void AddGridControlSettingItem(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(RechtegruppeControl.GridControlDialogrechte, "A0926F85-EE78-434E-9C2A-8A344F9C8F73", name: "GridDialogrechte");
            settingItemProvider.Add(RechtegruppeControl.GridControlDokumentrechte, "82F380C8-9825-4D53-A223-348C112655C0", name: "GridDokumentrechte");
            settingItemProvider.Add(RechtegruppeControl.PropertyGridControlZusatzrechte, "20CDF575-2A4F-4FA4-8322-9B918CA814CF", name: "GridZusatzrechte");
        }

        /// <summary>
        /// After the base setup, the hosting form is cast directly to VELVORAForm, so this expects
        /// to be hosted in one.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            ((VELVORAForm)FindForm()).HelpLevel = FormHelpLevel.AllHelp;
        }

        private void InitPolicies()
        {
            // Applies the injected policy to the dialog rights grid view through its column
            // manager.
            RechtegruppeControl.AutoGridColumnInitializerDialogrechte.AutoGridColumnManager.SetPolicy(RechtegruppeControl.GridViewDialogrechte, dialogrechtePolicy);
        }

        private void InitEvents()
        {
            SettingsControlManager.QueryItems += provider => AddGridControlSettingItem(provider);
            // Without this subscription, the grids and the property grid would never receive their
            // data.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged_SetDataSources;
        }

        private void InitNavigator()
        {
            AutoUpdateNavigator = true;
        }

        private void InitForeignKeyColumns()
        {
            // Maps the VorgangsartId column of the document rights grid to the "#Vorgangsart"
            // foreign key.
            RechtegruppeControl.AutoGridColumnInitializerDokumentrechte.AutoGridColumnManager.ForeignKeyColumnNames.Add("VorgangsartId", "#Vorgangsart");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var dataBinder = new ControlDataBinder(notify);
            // Two-way binding of the name text box to the configuration name, using nameof so a
            // renamed property shows up as a compile error.
            dataBinder.BindTo(RechtegruppeControl.TextEditName, nameof(RechtegruppeViewModel.RechtekonfigurationName), nameof(TextEdit.EditValue));
        }

        protected override bool IsBindingInitialized()
        {
            return base.IsBindingInitialized() || true;
        }

        /// <summary>
        /// The view model comes from the constructor, so creating one here is not supported.
        /// </summary>
        protected override RechtegruppeViewModel CreateViewModel()
        {
            throw new System.NotSupportedException();
        }
    }
}
