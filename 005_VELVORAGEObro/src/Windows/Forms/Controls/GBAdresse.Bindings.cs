/*
 * Persists, restores and binds the address detail control, and declares its serializable settings
 * class, a revenue view and the address list views. GetSettingsFromControls packs the current
 * control state into a GBAdresseSettings. SetSettingsToControls takes that object, or one of two
 * older forms (a single bool or an object array), and writes it back into the controls.
 * RestoreDialogKonfigurationFrom applies a list of key/value presets: bool values toggle the
 * section buttons, and other values are written into the current data row. AttachEditorWrapper
 * builds an Autofac container that must exist before Init and BindControlsTo use its adapter. The
 * list and revenue views bind view-model properties to their controls and rebuild grid columns or
 * data sources when those properties change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Autofac;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraVerticalGrid.Rows;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Adresse.Forms.Initializer;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using NLog;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdresse : ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, IKonfigurierbarerDialog
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each item of Settings is read as a DictionaryEntry. A bool value switches the check
        /// button for the label named by the key. Any other value is written into the column of the
        /// current row whose binding field matches the key; a null value instead moves focus to
        /// that bound control.
        /// </summary>
        public void RestoreDialogKonfigurationFrom(ArrayList Settings)
        {
            // The three salutation editors are emptied first, so they end up empty when the
            // presets supply no value for them.
            textEditAnrede.EditValue = null;
            editorWrapperControlPAnrede.Edit.EditValue = null;
            editorWrapperControlPAnrede2.Edit.EditValue = null;

            foreach (DictionaryEntry entry in Settings)
            {
                if (entry.Value is bool v)
                {
                    switch (entry.Key.ToString())
                    {
                        case "labelAnrede": checkButtonAnrede.Checked = v; break;
                        case "labelFirma": checkButtonFirma.Checked = v; break;
                        // "labelZusatz" and "labelAbteilung" both drive checkButtonAbteilung, so
                        // if both keys are present the later entry decides.
                        case "labelZusatz":
                        case "labelAbteilung": checkButtonAbteilung.Checked = v; break;
                        case "labelPerson2": checkButtonPerson2.Checked = v; break;
                        case "labelFunktion": checkButtonFunktion.Checked = v; break;
                        case "labelLand": checkButtonLand.Checked = v; break;
                        case "labelPostfach": checkButtonPostfach.Checked = v; break;
                    }
                }
                else
                {
                    // Non-bool entries need a current row; when the binding manager has no rows
                    // they are ignored.
                    if (Bm.Count > 0)
                    {

                        var row = Bm.Current as DataRowView;

                        foreach (Binding b in Bm.Bindings)
                        {
                            var fieldName = GetFieldName(b.BindingMemberInfo.BindingField);
                            if (fieldName == entry.Key.ToString())
                            {
                                if (entry.Value != null)
                                {
                                    // The value goes into the DataRowView first, and ReadValue
                                    // then pulls it back into the bound control so the editor
                                    // shows it at once.
                                    row[b.BindingMemberInfo.BindingMember] = entry.Value;
                                    b.ReadValue();
                                }
                                else b.Control.Focus();
                                
                                // Only the first binding whose field name matches the key is
                                // handled.
                                break;
                            }
                        }
                    }
                }
            }
        }

        private GBAdresseSettings GetSettingsFromControls()
        {
            // Version is not assigned here; the GBAdresseSettings constructor sets it to 1. The
            // property grid's Settings is cast to Dictionary<string, object>, so any other type
            // there throws InvalidCastException.
            return new GBAdresseSettings
            {
                PlzAutomatik = btnPLZCheck.AutomatikAktiv,
                DockLayout = dockPanelSerializationHelper.GetXMLFromLayout(dockManager),
                Settings = base.Settings,
                SplitterCollapsed = splitterItem1.IsCollapsed,
                SplitterPosition = splitterItem1.Position,
                DefaultLandId = DefaultLandId,
                DefaultBundeslandId = DefaultBundeslandId,
                IsIngModus = isIngModus,
                DefaultERechnung = (Dictionary<string, object>)defaultValuesFromERechnungsPropertyGrid.Settings,
                DefaultKontaktdatenTypen = defaultKontaktdatenTypen
            };
        }

        /// <summary>
        /// Accepts three shapes: a GBAdresseSettings, a bare bool marked as legacy, or an object
        /// array; any other value is ignored.
        /// </summary>
        private void SetSettingsToControls(object value)
        {
            if (value is GBAdresseSettings settings)
            {
                // The E-Rechnung defaults and the contact data types are applied whether or not
                // the saved mode matches the current one.
                defaultValuesFromERechnungsPropertyGrid.Settings = settings.DefaultERechnung;
                defaultKontaktdatenTypen = settings.DefaultKontaktdatenTypen;


                // Layout, PLZ automatic mode, splitter and default country/state are restored only
                // when the saved IsIngModus equals the current mode; on a mismatch the saved
                // layout is skipped entirely.
                if (isIngModus == settings.IsIngModus)
                {
                    // The handler is removed so that restoring the layout and resetting the tab
                    // index to 0 does not raise tab_SelectedIndexChanged; it is attached again
                    // below.
                    tab.SelectedPageChanged -= tab_SelectedIndexChanged;
                    btnPLZCheck.AutomatikAktiv = settings.PlzAutomatik;
                    dockPanelSerializationHelper.RestoreLayout(dockManager, settings.DockLayout);
                    base.Settings = settings.Settings;
                    tab.SelectedTabPageIndex = 0;

                    // Splitter state and default IDs are only read when Version is at least 1; a
                    // Version of 0 leaves the current values untouched.
                    if (settings.Version >= 1)
                    {
                        SetSplitterAfterLayoutControlRestore(settings);

                        DefaultBundeslandId = settings.DefaultBundeslandId;
                        DefaultLandId = settings.DefaultLandId;
                    }

                    // Tab_SelectedPageChanging nur ein Mal registrieren
                    tab.SelectedPageChanging -= Tab_SelectedPageChanging;
                    // Removing before adding leaves exactly one subscription, even when settings
                    // are applied several times.
                    tab.SelectedPageChanging += Tab_SelectedPageChanging;

                    tab.SelectedPageChanged -= tab_SelectedIndexChanged;
                    tab.SelectedPageChanged += tab_SelectedIndexChanged;

                }
            }
            else if (value is bool b) //Legacy
            {
                // The bool form carries only the PLZ automatic flag, which goes to the menu item.
                menuPLZAutomatik.Checked = b;
            }
            else if (value is object[] settingsArray)
            {
                // Array layout by length: 2 elements means [flag, base settings]; 3 or more means
                // [flag, dock layout, …, base settings]; 1 element means base settings only. An
                // empty array makes the last index -1 and throws IndexOutOfRangeException.
                if (settingsArray.Length >= 2)
                {
                    menuPLZAutomatik.Checked = (bool)settingsArray[0];
                }
                if (settingsArray.Length >= 3)
                {
                    var layout = (string)settingsArray[1];
                    dockPanelSerializationHelper.RestoreLayout(dockManager, layout);

                    // Set only on this array path, after the layout string has been restored.
                    dockManager.DockingOptions.HideImmediatelyOnAutoHide = true;
                }
                base.Settings = settingsArray[settingsArray.Length - 1];
            }
        }

        /// <summary>
        /// FormDetail nicht nach dem Anzeigen in einem Formular ändern
        /// </summary>
        /// <param name="settings"></param>
        private void SetSplitterAfterLayoutControlRestore(GBAdresseSettings settings)
        {
            // Requires the control to be hosted on a FormDetail; the cast throws for any other
            // form.
            var form = (FormDetail)FindForm();
            // If the form is already visible the splitter is set now. Otherwise the update waits
            // for ReadyForLoadingChanged, so the values are applied after the layout control has
            // restored itself.
            if (form.IsShown)
            {
                UpdateSplitter();
                return;
            }
            form.ObjektController.ReadyForLoadingChanged += ObjektController_ReadyForLoadingChanged;

            return;

            void ObjektController_ReadyForLoadingChanged(object sender, EventArgs e)
            {
                // The handler detaches itself on its first call, so the splitter is updated only
                // once per registration.
                form.ObjektController.ReadyForLoadingChanged -= ObjektController_ReadyForLoadingChanged;
                UpdateSplitter();
            }
            void UpdateSplitter()
            {
                Action action = () =>
                {
                    splitterItem1.IsCollapsed = settings.SplitterCollapsed;
                    splitterItem1.Position = settings.SplitterPosition;
                };
                // BeginInvoke queues the assignment on the control's UI thread, so it runs after
                // the current message has been handled. It needs the control's window handle to
                // exist.
                BeginInvoke(action);
            }
        }

        /// <summary>
        /// The container must be built and repositoryAdapter resolved before any AttachEditor call,
        /// because AttachEditor reads both context and repositoryAdapter.
        /// </summary>
        private void AttachEditorWrapper()
        {
            var containerBuilder = CreateContainerBuilder();
            context = containerBuilder.Build();

            repositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();

            AttachEditor(editorWrapperControlBlz);
            AttachEditor(editorWrapperControlBundesland);
            AttachEditor(editorWrapperControlDebitorenKonto);
            AttachEditor(editorWrapperControlFunktion);
            AttachEditor(editorWrapperControlKreditorenKonto);
            AttachEditor(editorWrapperControlLand);
            AttachEditor(editorWrapperControlPAnrede);
            AttachEditor(editorWrapperControlPAnrede2);
            AttachEditor(editorWrapperControlTitel);
            AttachEditor(editorWrapperControlTitel2);
            AttachEditor(editorWrapperControlVorlage);
            AttachEditor(editorWrapperControlBenutzerAngelegt);
            AttachEditor(editorWrapperControlBenutzerGeändert);
            AttachEditor(editorWrapperControlAnonymisiertDurch);
            AttachEditor(editorWrapperControlStundensatz);
        }

        private ContainerBuilder CreateContainerBuilder()
        {
            var rb = new ContainerBuilder();

            GEObüro.Editors.IoC.Register(rb, true);
            // Resolving the name "GBAdresskonfiguration" as RepositoryItem yields a
            // RepositoryItemGridLookUpEdit. With Autofac's default lifetime this is a new instance
            // per resolve.
            rb.RegisterType<RepositoryItemGridLookUpEdit>().Named<RepositoryItem>("GBAdresskonfiguration");

            return rb;
        }

        private void AttachEditor(EditorWrapperControl control)
        {
            // Each wrapper gets the shared adapter and its own IExecutor resolved from the
            // container.
            control.Attach(repositoryAdapter, context.Resolve<IExecutor>());
        }

        protected void BindControlsTo(object dataSource)
        {
            // The XRechnung binder is created but not stored. It receives a delegate rather than a
            // value, so it reads the current E-Rechnung defaults each time it needs them.
            new BindAdresseXRechnungKonfiguration(propertyGridControlXRechnung, Bm, kontaktdatenViewModel, () => (Dictionary<string, object>)defaultValuesFromERechnungsPropertyGrid.Settings);

            // Each call below binds the control's EditValue to the named member of dataSource.
            var dc = new ControlDataBinder(dataSource, "EditValue");

            dc.BindTo(editorWrapperControlBlz.Edit, "#Blz");
            dc.BindTo(editorWrapperControlBundesland.Edit, "#Bundesland");
            dc.BindTo(editorWrapperControlDebitorenKonto.Edit, "#Konto");
            dc.BindTo(editorWrapperControlFunktion.Edit, "#Funktion");
            dc.BindTo(editorWrapperControlKreditorenKonto.Edit, "#Konto#Kreditor");
            dc.BindTo(editorWrapperControlLand.Edit, "#Land");
            dc.BindTo(editorWrapperControlPAnrede.Edit, "#PAnrede");
            dc.BindTo(editorWrapperControlPAnrede2.Edit, "#PAnrede#PAnrede2");
            dc.BindTo(editorWrapperControlTitel.Edit, "#Titel");
            dc.BindTo(editorWrapperControlTitel2.Edit, "#Titel#Titel2");

            dc.BindTo(editorWrapperControlBenutzerAngelegt.Edit, "#Benutzer_#angelegt");
            dc.BindTo(editorWrapperControlBenutzerGeändert.Edit, "#Benutzer_#geändert");
            dc.BindTo(editorWrapperControlAnonymisiertDurch.Edit, "#Benutzer_#anonymisiert");
            dc.BindTo(editorWrapperControlStundensatz.Edit, "#Stundensatz");            

            dc.BindTo(textEdiKreditrahmen, "Kreditrahmen");
            dc.BindTo(textEditAbteilung, "Abteilung");
            // textEditAbteilung and textEditZusatz are bound to the same Abteilung column, so they
            // show and edit one value. This matches the shared button for labelZusatz and
            // labelAbteilung in RestoreDialogKonfigurationFrom.
            dc.BindTo(textEditZusatz, "Abteilung");            

            dc.BindTo(textEditAnrede, "Anrede");
            dc.BindTo(textEditGeburtsName, "GebName");
            dc.BindTo(textEditGeburtsOrt, "GebOrt");
            dc.BindTo(textEditHausnr, "HausNr");
            dc.BindTo(textEditKontoNummer, "Kontonr");
            dc.BindTo(textEditKundenNummer, "Kundennummer");
            dc.BindTo(textEditKurzname, "Kurzname");
            dc.BindTo(buttonEditNachname, "Nachname");
            dc.BindTo(buttonEditNachname2, "Nachname2");
            dc.BindTo(textEditOrt, "Ort");
            dc.BindTo(textEditPlz, "Plz");
            dc.BindTo(textEditPostfach, "Postfach");
            dc.BindTo(textEditPostfachOrt, "PostfachOrt");
            dc.BindTo(textEditPostfachPlz, "PostfachPlz");
            dc.BindTo(textEditStraße, "Strasse");
            dc.BindTo(textEditVorname, "Vorname");
            dc.BindTo(textEditVorname2, "Vorname2");
            dc.BindTo(memoEditBemerkung, "Bemerkung");
            dc.BindTo(memoEditBriefanrede, "Briefanrede");
            dc.BindTo(memoEditFirma, "Firma");
        }

        private void SetMaxLength(DataColumnCollection columns)
        {
            // Each listed editor gets a maximum length taken from the data column it is bound to,
            // looked up in columns.
            new TextEditMaxLengthSetterByBinding(columns,
             textEdiKreditrahmen,
             textEditAbteilung,
             textEditAnrede,
             textEditGeburtsName,
             textEditGeburtsOrt,
             textEditHausnr,
             textEditKontoNummer,
             textEditKundenNummer,
             textEditKurzname,
             buttonEditNachname,
             buttonEditNachname2,
             textEditOrt,
             textEditPlz,
             textEditPostfach,
             textEditPostfachOrt,
             textEditPostfachPlz,
             textEditStraße,
             textEditVorname,
             textEditVorname2,
             memoEditBemerkung,
             memoEditBriefanrede,
             memoEditFirma,
             textEditZusatz
             );

            // This runs after the column-based setter, so it replaces whatever limit the Kontonr
            // column would have given this editor.
            textEditKontoNummer.Properties.MaxLength = 43; //6 BLZ + 1 sep + 35 Kontonr + 1 sep
        }

        private void Init()
        {
            communicator = CoreFactory.CreateUserCommunicator(null);

            // The controller receives a callback that lets the user pick one row from a PLZ lookup
            // table.
            controller = new AdresseController(table => FormPLZPrüfung.SelectTableRow(table, null));

            // A direct cast, so the Vorlage wrapper's editor must derive from LookUpEditBase. The
            // standard text style allows typing, and ImmediatePopup opens the list while the user
            // types.
            LookUpEditBase vorlageRootBtn = (LookUpEditBase)editorWrapperControlVorlage.Edit;
            vorlageRootBtn.Properties.TextEditStyle = TextEditStyles.Standard;
            vorlageRootBtn.Properties.ImmediatePopup = true;

            // Access rights for "Adresstyp" decide whether templates may be saved or deleted from
            // the Vorlage editor.
            var zR = GEObüroMain.getZugriffsRecht("Adresstyp", true);
            new AdressVorlageInitializer(communicator, editorWrapperControlVorlage, GBDB.Instance, this, repositoryAdapter, zR.Speichern.Erlaubt, zR.Löschen.Erlaubt);
            new BundeslandFilterInitializer(editorWrapperControlBundesland, editorWrapperControlLand);

            // The first delegate stores the editor's current value as the default country; a
            // non-int value or a non-lookup control yields null. The second delegate clears the
            // default.
            new AddStandardwertContextMenuInitializer(editorWrapperControlLand.Edit, control =>
            {
                DefaultLandId = (control as LookUpEditBase)?.EditValue as int?;
            }, () =>
            {
                DefaultLandId = null;
            });

            new AddStandardwertContextMenuInitializer(editorWrapperControlBundesland.Edit, control =>
            {
                DefaultBundeslandId = (control as LookUpEditBase)?.EditValue as int?;
            }, () =>
            {
                DefaultBundeslandId = null;
            });

            new TextEditTextBausteinInitializer(memoEditBemerkung);
            new TextEditTextBausteinInitializer(memoEditBriefanrede);
            new TextEditTextBausteinInitializer(memoEditFirma);

            // The callback only calls CheckPlz while the PLZ button's automatic mode is on. It is
            // tied to the Plz, Ort and Straße editors and to the form found at call time.
            new TabKeyMonitorInitializer(() =>
            {
                if (btnPLZCheck.AutomatikAktiv)
                {
                    CheckPlz();
                }
            }, () => FindForm(), textEditPlz, textEditOrt, textEditStraße);

            // Ort is copied into PostfachOrt only when a Postfach is entered and PostfachOrt is
            // still empty, so an existing PostfachOrt is never overwritten.
            new TabKeyMonitorInitializer(() =>
            {
                //Postfachort kopieren
                if (textEditPostfach.Text.Length > 0 && textEditPostfachOrt.Text.Length == 0)
                {
                    textEditPostfachOrt.Text = textEditOrt.Text;
                }

                if (btnPostfachPLZ.AutomatikAktiv)
                {
                    CheckPostfachPlz();
                }
            }, () => FindForm(), textEditPostfach, textEditPostfachPlz, textEditPostfachOrt);

            // Nachname2: "Enter" an der ersten Stelle setzen
            buttonEditNachname2.Enter += Nachname2_Enter;

            new MemoPopUpInitializer(memoEditFirma.Properties, GEObüroMain.GBEinstellungen);
            new MemoPopUpInitializer(memoEditBriefanrede.Properties, GEObüroMain.GBEinstellungen);
            // The prompt text is active only while no new-record processing is running.
            new TextEditPrompt2TextInitializer(memoEditBriefanrede, () => !isNeuProcessing);

            // GetSettingsFromControls, SetSettingsToControls and BindControlsTo all use this
            // object, so they depend on Init having run first.
            defaultValuesFromERechnungsPropertyGrid = new PropertyGridDefaultValuesSettings(propertyGridControlXRechnung, null, null);
        }
    }

    /// <summary>
    /// Settings snapshot saved and restored by GBAdresse; it is marked Serializable for storage.
    /// </summary>
    [Serializable]
    public class GBAdresseSettings : BaseSettings
    {
        public bool PlzAutomatik { get; set; }

        public string DockLayout { get; set; }

        public bool SplitterCollapsed { get; set; }
        public int SplitterPosition { get; set; }

        /// <summary>
        /// The DefaultValue attribute lets serializers that honour it omit a false value.
        /// </summary>
        [DefaultValue(false)]
        public bool IsIngModus { get; set; }
        public int? DefaultLandId { get; set; }
        public int? DefaultBundeslandId { get; set; }
        /// <summary>
        /// Contact data types are stored as integer IDs; SetSettingsToControls assigns this array
        /// to the control without a null check.
        /// </summary>
        public int[] DefaultKontaktdatenTypen { get; set; }
        public int Version { get; set; }
        public Dictionary<string, object> DefaultERechnung { get; set; }

        public GBAdresseSettings()
        {
            // New instances get Version 1, the value SetSettingsToControls requires before it
            // restores the splitter and default IDs.
            Version = 1;
        }    
    }

    /// <summary>
    /// Revenue view for an address. Column visibility follows the view model's flags and is
    /// recomputed whenever the grid view selection changes.
    /// </summary>
    public class GBUmsätze : MultiObjektView<Adresse.Umsätze.UmsätzeViewModel>
    {
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public Adresse.Umsätze.Forms.UmsätzeControl UmsätzeControl => (Adresse.Umsätze.Forms.UmsätzeControl)MainControl;

        public GBUmsätze(Adresse.Umsätze.UmsätzeViewModel viewModel, Adresse.Umsätze.Forms.UmsätzeControl control) :
            base(viewModel, control, "7740B03A-195A-48A6-9698-3CB8C34BBFDA", null)
        {
            // Settings items are added when the settings manager queries them, and columns are set
            // up whenever the grid view manager raises InitColumns.
            SettingsControlManager.QueryItems += AddSettingsItems;
            gridControlViewManager.InitColumns += InitColumns;
        }

        protected void InitColumns()
        {
            // Order and invoice columns appear only when ShowDetails is set.
            gridControlViewManager.ShowColumn("#Auftrag", ViewModel.ShowDetails);
            gridControlViewManager.ShowColumn("#Rechnung", ViewModel.ShowDetails);
            
            // Indirect and total amounts are shown only when the address has sub-addresses;
            // otherwise only the direct amount is visible.
            var showUnteradressen = ViewModel.HasUnteradressen();
            gridControlViewManager.ShowColumn("BetragIndirekt", showUnteradressen);
            gridControlViewManager.ShowColumn("BetragGesamt", showUnteradressen);

            gridControlViewManager.SetColumnSummenSummary("BetragDirekt");
            gridControlViewManager.SetColumnSummenSummary("BetragIndirekt");
            gridControlViewManager.SetColumnSummenSummary("BetragGesamt");

            // The Monat column may be missing from the current layout; if present, it gets a text
            // editor with month formatting.
            var clm = UmsätzeControl.GridView.Columns.ColumnByFieldName("Monat");

            if (clm != null)
            {
                var re = new RepositoryItemTextEdit();
                new TextEditMonatFormatInitializer(re);
                clm.ColumnEdit = re;
            }
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            // The initializer is kept so that Notify_PropertyChanged_AnsichtChanged can compare
            // against its controller's property name.
            barSettingsInitializer = settingItemProvider.Add(
                                         UmsätzeControl.Bar,
                                         gridControlViewManager.GridControl,
                                         "AAB77355-C400-473E-8766-A83646877BAE");

            var barSettingsController = (INotifyPropertyChanged)barSettingsInitializer.Controller;
            // Removing before adding keeps a single subscription when settings items are queried
            // more than once.
            barSettingsController.PropertyChanged -= Notify_PropertyChanged_AnsichtChanged;
            barSettingsController.PropertyChanged += Notify_PropertyChanged_AnsichtChanged;
        }

        private void Notify_PropertyChanged_AnsichtChanged(object sender, PropertyChangedEventArgs e)
        {
            // When another saved view is selected, the column rules are applied again, so the new
            // view shows the same visibility and sum settings.
            if (e.PropertyName == nameof(barSettingsInitializer.Controller.SelectedItemName))
            {
                InitColumns();
            }
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var controlDataBinder = new ControlDataBinder(notify, "EditValue");

            // The two radio buttons and the details check box are bound two-way to the view
            // model's display flags through EditValue.
            controlDataBinder.BindTo(UmsätzeControl.RadioButtonAuftraggeber, nameof(ViewModel.ShowAuftraggeber), nameof(UmsätzeControl.RadioButtonAuftraggeber.EditValue));
            controlDataBinder.BindTo(UmsätzeControl.RadioButtonKostenträger, nameof(ViewModel.ShowKostenträger), nameof(UmsätzeControl.RadioButtonKostenträger.EditValue));
            controlDataBinder.BindTo(UmsätzeControl.CheckBoxDetails, nameof(ViewModel.ShowDetails), nameof(UmsätzeControl.CheckBoxDetails.EditValue));
        }
    }

    /// <summary>
    /// Base view for list-type view models. It binds name, remark and colour editors, applies
    /// column policies, and swaps the grid's data source when DataSourceListen changes.
    /// </summary>
    public class BaseListenView : GBObjektView<Adressliste.ListenViewModel<ListenItem>, int>
    {
        private Adressliste.BaseListenControl ListenControl => (Adressliste.BaseListenControl)MainControl;

        public BaseListenView(Adressliste.ListenViewModel<ListenItem> viewModel, Control control): base(viewModel, control)
        {
            SettingsControlManager.QueryItems += AddSettingsItems;

            InitNavigator();
            RemoveTextFromColorEdit();
            SetTextEditLengthForName();
            DeleteRowByKey();
            SetPolicies();


            // Each load first sets DataSourceListen to null. If that raises PropertyChanged,
            // ExecuteBindingFor empties the grid before the new data arrives.
            viewModel.LoadCommand.Executing += (_, _) => viewModel.DataSourceListen = null;
        }

        private void InitNavigator()
        {
            AutoUpdateNavigator = true;
        }

        private void RemoveTextFromColorEdit()
        {
            // The colour editor shows only the colour swatch and no text.
            ListenControl.ColorEditFarbe.CustomDisplayText += (_, e) => e.DisplayText = string.Empty;
        }

        private void SetTextEditLengthForName()
        {
            // Reads the StringLength attribute on IListenItem.Name by reflection. If the property
            // or the attribute is missing, the result is null and -1 is assigned as MaxLength.
            var stringLengthAttribute = (typeof(IListenItem))
                .GetProperty(nameof(IListenItem.Name))
                ?.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.StringLengthAttribute), false) is { Length: > 0 } attributes
                ? attributes[0] as System.ComponentModel.DataAnnotations.StringLengthAttribute : null;

            ListenControl.TextEditName.Properties.MaxLength = stringLengthAttribute?.MaximumLength ?? -1;
        }

        private void DeleteRowByKey()
        {
            new GridControlDeleteRowsByKeyInitializer(ListenControl.GridControl, ListenControl.GridView);
        }

        private void SetPolicies()
        {
           // Column rules for the grid come from an AdresslistePolicy built on this view model.
           var policyManager = new Core.Security.DefaultPolicyManager(new Adressliste.AdresslistePolicy(ViewModel));
           ListenControl.AutoGridColumnManager.SetPolicyManager(ListenControl.GridView, policyManager);
        }

        protected override void InitDataBinding(INotifyPropertyChanged notifyAdressliste)
        {
            base.InitDataBinding(notifyAdressliste);
            
            var dc = new ControlDataBinder(notifyAdressliste, "EditValue");

            // The name editor follows NameReadOnly, while remark and colour follow the general
            // ReadOnly flag; the two flags are bound independently.
            dc.BindTo(ListenControl.TextEditName, nameof(ViewModel.NameReadOnly), nameof(ListenControl.TextEditName.ReadOnly));
            dc.BindTo(ListenControl.MemoEditBemerkung, nameof(ViewModel.ReadOnly), nameof(ListenControl.MemoEditBemerkung.ReadOnly));
            dc.BindTo(ListenControl.ColorEditFarbe, nameof(ViewModel.ReadOnly), nameof(ListenControl.ColorEditFarbe.ReadOnly));
            
            dc.BindTo(ListenControl.TextEditName, nameof(ViewModel.Name), nameof(ListenControl.TextEditName.EditValue));
            dc.BindTo(ListenControl.MemoEditBemerkung, nameof(ViewModel.Bemerkung), nameof(ListenControl.MemoEditBemerkung.EditValue));
            dc.BindTo(ListenControl.ColorEditFarbe, nameof(ViewModel.Farbe), nameof(ListenControl.ColorEditFarbe.EditValue));

            // Only DataSourceListen is handled by hand; ExecuteBindingFor ignores every other
            // property name.
            notifyAdressliste.PropertyChanged += (_, e) => ExecuteBindingFor(e.PropertyName);
        }

        private void ExecuteBindingFor(string propertyName)
        {
            if (propertyName == nameof(ViewModel.DataSourceListen))
            {
                try
                {
                    // BeginUpdate and EndUpdate bracket the assignment in try/finally, so the grid
                    // leaves update mode even if setting DataSource throws.
                    ListenControl.GridControl.BeginUpdate();
                    ListenControl.GridControl.DataSource = ViewModel.DataSourceListen;
                }
                finally
                {
                    ListenControl.GridControl.EndUpdate();
                }
            }
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(ListenControl.GridControl, 
                ListenControl.GridControlGuid, ListenControl.GridControlName);
        }

        /// <summary>
        /// The list grid is written to the report only when the base report succeeded, and the base
        /// result is returned unchanged.
        /// </summary>
        public override bool WriteReport(Reports.ReportWriter rp)
        {
            var result = base.WriteReport(rp);
            if(result)
            {
                rp.Write(ListenControl.GridControl, false);
            }

            return result;
        }
    }

    public class GBAdressliste : BaseListenView
    {
        public GBAdressliste(Adressliste.AdresslisteViewModel viewModel, Adressliste.BaseListenControl control) : base(viewModel, control)
        {
            // AddSettingsItems reads these two values, so they must be set before the settings
            // items are queried.
            control.GridControlGuid = "3ED6C05A-7D10-4330-82B6-0DF79035F0FC";
            control.GridControlName = "Liste der Adressen";
        }
    }
}
