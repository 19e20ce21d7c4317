/*
 * Shows Vorgänge in an editable grid built on MultiObjektView. In designer mode the constructor
 * does nothing beyond the base call. Otherwise it shows wait indicators during loading, marks some
 * columns read-only, enables row deletion, and registers settings, an IExecutor and several grid
 * behaviors. These behaviors cover clipboard, status colors, double-click dates, dragging rows and
 * dropping files. InitDataBinding then builds the context menu. Its named values, such as
 * archiviert, #Rechnung, IsFibuVorgang and IsRechnungsVorgang, are computed from the selected row
 * using repositories. A load-more button stays hidden unless the view model reports
 * IsTableLoadLimitActive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.Vorgangs.Behaviors;
using VELVORA.GEObüro.Vorgangs.Initializers;
using VELVORA.GEObüro.Vorgangs.Policies;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.XRechnungEditor;
using VELVORA.GEObüro.XtraGrid;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBVorgangsliste : MultiObjektView<VorgangsViewModel>
    {
        #region Componente Designer

        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Vorgangsliste UC für FormGridControl
        /// </summary>
        public VorgangsControl VorgangsControl { get {return MainControl as VorgangsControl; }}

        /// <summary>
        /// GetArchiviert and GetRechnungsId use these instance-level repositories.
        /// </summary>
        private OleDbAuftragRepository auftragRepository = new OleDbAuftragRepository(GBDB.Instance);
        private RechnungRepository rechnungRepository = new RechnungRepository(GBDB.Instance);

        #region Constructors and Destructors

        /// <summary>
        /// initializes a new instance of the <see cref="GBVorgangsliste"/> class.
        /// </summary>
        public GBVorgangsliste(VorgangsViewModel viewModel, VorgangsControl control, VorgangsPolicy policy, IGEObüroEinstellungen einstellungen)
            : base(viewModel, control, "FF3AA0B7-5596-403A-88F7-2F8FDC159C12", policy)
        {
            // In designer mode the constructor returns right after the base call, so none of the
            // wiring below happens.
            if (Designer.DesignMode)
                return;

            ShowStatus();
            SetTabellenNameForSchreibschutz();

            // Users may delete rows in this grid.
            gridControlViewManager.AllowDeleteRows = true;

            SettingsControlManager.QueryItems += (provider)=>AddSettingsItems(provider);

            RegisterExecutor();
            InitBehaviors();
            ConfigureColumns();

            ViewModel.OnSaveChangesBeforeLoad = null;

            // The button text is used as a format string. For example, if it contains {0} and
            // TableLoadLimit is 500, the placeholder becomes 500. This happens once, so a later
            // change of the limit does not update the text.
            VorgangsControl.simpleButtonItemLoad.Text = (string.Format(VorgangsControl.simpleButtonItemLoad.Text, einstellungen.TableLoadLimit));
            // The button starts hidden; the PropertyChanged handler added in InitDataBinding shows
            // it.
            VorgangsControl.simpleButtonItemLoad.Visible = false;

            // The handler runs every time the grid manager initializes its columns.
            gridControlViewManager.InitColumns += ShowOrHideAbschnittColumn;
        }

        private void ShowStatus()
        {
            var initializer = VorgangsControl.AutoGridColumnInitializer;
            var manager = initializer.AutoGridColumnManager;
            var command = ViewModel.LoadCommand;
            // Show and Hide are paired on each source's start and end events. This covers three
            // phases: the load command, column adjustment and table data loading.
            command.Executing += (_, __) => WaitController.Show("Vorgänge", "Werden geladen");
            command.Executed += (_, __) => WaitController.Hide();

            manager.BeforeAdjustColumns += (_, __) => WaitController.Show("Tabellenspalten", "Vorbereiten");
            manager.AfterAdjustColumns += (_, __) => WaitController.Hide();

            initializer.BeforeLoad += (_, __) => WaitController.Show("Tabellendaten", "Werden geladen");
            initializer.AfterLoad += (_, __) => WaitController.Hide();
        }

        #endregion

        #region methods
        private void SetTabellenNameForSchreibschutz()
        {
            VorgangsControl.AutoGridColumnInitializer.AutoGridColumnManager.TabellenName = "GBVorgang";
        }

        private void ConfigureColumns()
        {
            var manager = VorgangsControl.AutoGridColumnManager;

            // The cast requires the manager to be a DefaultGridColumnManager; any other type
            // raises InvalidCastException.
            var dgcManager = (DefaultGridColumnManager)manager.Manager;
            // Frist and Ende are added to the manager's date fields.
            dgcManager.DateFields.Add("Frist");
            dgcManager.DateFields.Add("Ende");

            manager.PrepareColumn += Manager_PrepareColumn;
            
        }

        private void Manager_PrepareColumn(GridColumn gridColumn)
        {
            // Only the listed field names are made read-only. There is no default branch, so every
            // other column keeps its editability.
            switch (gridColumn.FieldName)
            {
                case "Buchungszeichen":
                case "Korrespondenznr":
                case "#GEOgrafProjekt":
                case "#VorgangsStatus":
                case "#Rechnungsdaten":
                case "#Dokument":
                case "#GEOgrafHistorie":
                case "Betrag":
                case "Gezahlt":
                case "#Eingangsrechnung":
                case "#Kostenstelle":
                    gridColumn.OptionsColumn.ReadOnly = true;
                    break;
            }
        }

        private void InitBehaviors()
        {
            var gridView = VorgangsControl.GridView;

            new VorgangsClipboardBehavior(gridView, VorgangsControl.AutoGridColumnInitializer);
            new VorgangsStatusColorBehavior(gridView);
            // The double-click behavior is given the columns Ende and EditDatum.
            new GridViewSetCurrentDateOnDoubleClickBehavior(gridView, "Ende", "EditDatum");

            // A silent requery on activation happens only when Vorgang.Changed is true and the
            // grid already has a data source. Activation before the first load therefore does not
            // query.
            new SilentRequeryOnActivatedInitializer(this, 
                () => Vorgang.Changed && VorgangsControl.GridControl.DataSource != null);

            RefreshDokumentSpalteWennEinDokumentHinzugefügtWurde();

            // New rows get their default values through SetCurrentTimeForDefaultValue, which runs
            // SetDefaultEditTimeCommand.
            gridControlViewManager.GridControlFeatures.GridViewFeatureInitializer.ShowDefaultValuesInNewRows(gridView, SetCurrentTimeForDefaultValue);

            // Dragged rows are moved. Each row value is cast to DataRowView and its DataRow is
            // used, so a value of another type throws. The drag data also pairs typeof(GBControl)
            // with this view.
            new GridControlDragInitializer<DataRow>(gridView, DragDropEffects.Move, (rowValue) => (DataRow)((DataRowView)rowValue).Row, false, () => new[] { new KeyValuePair<Type, object>(typeof(GBControl), this) });

            // Files dropped on a cell arrive as the target row, its field name and the file paths.
            new GridCellFileDropInitializer(gridControlViewManager.GridControl, AddDokumenteToVorgang);

            VorgangsControl.checkEditDruckergebnisse.AddCommand(ViewModel.FilterForDruckDokumenteCommand);
        }

        private void AddDokumenteToVorgang(DataRow row, string fieldName, string[] obj)
        {
            // The anonymous object bundles row, field name and paths into a single command
            // parameter.
            Command.Execute(ViewModel.AddDocumentCommand, new { row, fieldName, obj });
        }

        private void SetCurrentTimeForDefaultValue()
        {
            Command.Execute(ViewModel.SetDefaultEditTimeCommand);
        }


        
        private void RefreshDokumentSpalteWennEinDokumentHinzugefügtWurde()
        {
            // Dokumentspalte aktulaisieren falles ein Dokument hinzugefügt wurde.
            ViewModel.AddDocumentCommand.Executed += (_, __) => VorgangsControl.AutoGridColumnInitializer.RefreshRepositoryItemFor(nameof(GBDokument));
            ViewModel.AddOrOpenDocumentCommand.Executed += (_, __) => VorgangsControl.AutoGridColumnInitializer.RefreshRepositoryItemFor(nameof(GBDokument));
        }
        

        private void RegisterExecutor()
        {
            // Each time IExecutor is resolved from the column manager's container, this
            // registration builds a new VorgangsExecutor, which is Autofac's default
            // instance-per-dependency behavior. Every instance shares this view model and grid
            // control.
            VorgangsControl.AutoGridColumnManager.ContainerBuilder.Register(c => new VorgangsExecutor(ViewModel, gridControlViewManager.GridControl)).As<IExecutor>();
        }

        private object GetArchiviert(object[] rows)
        {
            // A value is only produced when exactly one row is selected. With zero or several
            // rows, archiviert is null, and IsRechnungsVorgangAusgewählt treats null as not
            // archived.
            if (rows.Length != 1)
                return null;

            // A row without an #Auftrag value is treated as unknown and returns null.
            var auftragsId = DataSourceManager.GetValue<int?>(rows[0], "#Auftrag");
            if (auftragsId == null)
            {
                return null;
            }

            return auftragRepository.IsArchiviert((int)auftragsId);
        }


        /// <summary>
        /// Gibt die Rechnungs-Id der ausgewählten Zeile zurück
        /// </summary>
        private object GetRechnungsId(object[] rows)
        {
            if (rows.Length != 1)
            {
                return null;
            }

            var vorgang = rows[0];

            // The row's own _#Rechnung value is preferred. For example, if _#Rechnung is null and
            // Korrespondenznr is 1234, the repository is asked for GetRechnungsIdBy(1234). If both
            // are null, the result is null.
            int? rechnungsIndex = (int?)DataSourceManager.GetValue<int?>(vorgang, "_#Rechnung");
            if (rechnungsIndex == null)
            {
                var korrespondenzNr = DataSourceManager.GetValue<long?>(vorgang, "Korrespondenznr");
                if (korrespondenzNr != null)
                {
                    rechnungsIndex = rechnungRepository.GetRechnungsIdBy((long)korrespondenzNr);
                }                
            }

            return rechnungsIndex;
        }

        private void RegisterContextMenu()
        {
            // This runs from InitDataBinding, after base binding.
            var contextMenu = gridControlViewManager.GridControl.CreateOrGetContextMenu();

            var gridView = VorgangsControl.GridView;
            var form = (FormDetail)FindForm();
            var rechnungsRepository = new RechnungRepository(GBDB.Instance);
            var auftragRepository = new OleDbAuftragRepository(GBDB.Instance);
            // The parameter reads selected rows from gridView and the data source from the view
            // model. Each added entry is a function evaluated against that selection.
            AddSelectedRowsParameter parameter = new AddSelectedRowsParameter(o => new GridViewSelectableRows(gridView), ()=> ViewModel.DataSource, gridView);

            parameter.Add("archiviert", GetArchiviert);
            parameter.Add("#Rechnung", GetRechnungsId);
            // These two entries query the same parameter object, so the IsFibuVorgang and
            // IsRechnungsVorgang checks look up #Rechnung and archiviert there.
            parameter.Add("IsFibuVorgang", o => IsFibuVorgangAusgewählt(parameter));
            parameter.Add("IsRechnungsVorgang", o => IsRechnungsVorgangAusgewählt(parameter));
            
            parameter.To(contextMenu);

            // The repository and manager are built only when first needed. The manager receives
            // the lazy repository rather than a built instance.
            var vorgangsartRepository = new Lazy<VorgangsartRepository>(() => new VorgangsartRepository(GBDB.Instance));
            var vorgangsartManager = new Lazy<VorgangsartManager>(() =>new VorgangsartManager(vorgangsartRepository));
            var vorgangsManager = new VorgangsManager(vorgangsartRepository, vorgangsartManager)
            {
                StatusSpaltenName = "#VorgangsStatus"
            };

            var user = new Lazy<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator(this));
            // The NAS importer is created lazily. After an import it calls MarkAsImported for the
            // current selection, and it reads files through NasImport.
            var nasImporter = new Lazy<NasImporter>(() => new NasImporter(DokumentenManagement.Instance, user, NasImport, ()=> MarkAsImported(parameter)));

            var teilenService = new TeilenService(GEObüroMain.gbform, GBDB.Instance, GBForm.GEObüroParameter, GEObüroMain.gbform.ProcessMessageManager);

            //Anzeige
            contextMenu
                .AddRowHeaderMonitor()

                .AddStandard(VorgangsControl.GridControl, VorgangsControl.AutoGridColumnManager)

                .AddVorgänge(gridView, GEObüroMain.gbform, parameter, vorgangsManager, EditXRechnung, teilenService)

                .AddRechnung(gridView, GEObüroMain.gbform, parameter)

                .AddImports(gridView, parameter, nasImporter, DokumentenManagement.Instance, ()=> MarkAsImported(parameter), user, (xmlFile) => ImportRechnungsdaten(xmlFile, parameter))
                .AddDokumente(gridView, () => ViewModel.DataSource)

                .AddAdresse(gridView, form, () => ViewModel.DataSource, OnAktualisieren)

                .AddAufträge(gridView, form, () => ViewModel.DataSource, OnAktualisieren);
        }

        private GBAuftrag GetAuftrag()
        {
            // The hosting form must be a FormDetail whose ObjektControl is a GBAuftrag; otherwise
            // the cast throws.
            return (GBAuftrag)((FormDetail)FindForm()).ObjektControl;
        }

        private bool NasImport(string fileName)
        {
           var auftrag = GetAuftrag();
            // The Auftrag's import result is returned unchanged to the importer.
            return auftrag.ImportGbuDatei(fileName);
        }


        /// <summary>
        /// Initialisiert das Control nach dem ersten Einschalten.
        /// </summary>
        /// <remarks>
        /// Bei jedem ersten Einschalten wird diese Methode gerufen.
        /// So können Einstellungen am dargestelltem Control vorgenommen werden, die unabhängig vom anzeigendem Objekt sind.
        /// </remarks>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            gridControlViewManager.GridControlFeatures.UpdateRowOnCommandExecuting(
                ViewModel.LoadCommand, ViewModel.SaveCommand, ViewModel.NewCommand, ViewModel.ValidateCommand);
        }





        /// <summary>
        /// Übergibt bei einem exportierten GEO-graf Projekt, das exportierte xml-Datei
        /// an den Abrechnungsmodule
        /// </summary>
        private void ImportRechnungsdaten(string xmlFile, INameValue nameValue)
        {
            // #Auftrag must hold an int. A null or other value makes the unboxing cast throw
            // before the Abrechnungsmodule form opens.
            var auftrag = (int)nameValue.GetValue("#Auftrag");
            ((GBAbrechnungsmodule)GEObüroMain.gbform.ShowMdiForm("Abrechnungsmodule").ObjektControl).ImportGeograf(auftrag, xmlFile);
        }

        private void MarkAsImported(INameValue nameValue)
        {
            // At least one row must be selected, because GetDataRow reads the first one.
            DataRow row = GetDataRow(nameValue);

            //Wenn keine Änderungen gibt, die ViewModel.SaveCommand muss nach dem Setzen derSpalten "Ende", "#Benutzer#Bearbeiter" ausgeführt werden.
            bool save = ViewModel.HasChanges;

            row["Ende"] = DateTime.Now;
            row["#Benutzer#Bearbeiter"] = GBForm.UserID;

            if (!save)
                Command.Execute(ViewModel.SaveCommand);
        }
        

        private DataRow GetDataRow(INameValue nameValue)
        {
            // The first selected item may be a DataRow or a DataRowView. For any other type the
            // method returns null.
            var o = ((object[])nameValue.SelectedRows)[0];
            DataRow row = o as DataRow;
            if (row == null)
            {
                var dataRowView = o as DataRowView;
                if (dataRowView != null)
                {
                    row = dataRowView.Row;
                }
            }

            return row;
        }

        /// <summary>
        /// Startet den Editor, die gefundene Rechnung-Xmldatei wird importiert
        /// </summary>
        public static void EditXRechnung(int dokumentId)
        {
            // Each call creates a new editor service for the given document id.
            var service = new ERechnungsEditorService();
            service.Show(dokumentId);
        }


        public static bool IsVorOrtTerminAusgewählt(INameValue nameValue, VorgangsartRepository vorgangsartRepository)
        {
            // The "as" conversion yields null for a missing or non-int value, and the method then
            // returns false.
            var vorgangsart = nameValue.GetValue("#Vorgangsart") as int?;
            if (vorgangsart == null)
                return false;

            return vorgangsartRepository.IsVorOrtTermin((int)vorgangsart);
        }

        public static bool IsFibuVorgangAusgewählt(INameValue nameValue)
        {
            var vorgangsart = nameValue.GetValue("#Vorgangsart") as int?;
            if (vorgangsart == null)
                return false;

            // A Fibu-Vorgang requires both a Vorgangsart and a non-null #Rechnung value.
            if (nameValue.GetValue("#Rechnung") == null)
                return false;

            return IsFibuVorgangsart((int)vorgangsart);
        }

        public static bool IsRechnungsVorgangAusgewählt(INameValue nameValue)
        {
            bool? archiviert = nameValue.GetValue("archiviert") as bool?;
            // Only an exact true blocks here; a null or false archiviert value passes. For
            // example, archiviert null with Vorgangsart 2 returns true, while Vorgangsart 7
            // returns false.
            if (true.Equals(archiviert))
                return false;

            var vorgangsart = nameValue.GetValue("#Vorgangsart") as int?;
            if (vorgangsart == null)
                return false;

            return IsRechnungsVorgangsart((int)vorgangsart);
        }


        private static bool IsFibuVorgangsart(int vorgangsartID)
        {
            // The check is delegated to VorgangsController with both flags set to false.
            return VorgangsController.IsRechnungsVorgangsart(vorgangsartID, false, false);
        }

        private static bool IsRechnungsVorgangsart(int vorgangsartID)
        {
            // Every id up to and including 4 counts, including zero and negative ids.
            return vorgangsartID <= 4;
        }
        
        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            // The bar and grid are registered together. The returned initializer's Controller is
            // handed on so that the Abschnitt column can react to settings events.
            var initializer = settingItemProvider.Add(VorgangsControl.Bar, gridControlViewManager.GridControl, "A2214783-D240-4698-A765-464E09311A58");
            RegisterEventForShowOrHideAbschnittColumn(initializer.Controller);
            

            // Predefined bar settings are loaded from Vorgang.xml for the same initializer.
            new PredefinedBarsettingsInitializer(initializer, "Vorgang.xml");

            settingItemProvider.Add(VorgangsControl.checkEditDruckergebnisse, "219C689D-51CC-4762-9B17-1243F648397A");
        }
        #endregion

        #region functions
        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            //Context-Menü
            RegisterContextMenu();

            // The parameter is built when the button is used, so it reflects the form's ID at that
            // moment.
            VorgangsControl.simpleButtonItemLoad.AddCommand(ViewModel.SucheMoreVorgängeCommand, sender => GetSucheMoreVorgängeParameter(sender));
            notify.PropertyChanged += (sender, e) =>
            {
                // Visibility follows IsTableLoadLimitActive on each change. Before the first
                // change the button stays hidden, as the constructor set it.
                if (e.PropertyName == nameof(ViewModel.IsTableLoadLimitActive))
                {
                    VorgangsControl.simpleButtonItemLoad.Visible = ViewModel.IsTableLoadLimitActive;
                }
            };
        }

        /// <summary>
        /// Gibt verwendete Ressourcen frei.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private object GetSucheMoreVorgängeParameter(object sender)
        {
            var form = (FormDetail)FindForm();
            // The parameter array holds the view model's FkColumnName first and the hosting form's
            // ID second.
            return new object[] { ViewModel.FkColumnName, form.ID};
        }
        #endregion
    }
}
