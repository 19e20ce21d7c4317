/*
 * Builds a modal dialog for choosing which order data to delete, then runs the deletion through
 * the view model. The constructor wires everything up in order: designer controls, form chrome, a
 * DI container used by the operation-type editor, and data bindings that link each option control
 * to one view model property. The execute button runs the view model's StartCommand. When the view
 * model reports Processed, the dialog closes with OK. Callers open it through ShowDialogFor, which
 * passes the order ids first. The container created here is owned by the form and released in
 * Dispose.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Autofac;
using VELVORA.Core;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms
{
    public partial class AuftragLöschenForm : XtraForm
    {
        /// <summary>
        /// Container created by InitControls from the factory; the form owns it and disposes it in
        /// Dispose, so it must not be shared with or disposed by other code.
        /// </summary>
        private IContainer context;
        private readonly AufträgeLöschenViewModel aufträgeLöschenViewModel;

        /// <summary>
        /// Factory invoked once during construction; each invocation yields a new container.
        /// </summary>
        private readonly Func<IContainer> createGEObüroContext;

        /// <summary>
        /// Both fields are assigned before the Init calls because InitControls invokes
        /// createGEObüroContext. Reordering these lines would make that call hit a null delegate.
        /// InitControls attaches the adapter to the operation-type wrapper before InitBinding binds
        /// that wrapper's Edit.
        /// </summary>
        public AuftragLöschenForm(AufträgeLöschenViewModel aufträgeLöschenViewModel, Func<IContainer> createGEObüroContext)
        {
            this.createGEObüroContext = createGEObüroContext;
            this.aufträgeLöschenViewModel = aufträgeLöschenViewModel;
            InitializeComponent();
            InitForm();
            InitControls();
            InitBinding(aufträgeLöschenViewModel);

            // The enable initializer is built only once the form is on screen, after bindings
            // exist. It receives the two mode radios together with every option checkbox and combo
            // it governs.
            Shown += (_, __) =>
            {
                var formInitializer = new AufträgeLöschenEnableInitializer(checkEditAufträgeLöschen,
                                                                           checkEditAuftragsdatenLöschen,
                                                                           checkEditClearStammdaten,
                                                                           checkEditDeleteVorgänge,
                                                                           editorWrapperControlVorgangsart,
                                                                           checkEditDeleteDocuments,
                                                                           checkEditClearFlurstücke,
                                                                           checkEditClearAdressen,
                                                                           imageComboBoxEditAdressenTyp,
                                                                           checkEditClearAuftragslisten,
                                                                           checkEditClearStunden,
                                                                           checkEditClearNebenkosten,
                                                                           checkEditClearBemerkungen,
                                                                           imageComboBoxEditBemerkungenTyp,
                                                                           checkEditClearSchätzung,
                                                                           checkEditClearGrafik,
                                                                           checkEditClearAktenwanderung,
                                                                           checkEditClearTermine,
                                                                           checkEditDeleteRechnungsansätze);
            };

            // Hands each info icon, one per deletion option plus the complete-delete option, to
            // the tooltip initializer.
            var toolTipInitializer = new AuftragLöschenToolTipInitializer(pictureEditInfoKomplettLöschen,
                                                                          pictureEditInfoStammdaten,
                                                                          pictureEditInfoVorgänge,
                                                                          pictureEditInfoFlurstücke,
                                                                          pictureEditInfoAdresszuordnung,
                                                                          pictureEditInfoAuftragslisten,
                                                                          pictureEditInfoStunden,
                                                                          pictureEditInfoNebenkosten,
                                                                          pictureEditInfoBemerkungen,
                                                                          pictureEditInfoSchätzung,
                                                                          pictureEditInfoGrafik,
                                                                          pictureEditInfoAktenwanderung,
                                                                          pictureEditInfoTermine,
                                                                          pictureEditInfoRechnungsansätze,
                                                                          pictureEditInfoDokumente);
            // Setting DialogResult on a modal form closes it, so a Processed change makes
            // ShowDialog return OK. The other closing path is the cancel button, which the
            // designer gives DialogResult.Cancel.
            this.aufträgeLöschenViewModel.PropertyChanged += (_, args) =>
                                                             {
                                                                 if (args.PropertyName == nameof(AufträgeLöschenViewModel.Processed))
                                                                 {
                                                                     DialogResult = DialogResult.OK;
                                                                 }
                                                             };
        }

        /// <summary>
        /// Not called by the constructor; the owner calls it when it wants the dialog's choices
        /// registered with its settings provider.
        /// </summary>
        public void InitSettings(ISettingItemProvider settingItemProvider)
        {
            // The two mode radios are registered as a single item so their mutually exclusive
            // choice is stored as one setting. Each checkbox below gets its own key.
            settingItemProvider.AddSettingItem("28369131-2FE9-460B-BE82-E4CBD3EF6B51",
                                               new RadioEditsSettingsItem(checkEditAufträgeLöschen,
                                                                          checkEditAuftragsdatenLöschen));
            settingItemProvider.Add(checkEditClearStammdaten, "5276FDF3-FCE4-4B98-B78E-55E59C991CEC");
            settingItemProvider.Add(checkEditDeleteVorgänge, "C4C2A6C2-9976-4950-86E0-0BA5E8DCAAFA");
            settingItemProvider.Add(checkEditDeleteDocuments, "983EF4C8-B524-4FF3-AC02-3944F85187C9");
            settingItemProvider.Add(checkEditClearFlurstücke, "ECD1BE03-1520-4705-AC79-1EF76F7F1336");
            settingItemProvider.Add(checkEditClearAdressen, "B66F5B76-9276-44AB-A456-C82CE40F3117");
            settingItemProvider.Add(checkEditClearAuftragslisten, "531A0C72-B46A-4F6E-B781-1CA40B89687E");
            settingItemProvider.Add(checkEditClearStunden, "F006F089-62D2-4CB3-BF8E-B4FFBD04B1E8");
            settingItemProvider.Add(checkEditClearNebenkosten, "9373449E-7565-4D7E-BC6B-D9B9B49A29FB");
            settingItemProvider.Add(checkEditClearBemerkungen, "CA3ABC4B-54A0-4982-B574-A842878AD604");
            settingItemProvider.Add(checkEditClearSchätzung, "C831D346-845E-4B5F-BDA5-4C5FD5455709");
            settingItemProvider.Add(checkEditClearGrafik, "63B870E3-2111-421B-97AB-25A5323A8E65");
            settingItemProvider.Add(checkEditClearAktenwanderung, "D44574DD-B5B5-4C8D-9941-34ADCC7B761B");
            settingItemProvider.Add(checkEditClearTermine, "8374EBB9-0DBB-46D5-8018-8C166375ABC3");
            settingItemProvider.Add(checkEditDeleteRechnungsansätze, "779B95FB-C07A-4DEE-9100-BA1B9DFFEFC9");
        }

        /// <summary>
        /// Each checkbox or radio is bound by property name to the view model. nameof keeps those
        /// names in step with the view model's properties, so a rename fails at compile time
        /// instead of at runtime.
        /// </summary>
        private void InitBinding(AufträgeLöschenViewModel aufträgeLöschenViewModel)
        {
            checkEditAufträgeLöschen.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.AuftragLöschen));
            checkEditAuftragsdatenLöschen.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.AuftragsdatenLöschen));
            checkEditClearStammdaten.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheStammdaten));
            checkEditDeleteVorgänge.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheVorgänge));
            checkEditDeleteDocuments.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheDokumente));
            checkEditClearFlurstücke.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheFlurstücke));
            checkEditClearAdressen.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheAdressen));
            checkEditClearAuftragslisten.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheAuftragslisten));
            checkEditClearStunden.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheStunden));
            checkEditClearNebenkosten.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheNebenkosten));
            checkEditClearBemerkungen.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheBemerkungen));
            checkEditClearSchätzung.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheSchätzung));
            checkEditClearGrafik.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheGrafik));
            checkEditClearAktenwanderung.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheAktenwanderung));
            checkEditClearTermine.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheTermine));
            checkEditDeleteRechnungsansätze.BindToPoco(aufträgeLöschenViewModel, nameof(AufträgeLöschenViewModel.LöscheRechnungsansätze));

            // Binds the wrapped editor's EditValue with formatting on. OnPropertyChanged writes
            // every change straight into the view model instead of waiting for the editor to
            // validate.
            editorWrapperControlVorgangsart.Edit.DataBindings.Add("EditValue", aufträgeLöschenViewModel,
                                                                   nameof(AufträgeLöschenViewModel.LöscheVorgängeMitVorgangsart), true,
                                                                   DataSourceUpdateMode.OnPropertyChanged);

            // The execute button only triggers StartCommand; the deletion itself and the Processed
            // signal come from the view model.
            simpleButtonExecute.AddCommand(this.aufträgeLöschenViewModel.StartCommand);
        }

        /// <summary>
        /// Resolves the repository item adapter from a fresh container and attaches it to the
        /// operation-type wrapper.
        /// </summary>
        private void InitControls()
        {
            context = createGEObüroContext.Invoke();

            var adapter = context.Resolve<IRepositoryItemAdapter>();

            // Set before Attach, so the wrapper already has its non-executable mode when the
            // adapter is applied.
            editorWrapperControlVorgangsart.IsExecutable = false;
            editorWrapperControlVorgangsart.Attach(adapter);
        }

        private void InitForm()
        {
            // Converts the 16 by 16 folder image to the form icon at size 16.
            Icon = ImageConverter.ConvertToIcon(Icons16.Folder_Closed_16x16, 16);
            HelpButton = true;
            // The help button shows in the caption bar because HelpButton is true. MaximizeBox and
            // MinimizeBox are false in the designer, which Windows Forms requires for this button
            // to appear.
            HelpButtonClicked += (_, __) =>
                                 {
                                     aufträgeLöschenViewModel.ShowHelpPage();
                                 };
            // Focus is set on Shown because a control cannot take focus before the form is
            // visible. It starts on the complete-delete radio, which the designer preselects.
            Shown += (_, __) =>
                     {
                         checkEditAufträgeLöschen.Focus();
                     };
        }

        /// <summary>
        /// The ids are assigned before ShowDialog so StartCommand sees them when the user executes.
        /// They are passed through unchecked; null or empty arrays reach the view model as given.
        /// </summary>
        public DialogResult ShowDialogFor(int[] auftragsIds)
        {
            aufträgeLöschenViewModel.AuftragsIds = auftragsIds;
            return ShowDialog();
        }

        /// <summary>
        /// The container is released only on explicit disposal, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (context != null)
                {
                    context.Dispose();
                    // Resetting to null makes a repeated Dispose skip the container instead of
                    // disposing it twice.
                    context = null;
                }
                if (components != null)
                    components.Dispose();
            }
            // The base call runs whether or not disposing is true, so Form cleanup always happens.
            base.Dispose(disposing);
        }
    }
}
