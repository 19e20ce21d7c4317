/*
 * Wires the order editing control to its data and settings. Settings move both ways through a
 * GBAuftragSettings object: GetSettingsFromControls gathers base settings, the static default
 * responsible employee id, the mode and the info dock state, and SetSettingsToControls writes them
 * back. The editor wrappers are attached to a repository adapter and an executor resolved from a
 * lazily built Autofac container. BindControlsTo ties each editor to a column of the order
 * DataTable, and InitMitarbeiterComboBox adds a context menu that sets or clears the default
 * responsible employee.
 */
using Autofac;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auftrag.Forms;
using VELVORA.GEObüro.Auftrag.Initializer;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.ExpressSchriftverkehr;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEOgraf.Data;
using VELVORA.Ressource;
using NLog;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, VELVORA.Core.Contracts.Settings.ISettingItemGenerator
    {
        public static bool MarkImportedData = false;

        /// <summary>
        /// The employee default is stored in a static on GBComboBoxMitarbeiter, not on this
        /// control, so the snapshot captures a value shared by every employee combo box.
        /// </summary>
        GBAuftragSettings GetSettingsFromControls()
        {
            return new GBAuftragSettings
            {
                Settings = base.Settings,
                DefaultVerantwortlicherMitarbeiterID = GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID,
                IngModus = ingModus,
                InfoDockAutoHide = InfoDockAutoHide
            };
        }

        void SetSettingsToControls(GBAuftragSettings auftragSettings)
        {
            // Restores the shared static default, the reverse of GetSettingsFromControls, so a
            // save-and-restore round trip brings the same employee back.
            base.Settings = auftragSettings.Settings;
            GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID = auftragSettings.DefaultVerantwortlicherMitarbeiterID;

            // The tab pages are rebuilt and reset to the first page only when the stored IngModus
            // equals the current ingModus; otherwise the tabs stay as they are.
            if (auftragSettings.IngModus == ingModus)
            {
                // The handler is detached so that refreshing the pages and forcing page 0 do not
                // run tab_SelectedIndexChanged.
                tab.SelectedPageChanged -= tab_SelectedIndexChanged;
                refreshTabPages(false);
                ((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPageIndex = 0;
                // Removing the handler again before adding it leaves exactly one subscription,
                // however many times this method runs.
                tab.SelectedPageChanged -= tab_SelectedIndexChanged;
                tab.SelectedPageChanged += tab_SelectedIndexChanged;
            }            
            // Assigned last, after the tabs are settled, and independent of the IngModus check.
            InfoDockAutoHide = auftragSettings.InfoDockAutoHide;
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Builds the container only on the first call and reuses it afterwards, so repeated calls
        /// share one adapter source.
        /// </summary>
        void AttachEditorWrapper()
        {
            if (context == null)
            {
                Autofac.ContainerBuilder builder = GEObüro.Editors.IoC.CreateBuilder();
                this.context = builder.Build();
            }

            // The same adapter and executor instance is handed to all seven wrappers below, so
            // every lookup editor here works through one shared adapter.
            repositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
            
            var executor = context.Resolve<VELVORA.Core.Contracts.IExecutor>();

            stammdatenControl.editorWrapperControlProjekt.Attach(repositoryAdapter, executor);
            stammdatenControl.editorWrapperControlAuftragsart.Attach(repositoryAdapter, executor);
            stammdatenControl.editorWrapperControlLagerort.Attach(repositoryAdapter, executor);
            stammdatenControl.editorWrapperControlVerantwortlich.Attach(repositoryAdapter, executor);

            // The client and company lookups also have their editor buttons removed after
            // attaching, so these two offer no button actions.
            editorWrapperControlAuftraggeber.Attach(repositoryAdapter, executor);
            editorWrapperControlSchätzungAdresse.Attach(repositoryAdapter, executor);
            editorWrapperControlFirma.Attach(repositoryAdapter, executor);

            ((LookUpEditBase)editorWrapperControlAuftraggeber.Edit).Properties.Buttons.Clear();
            ((LookUpEditBase)editorWrapperControlFirma.Edit).Properties.Buttons.Clear();
        }

        /// <summary>
        /// The initializers are created only for their side effects on the passed editors; no
        /// reference to them is kept.
        /// </summary>
        void AddEvents()
        {
            dockPanelInfo.VisibilityChanged += DockPanelInfo_VisibilityChanged;

            new PathEditInitializer(stammdatenControl.buttonEditDatenVerzeichnis);
            new TextEditAsDoubleInitializer(stammdatenControl.textEditRechtswert);
            new TextEditAsDoubleInitializer(stammdatenControl.textEditHochwert);
            new TextEditTextBausteinInitializer(stammdatenControl.memoEditBetreff);
            new MemoPopUpInitializer(stammdatenControl.memoEditBetreff.Properties, GEObüroMain.GBEinstellungen);
        }

        void DockPanelInfo_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            // A Hidden state is ignored so that closing the panel does not overwrite the
            // remembered auto-hide choice; any other state records whether the panel is in
            // AutoHide.
            if (dockPanelInfo.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden)
            {
                this.InfoDockAutoHide = dockPanelInfo.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            }
        }

        /// <summary>
        /// Names starting with '#' are foreign-key columns of the data source. The binder's default
        /// property and the per-call property are both EditValue.
        /// </summary>
        void BindControlsTo(DataTable dataSource)
        {
            // Like the initializers in AddEvents, these objects act on the passed controls when
            // constructed and are not kept.
            new BindAuftragXRechnungKonfiguration(stammdatenControl.propertyGridControlXRechnung, Bm);
            new StrikeOutArichiviertInitializer(stammdatenControl.editorWrapperControlVerantwortlich.Edit);

            var binder = new ControlDataBinder(dataSource, "EditValue");
            binder.BindTo(stammdatenControl.editorWrapperControlProjekt.Edit, "#Projekt", "EditValue");
            // Only this binding is kept, because its Parse event runs when a value is written back
            // from the editor to the row, that is, after a change in the editor.
            Binding auftragsartBinding = binder.BindTo(stammdatenControl.editorWrapperControlAuftragsart.Edit, "#Auftragsart", "EditValue");
            SubscribeToAuftragsartChangingByUser(auftragsartBinding);
            binder.BindTo(stammdatenControl.editorWrapperControlLagerort.Edit, "#Lagerort", "EditValue");
            binder.BindTo(stammdatenControl.editorWrapperControlVerantwortlich.Edit, "#Mitarbeiter#verantwortlich", "EditValue");
            binder.BindTo(stammdatenControl.textEditObjekt, ObjektName, "EditValue");
            binder.BindTo(stammdatenControl.textEditLagebezeichnung, "Lage", "EditValue");
            binder.BindTo(stammdatenControl.memoEditBetreff, "Betreff", "EditValue");
            binder.BindTo(stammdatenControl.buttonEditDatenVerzeichnis, "TechnikPfad", "EditValue");
            binder.BindTo(stammdatenControl.textEditBodenwert, "Bodenwert", "EditValue");
            binder.BindTo(stammdatenControl.textEditGebäudewert, "Gebäudewert", "EditValue");
            binder.BindTo(stammdatenControl.textEditNormalherstellungskosten, "Normalherstellungskosten", "EditValue");
            binder.BindTo(stammdatenControl.textEditHochwert, "Hochwert", "EditValue");
            binder.BindTo(stammdatenControl.textEditRechtswert, "Rechtswert", "EditValue");
            binder.BindTo(textEditAuftragAngelegt, "AngelegtAm", "EditValue");
            binder.BindTo(editorWrapperControlAuftraggeber.Edit, "Auftraggeber", "EditValue");
            binder.BindTo(editorWrapperControlSchätzungAdresse.Edit, "#Adresse#Schätzung", "EditValue");
            binder.BindTo(editorWrapperControlFirma.Edit, "#Firma", "EditValue");
            // Bound directly through DataBindings rather than through the binder, so no
            // binder-specific handling applies to this field.
            Korrespondenznr.DataBindings.Add("EditValue", dataSource, "Korrespondenznr");

            // The plain-text mode and the font come from the global settings and are applied
            // before the Notizen binding is created.
            stammdatenControl.rtfTextBoxNotizen.PlainTextOnly = GEObüroMain.GBEinstellungen.SaveNotizenAsPlainText;
            new NotizenRtfFontInitializer(stammdatenControl.rtfTextBoxNotizen, GEObüroMain.GBEinstellungen.SchriftartNotizen);
            binder.BindTo(stammdatenControl.rtfTextBoxNotizen, "Notizen", "EditValue");
        }

        void SubscribeToAuftragsartChangingByUser(Binding binding)
        {
            binding.Parse += AuftragsartChanged_SendToZusAuftragsdaten;
        }

        void SetMaxLength(DataColumnCollection columns)
        {
            // Each of the four editors takes its maximum length from the column it is bound to in
            // the given collection.
            new TextEditMaxLengthSetterByBinding(columns, new TextEdit[]
            {
                stammdatenControl.textEditObjekt,
                stammdatenControl.textEditLagebezeichnung,
                stammdatenControl.memoEditBetreff,
                stammdatenControl.buttonEditDatenVerzeichnis
            });
        }

        void InitMitarbeiterComboBox()
        {
            // The flag makes sure the context menu is added only once per control, even if this is
            // called on every load.
            if (!initMitarbeiter)
            {
                initMitarbeiter = true;
                // The first action stores the current editor value as the shared default; 'as
                // int?' turns a non-integer or empty value into null, which clears the default the
                // same way the second action does.
                new AddStandardwertContextMenuInitializer(stammdatenControl.editorWrapperControlVerantwortlich.Edit, control =>
                {
                    GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID =
                        stammdatenControl.editorWrapperControlVerantwortlich.Edit.EditValue as int?;
                }, () =>
                {
                    GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID = null;
                });
            }
        }
    }
}
