/*
 * Shows a database table in a grid with switchable views (filter, sort, column visibility and
 * order), optional sum rows, per-cell write protection from GBSchreibschutz, and clipboard copy
 * and paste. SetSelect builds and runs the query through the base class, then passes the first
 * table of ds to setDataSource, which creates one column style per DataColumn via
 * CreateColumnStyle and rebuilds the view list in createFilters. The view selected in the ansicht
 * combo box drives refreshTableStyle, which replaces the grid's table style with one built from
 * that FilterSet and applies its filter and sort to the DataView. The fields filterList,
 * columnStyles and lastFilterSet are shared by all of these steps; storeLastFilterSet writes the
 * grid's current column layout back into the last active FilterSet before any rebuild. The
 * Settings property persists and restores the views and the selected index, and CreateHandle adds
 * the document, address and order context-menu items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Converter;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Drucken;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using static VELVORA.GEObüro.Windows.Forms.FormFilter;
using NLog;
using NLog.Fluent;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBBasisListe : GBControl, IForceToLoad, ITryToLoadAtOpen
    {
        /// <summary>
        /// Name of the boolean marker column added by createSummenColumn; a row holding true in it
        /// is a sum row, which is painted with SumBrush, cannot be deleted or edited, and is left
        /// out when sums are recalculated.
        /// </summary>
        public const string SummenSpaltenName = "_IsSumme";

        /// <summary>
        /// When true, refreshTableStyle leaves the DataView's RowFilter and Sort untouched; picking
        /// a view in the combo box with a non-negative index sets it back to false.
        /// </summary>
        public bool InternalDefaultView;

        protected GBGrid Grid;
        /// <summary>
        /// Column styles built by the last setDataSource call, one for each DataColumn that
        /// CreateColumnStyle did not hide; FilterSets are built from and updated against this list.
        /// It is null before the first data source and after Reset.
        /// </summary>
        private ArrayList columnStyles;
        /// <summary>
        /// Set by SetSelect when data is loaded for an element type; SaveChanges then swaps the
        /// select command to a plain table select for the duration of the save.
        /// </summary>
        protected bool readOnlyCells;
        /// <summary>
        /// Exact, case-sensitive column names for which CreateColumnStyle returns no style.
        /// </summary>
        public string[] HiddenColumns;
        /// <summary>
        /// Combo box bound to filterList; its selected item is the active FilterSet returned by
        /// FSet.
        /// </summary>
        protected GBComboBoxAnsichten ansicht;
        private Timer timer1;
        /// <summary>
        /// Number of timer ticks between automatic requeries; the timer ticks once a minute, so 5
        /// means about every five minutes, and 0 switches it off.
        /// </summary>
        private int autoRequeryIntervall;
        /// <summary>
        /// Ticks counted since the last automatic requery; SetSelect resets it to 0.
        /// </summary>
        private int timerCount;
        private ContextMenu contextFilter;
        private MenuItem menuDefFilter;
        /// <summary>
        /// The views shown in ansicht; null until they are restored, created by createFilters or
        /// assigned through Settings, and set back to null by ResetFilter.
        /// </summary>
        protected ArrayList filterList;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Rows from GBSchreibschutz for the current element type. A row whose Zeile equals a
        /// record ID and whose Spalte equals a mapping name locks that cell, and any row matching
        /// the ID alone blocks deleting the record.
        /// </summary>
        private DataTable schreibschutzTable;
        private LayoutConverter layoutConverter1;
        protected LayoutControl GBControlConvertedLayout;
        protected LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItemListe;
        private EmptySpaceItem emptySpaceItem1;
        protected LayoutControlGroup layoutControlGroupAnsicht;
        private LayoutControlGroup layoutControlGroupAnsichtRechts;
        private LayoutControlItem layoutControlItemAnsicht;
        private System.Windows.Forms.Button buttonFocusWorkaround;
        private LayoutControlItem layoutControlItemButtonFocusWorkaround;
        private bool autoSizeHeight;
        private static ResourceManager columnNameResourceManager = null;
        protected bool deactivateBSDoku;
        protected bool showId;
        private static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The FilterSet that was active when the table style was last built. storeLastFilterSet
        /// writes the grid's layout back into it before the view changes, so width or order changes
        /// made in the grid survive a view switch or a save.
        /// </summary>
        private FilterSet lastFilterSet;
        /// <summary>
        /// While true, autoAdjustHeight does nothing.
        /// </summary>
        protected bool blockHeightUpdate;
        /// <summary>
        /// Set by da_RowUpdated when any row fails during SaveChanges; checked after the base save.
        /// </summary>
        private bool errors;

        [DefaultValue(true)]
        public bool IDReadOnly { get; set; } = true;

        /// <summary>
        /// Persists an object array of [views, selected index, base settings]; the setter accepts
        /// the same shape, needs at least two entries and ignores anything else.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object Settings
        {
            get
            {
                // The layout currently shown in the grid is written into the active view first;
                // otherwise width or order changes made since the last view switch would be
                // missing from the stored views.
                storeLastFilterSet();
                System.Collections.ArrayList _filterList = filterList ?? this.defaultFilterList;
                return new object[]{_filterList,
                    this.SelectedAnsichtIndex,
                    base.Settings};
            }
            set
            {
                // Entry 0 replaces filterList with clones of each FilterSet. If entry 0 is not an
                // ArrayList, the current filterList stays as it is.
                if (value is object[] && (value as object[]).Length >= 2)
                {
                    if ((value as object[])[0] is System.Collections.ArrayList)
                    {
                        this.filterList = new System.Collections.ArrayList();
                        foreach (FilterSet f in ((value as object[])[0] as System.Collections.ArrayList))
                        {
                            this.filterList.Add(f.Clone());
                        }
                    }

                    // Each restored view is reconciled with the current column styles, and a view
                    // with an empty name is renamed 'Standard'. When there is still no list at
                    // all, clones of the default views are used instead.
                    if (filterList != null)
                    {
                        SaveDefaultFilterSet();
                        for (int i = 0; i < filterList.Count; i++)
                        {
                            FilterSet f = (FilterSet)filterList[i];
                            if (columnStyles != null)
                            {
                                f.UpdateSpalten(columnStyles);
                            }

                            if (f.Name == "")
                            {
                                f.Name = "Standard";
                            }
                        }
                    }
                    else if (this.defaultFilterList != null)
                    {
                        filterList = new System.Collections.ArrayList();

                        foreach (FilterSet f in this.defaultFilterList)
                        {
                            filterList.Add(f.Clone());
                        }
                    }

                    // The combo box is unbound and given a BindingContext before it is rebound, so
                    // the list can be bound even while the control is not yet placed on a form.
                    this.ansicht.DataSource = null;
                    if (this.ansicht.BindingContext == null)
                    {
                        this.ansicht.BindingContext = new BindingContext();
                    }

                    this.ansicht.DataSource = this.filterList;

                    // The stored index is applied only when there are views; SelectedAnsichtIndex
                    // maps an out-of-range value to 0.
                    if (this.filterList?.Count > 0 && (value as object[])[1] is int)
                    {
                        this.SelectedAnsichtIndex = (int)(value as object[])[1];
                    }

                    if ((value as object[]).Length >= 3)
                    {
                        base.Settings = (value as object[])[2];
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 in design mode, where the setter does nothing. The setter maps any
        /// out-of-range value to 0 (for example 5 with three views selects the first view) and
        /// leaves the selection alone when the combo box is empty.
        /// </summary>
        [DefaultValue(-1)]
        [Browsable(false)]
        public int SelectedAnsichtIndex
        {
            get
            {
                return Designer.DesignMode ? -1 : this.ansicht.SelectedIndex;
            }

            set
            {
                if (Designer.DesignMode)
                {
                    return;
                }

                int v = value;
                if (v >= this.ansicht.Items.Count || v < 0)
                {
                    v = 0;
                }

                if (this.ansicht.Items.Count > 0)
                {
                    this.ansicht.SelectedIndex = v;
                }
            }
        }

        public GBGrid DataGrid => Grid;

        public OleDbDataAdapter DataAdapter => da;

        /// <summary>
        /// Shows or hides the view combo box. The right-hand group beside it is shown or hidden
        /// with it only when that group's Items count is 1.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableAnsichten
        {
            get
            {
                return enableAnsichten;
            }

            set
            {
                if (enableAnsichten != value)
                {
                    DevExpress.XtraLayout.Utils.LayoutVisibility visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    this.layoutControlItemAnsicht.Visibility = visibility;
                    if (this.layoutControlGroupAnsichtRechts.Items.Count == 1)
                    {
                        this.layoutControlGroupAnsichtRechts.Visibility = visibility;
                    }

                    this.enableAnsichten = value;
                }
            }
        }

        /// <summary>
        /// When false, clicking a column header opens no column menu.
        /// </summary>
        protected bool ActiveHeaderContextMenu = true;
        /// <summary>
        /// Allows activateCurrentAnsicht to rebind the grid to the first table of DataSet when the
        /// grid shows something else.
        /// </summary>
        protected bool allowResetDataSource = true;
        /// <summary>
        /// Null text given to the first column of the table style when a sum row is added, so the
        /// sum row's empty first cell shows this label.
        /// </summary>
        protected string summenNullText = ml.ml_string(1679, "Summe");
        /// <summary>
        /// DataColumns whose cells are always painted with the sum brush; CreateColumnStyle checks
        /// the DataColumn itself against this list.
        /// </summary>
        protected ArrayList summenSpaltenList = new ArrayList();
        /// <summary>
        /// Rows whose deletion Grid_DeletingRow cancels; SetSelect clears the list on each load.
        /// </summary>
        protected ArrayList notDeleteableRowList = new ArrayList();
        private bool enableAnsichten = true;
        /// <summary>
        /// Extra SQL condition that SetSelect appends to the statements it builds, either after '
        /// where ' or after ' and '.
        /// </summary>
        protected string where = "";
        /// <summary>
        /// Column values (Spalte.Wert) forced hidden by HideSpalten; they are left out of table
        /// styles, disabled in the header menu and not shown again by 'alle anzeigen'.
        /// </summary>
        private List<string> hiddenSpalten = new List<string>();
        private bool allowClipBoardCopy = true;

        [DefaultValue(true)]
        public bool AllowClipBoardCopy
        {
            get
            {
                return allowClipBoardCopy;
            }

            set
            {
                this.allowClipBoardCopy = value;
            }
        }

        public int Timeout
        {
            set
            {
                this.timeout = value;
            }
        }

        /// <summary>
        /// When true and rows are selected in the grid, AddSumme sums only the selected rows
        /// instead of the whole table.
        /// </summary>
        public bool summiereSelectedRows = true;

        /// <summary>
        /// Any failure, such as a missing current item or a current item that is not a DataRowView,
        /// yields null instead of an exception.
        /// </summary>
        public System.Data.DataRow CurrentRow
        {
            get
            {
                try
                {
                    return ((System.Data.DataRowView)_bm.Current).Row;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Selects the first view when nothing is selected but views exist, so callers get a
        /// FilterSet whenever the list is not empty and null otherwise.
        /// </summary>
        protected FilterSet FSet
        {
            get
            {
                if (this.ansicht.SelectedItem == null && this.ansicht.Items.Count > 0)
                {
                    this.ansicht.SelectedIndex = 0;
                }

                return this.ansicht.SelectedItem as FilterSet;
            }
        }

        [DefaultValue(0)]
        public int AutoRequeryIntervall
        {
            get
            {
                return autoRequeryIntervall;
            }

            set
            {
                this.autoRequeryIntervall = value;
            }
        }

        /// <summary>
        /// Switching on subscribes to DataSourceChanged and to the current DataView's ListChanged,
        /// then adjusts right away. Switching off removes only the DataSourceChanged handler; the
        /// ListChanged handler stays but checks AutoSizeHeight itself.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoSizeHeight
        {
            get
            {
                return this.autoSizeHeight;
            }

            set
            {
                if (this.autoSizeHeight != value)
                {
                    this.autoSizeHeight = value;
                    if (this.autoSizeHeight)
                    {
                        this.DataGrid.DataSourceChanged += DataGrid_DataSourceChanged;
                        addAutoAdjustHeightEvent();
                        this.autoAdjustHeight();
                    }
                    else
                    {
                        this.DataGrid.DataSourceChanged -= DataGrid_DataSourceChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Lower-cased mapping names of the columns that show a hand cursor.
        /// </summary>
        private ArrayList columnsWithHandCursor = new ArrayList();

        /// <summary>
        /// Maps an upper-cased mapping name to header text; an entry here wins over the resource
        /// lookup in getColumnstyleHeaderText.
        /// </summary>
        public Hashtable MappingHeaderTextHash = new Hashtable();

        /// <summary>
        /// Created on first access and then shared by all instances through the static field.
        /// </summary>
        public static ResourceManager ColumnNameResourceManager
        {
            get
            {
                if (columnNameResourceManager == null)
                {
                    System.Reflection.Assembly myAssembly = Assembly.GetAssembly(typeof(GBBasisListe));
                    columnNameResourceManager = new ResourceManager("VELVORA.GEObüro.TableColumnNames", myAssembly);
                }

                return columnNameResourceManager;
            }
        }

        /// <summary>
        /// Holds one standard view, created once by SaveDefaultFilterSet as soon as column styles
        /// exist; Settings falls back to clones of it when no stored list is given.
        /// </summary>
        private System.Collections.ArrayList defaultFilterList = new System.Collections.ArrayList();

        /// <summary>
        /// Sort used by refreshTableStyle when the active view yields an empty sort string.
        /// </summary>
        protected string defaultSort = string.Empty;

        /// <summary>
        /// In design mode it stops right after InitializeComponent, so no application settings are
        /// read and no timer is started.
        /// </summary>
        public GBBasisListe()
        {
            InitializeComponent();
            if (Designer.DesignMode)
            {
                return;
            }

            this.GBControlConvertedLayout.UseLocalBindingContext = true;
            this.BackColor = Color.Transparent;
            if (GEObüroMain.GBEinstellungen != null && GEObüroMain.gbform != null)
            {
                var gridFont = GEObüroMain.GBEinstellungen.GridFont;
                // GridFont must have the form 'name;size', with the size in invariant culture; for
                // example 'Arial;8.25' gives Arial at 8.25, and any other shape leaves the
                // designer font in place.
                string[] font = gridFont.Split(';');
                if (font.Length == 2)
                {
                    var gridRUnit = Convert.ToSingle(font[1], CultureInfo.InvariantCulture);
                    Grid.Font = new System.Drawing.Font(font[0], gridRUnit);
                }
            }

            // Ticks every 60 seconds; timer1_Tick refreshes date default values and counts toward
            // AutoRequeryIntervall.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 60000;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Start();
            // An empty menu is attached so that CreateHandle and the menu behaviors always have a
            // ContextMenu to add their items to.
            ContextMenu cm = new ContextMenu();
            this.DataGrid.ContextMenu = cm;
            this.ReadOnlyChanged += (_, __) => this.setReadOnly();
        }

        /// <summary>
        /// Opt-in: only lists that call this get their CreateMenu items rebuilt each time the menu
        /// pops up.
        /// </summary>
        protected void ActivateContextMenu()
        {
            this.DataGrid.ContextMenu.Popup += this.ContextMenu_Popup;
        }

        /// <summary>
        /// Removes the items this control added on the previous popup, makes the right-clicked row
        /// current (selecting it alone if it was not selected), inserts fresh CreateMenu items and
        /// then puts the cached items back with RestoreTo.
        /// </summary>
        protected void ContextMenu_Popup(object sender, EventArgs e)
        {
            var gridContextMenu = DataGrid.ContextMenu;
            // The index moves on only when nothing was removed, because RemoveAt shifts the next
            // item into position i.
            for (int i = 0; i < gridContextMenu.MenuItems.Count;)
            {
                if (gridContextMenu.MenuItems[i].Tag == this)
                {
                    gridContextMenu.MenuItems.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            CacheMenuItems cmi = new CacheMenuItems();
            cmi.Cache(gridContextMenu);
            gridContextMenu.MenuItems.Clear();
            if (DataGrid.CurrencyManager.Count > 0)
            {
                // Row items are offered only for an existing row, not for the new-row placeholder.
                if (DataGrid.CurrencyManager.Current is DataRowView currentView && !currentView.IsNew)
                {
                    // Hti holds the grid's last hit test; moving the position to the row under the
                    // mouse lets CreateMenu see the right-clicked row rather than the previously
                    // current one.
                    if (DataGrid.CurrencyManager.Position != DataGrid.GetTableRowNumber(DataGrid.Hti.Row))
                    {
                        DataGrid.CurrencyManager.Position = DataGrid.GetTableRowNumber(DataGrid.Hti.Row);
                        if (!DataGrid.IsSelected(DataGrid.CurrencyManager.Position))
                        {
                            DataGrid.ResetSelection_();
                            DataGrid.Select(DataGrid.CurrencyManager.Position);
                        }
                    }

                    if (CurrentRow != null)
                    {
                        MenuItem[] items = CreateMenu(CurrentRow);
                        if (items != null)
                        {
                            foreach (MenuItem item in items)
                            {
                                // The tag marks these items so the next popup can remove them
                                // before adding new ones.
                                item.Tag = this;
                            }

                            gridContextMenu.MenuItems.AddRange(items);
                        }
                    }
                }
            }

            cmi.RestoreTo(gridContextMenu);
        }

        protected ContextMenuItem CreateContextMenu(string caption, Bitmap icon, Action<object, EventArgs> action)
        {
            return new ContextMenuItem(caption, icon, Shortcut.None, action.Invoke);
        }

        /// <summary>
        /// Returns no items by default; derived lists override it to add row-specific entries.
        /// </summary>
        protected virtual MenuItem[] CreateMenu(DataRow currentRow)
        {
            return new MenuItem[] { };
        }

        /// <summary>
        /// Adds the menu behaviors once the handle exists and a VELVORAForm hosts the control. If
        /// the grid uses a ContextMenuStrip, the classic ContextMenu is removed and nothing is
        /// added; no behaviors are added either when UserID is -1 or lower.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            if (FindForm() is not VELVORAForm velvoraForm)
            {
                return;
            }

            if (DataGrid.ContextMenuStrip != null)
            {
                DataGrid.ContextMenu = null;
                return;
            }

            if (GBForm.UserID > -1)
            {
                var shareManager = DokumentenShareManagerFactory.GetShareManger();
                // Document items are enabled when the document module is licensed or
                // deactivateBSDoku is set, a '#Dokument' or 'Datei' column exists, and the current
                // row holds an int in '#Dokument'.
                var behavior = new AddDokumentMenuItems(
                    o => this.DataGrid,
                    () => ((GEObüroMain.LizenzManager.Module.BSDOKU) || this.deactivateBSDoku) &&
                          ((ExistVisibleColumn("#Dokument") || ExistVisibleColumn("Datei")) &&
                           CurrentRow is { } && CurrentRow["#Dokument"] is int),
                    row => IsArchiviert(row),
                    o => GetDataTable(),
                    DokumentInfoControllerFactory.Create(),
                    DokumentenManagement.Instance,
                    new GEObüroParameter(CoreFactory.CreateUserCommunicator(this), () => GEObüroMain.GBEinstellungen),
                    GEObüroMain.GBEinstellungen,
                    DruckManager.Instance,
                    shareManager,
                    new FuncServiceCreator<Contracts.Data.IVorgang>(() => new Vorgang(null), null, null),
                    new AuftragKorrespondenz(VELVORA.GEObüro.Data.OleDb.GBDB.Instance),
                    () => !(GEObüroMain.meineRechte.ShowDocumentHistory == Rechtegruppe.Enums.DokumentHistorieRechte.Nein)
,
                    shareManager != null
                );

                behavior.To(DataGrid.ContextMenu);

                // The access rights are fetched once here; the delegates below read their Erlaubt
                // flags each time the menu asks.
                var zugriffsRechtAdresse = GEObüroMain.getZugriffsRecht("Adresse", true);
                var zugriffsRechtVorgang = GEObüroMain.getZugriffsRecht("Vorgang", true);
                var zugriffsRechtRechnung = GEObüroMain.getZugriffsRecht("Rechnung", true);
                var zugriffsRechtAuftrag = GEObüroMain.getZugriffsRecht("Auftrag", true);

                // Of the two permission delegates, the first needs delete and save rights on
                // addresses, a search or statistics host and an address column; the second needs
                // save rights, Archivstatus not set and the same host.
                var adressBehaviour = new AddAdressMenuItems(
                    o => GetDataTable(),
                    () => true,
                    o => DataGrid,
                    () => FindColumnName("Adresse"),
                    CoreFactory.CreateUserCommunicator(this),
                    () => OnAktualisieren(),
                    VELVORA.GEObüro.Data.OleDb.GBDB.Instance,
                    () => CanExecuteLöschung(zugriffsRechtAdresse),
                    () => zugriffsRechtAdresse.Speichern.Erlaubt && !GEObüroMain.meineRechte.Archivstatus && IsSucheOrStatistikContext(),
                    (text) => Logger.Info(text),
                    velvoraForm.HelpViewer,
                    GBForm.UserID,
                    new CallerParameter(),
                    AdressAufkleberGenerator.Instance,
                    adressId => GEObüroMain.gbform.ShowMdiForm("Adresse", adressId)
                );
                adressBehaviour.To(DataGrid.ContextMenu);

                // Order items follow the same pattern as the address items, with
                // DarfAuftragGelöschtWerden allowing the order list as a host as well.
                var behaviour = new AddAuftragMenuItems(
                    o => GetDataTable(),
                    () => true,
                    o => DataGrid,
                    CoreFactory.CreateUserCommunicator(this),
                    () => OnAktualisieren(),
                    VELVORA.GEObüro.Data.OleDb.GBDB.Instance,
                    () => DarfAuftragGelöschtWerden(zugriffsRechtAuftrag),
                    () => zugriffsRechtVorgang.Löschen.Erlaubt,
                    () => zugriffsRechtRechnung.Löschen.Erlaubt,
                    () => zugriffsRechtAuftrag.Löschen.Erlaubt,
                    () => zugriffsRechtAuftrag.Speichern.Erlaubt,
                    () => zugriffsRechtAuftrag.Speichern.Erlaubt && !GEObüroMain.meineRechte.Archivstatus && IsSucheOrStatistikContext(),
                    () => IoC.CreateBuilder().Build(),
                    () => FindColumnName("Auftrag"),
                    GBForm.UserID,
                    (auftragsId) =>
                    {
                        // sammle alle konkreten (aufgelösten) Pfade
                        var dPd = GEObüroMain.GBEinstellungen.DatenPfad;
                        // Program paths are collected first, then data paths, each converted with
                        // Konvertiere for the given order ID.
                        List<string> pathList = new List<string>();
                        VariablenErsetzer er = new VariablenErsetzer();
                        foreach (TechnischesProgramm prog in GEObüroMain.GBEinstellungen.Programm)
                        {
                            // teckPfade kann potentiell einen SemikolonSeperierten Pfad haben.
                            pathList.AddRange(er.Konvertiere(prog.TechPfade, auftragsId).Split(";".ToCharArray()));
                        }

                        foreach (TechnischerDatenPfad pfad in dPd)
                        {
                            pathList.Add(er.Konvertiere(pfad.Pfad, auftragsId));
                        }

                        return pathList.ToArray();
                    },
                    (text) => LogControllerFactory.Controller.Write(text),
                    (FindForm() as VELVORAForm).HelpViewer,
                    CreateTechnischeDatenMenuItem,
                    () => GEObüroMain.gbform.AuftragFilterCombobox.Requery(),
                    ids => GridContextMenuExtensions.ArchiviereAufträgeUndAdressen(FindColumnName("Auftrag"), ids)
                );
                behaviour.To(DataGrid.ContextMenu);
            }
        }

        /// <summary>
        /// True when the control sits in a FormDetail whose object control is a GBSuche or is named
        /// 'ObjektIndividuelle_Statistik'.
        /// </summary>
        private bool IsSucheOrStatistikContext()
        {
            return FindForm() is FormDetail formDetail && (formDetail.ObjektControl is GBSuche ||
                   formDetail.ObjektControl?.Name == "ObjektIndividuelle_Statistik");
        }

        /// <summary>
        /// Needs delete and save rights, a search or statistics host, and an address column in the
        /// current table.
        /// </summary>
        private bool CanExecuteLöschung(GBZugriffsrecht zugriffsRechtAdresse)
        {
            return zugriffsRechtAdresse.Löschen.Erlaubt &&
                   zugriffsRechtAdresse.Speichern.Erlaubt &&
                   IsSucheOrStatistikContext() &&
                   FindColumnName("Adresse") != null;
        }

        /// <summary>
        /// Like CanExecuteLöschung for orders, except that IsAuftragContext also accepts
        /// GBAuftragsliste as the host.
        /// </summary>
        private bool DarfAuftragGelöschtWerden(GBZugriffsrecht zugriffsRechtAuftrag)
        {
            return zugriffsRechtAuftrag.Löschen.Erlaubt &&
                   zugriffsRechtAuftrag.Speichern.Erlaubt &&
                   IsAuftragContext() &&
                   FindColumnName("Auftrag") != null;
        }




        private bool IsAuftragContext()
        {
            return FindForm() is FormDetail formDetail && 
                (formDetail.ObjektControl is GBSuche ||
                formDetail.ObjektControl is GBAuftragsliste ||
                formDetail.ObjektControl?.Name == "ObjektIndividuelle_Statistik");
        }

        /// <summary>
        /// Used by OnEinfuegen to decide whether clipboard rows with different columns are pasted
        /// by name mapping.
        /// </summary>
        private bool IsTruppEingabeContext()
        {
            return FindForm() is FormDetail formDetail &&
                   formDetail.ObjektControl is GBTagebuchTruppEingabe;
        }

        private ContextMenuItem CreateTechnischeDatenMenuItem()
        {
            return new TechnischeDatenMenuItem((TechnischeDatenWrapper)GEObüroMain.gbform.barItemExtender.GetWrapper(GEObüroMain.gbform.barSubItemTechnischeDaten));

        }

        /// <summary>
        /// Returns false by default; derived lists override it so the document menu can tell
        /// archived rows apart.
        /// </summary>
        protected virtual bool IsArchiviert(object currentRow)
        {
            return false;
        }

        /// <summary>
        /// Asks DataSourceManager which column of the current table stands for the given name; the
        /// result may be null, which the permission checks treat as not allowed.
        /// </summary>
        private string FindColumnName(string name)
        {
            var dataTable = GetDataTable();
            return DataSourceManager.GetColumnNameFor(name, dataTable);
        }

        /// <summary>
        /// Prefers the first table of DataSet; otherwise the table behind the grid's DataSource, or
        /// null when neither is set.
        /// </summary>
        private DataTable GetDataTable()
        {
            if (this.DataSet?.Tables.Count > 0)
            {
                return DataSet?.Tables[0];
            }
            else
            {
                return GetDataTableFromDataSource();
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison of name with the column names of GetDataTable().
        /// </summary>
        private bool ExistVisibleColumn(string name)
        {
            foreach (DataColumn col in GetDataTable().Columns)
            {
                if (col.ColumnName == name) return true;
            }


            return false;
        }

        /// <summary>
        /// The top row, 25 pixels high, holds the ansicht combo box (268 wide) and a right-hand
        /// group with the 24-pixel focus button and emptySpaceItem1; the grid fills the area below.
        /// AddControl inserts extra controls next to emptySpaceItem1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GBBasisListe));
            this.Grid = new GBGrid();
            this.ansicht = new GBComboBoxAnsichten();
            this.contextFilter = new ContextMenu();
            this.menuDefFilter = new MenuItem();
            this.layoutConverter1 = new LayoutConverter(this.components);
            this.GBControlConvertedLayout = new LayoutControl();
            this.buttonFocusWorkaround = new System.Windows.Forms.Button();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItemListe = new LayoutControlItem();
            this.layoutControlGroupAnsicht = new LayoutControlGroup();
            this.layoutControlItemAnsicht = new LayoutControlItem();
            this.layoutControlGroupAnsichtRechts = new LayoutControlGroup();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutControlItemButtonFocusWorkaround = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)this.Grid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.GBControlConvertedLayout).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItemListe).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroupAnsicht).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItemAnsicht).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroupAnsichtRechts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItemButtonFocusWorkaround).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            resources.ApplyResources(this.Grid, "Grid");
            this.Grid.DataMember = "";
            this.Grid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid.Name = "Grid";
            this.Grid.DeletingRow += new VELVORA.Core.Forms.Controls.RowHandler(this.Grid_DeletingRow);
            this.Grid.ColumnHeaderClick += new MouseEventHandler(this.Grid_ColumnHeaderClick);
            // 
            // ansicht
            // 
            this.ansicht.ContextMenu = this.contextFilter;
            this.ansicht.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ansicht, "ansicht");
            this.ansicht.Name = "ansicht";
            this.ansicht.TabStop = false;
            this.ansicht.SelectedIndexChanged += new EventHandler(this.ansicht_SelectedIndexChanged);
            // 
            // contextFilter
            // 
            this.contextFilter.MenuItems.AddRange(new MenuItem[] {
            this.menuDefFilter});
            // 
            // menuDefFilter
            // 
            this.menuDefFilter.Index = 0;
            resources.ApplyResources(this.menuDefFilter, "menuDefFilter");
            this.menuDefFilter.Click += new EventHandler(this.menuDefFilter_Click);
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.AllowCustomization = false;
            this.GBControlConvertedLayout.Controls.Add(this.buttonFocusWorkaround);
            this.GBControlConvertedLayout.Controls.Add(this.Grid);
            this.GBControlConvertedLayout.Controls.Add(this.ansicht);
            resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
            this.GBControlConvertedLayout.Name = "GBControlConvertedLayout";
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // buttonFocusWorkaround
            // 
            this.buttonFocusWorkaround.FlatAppearance.BorderSize = 0;
            this.buttonFocusWorkaround.ForeColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonFocusWorkaround, "buttonFocusWorkaround");
            this.buttonFocusWorkaround.Name = "buttonFocusWorkaround";
            this.buttonFocusWorkaround.TabStop = false;
            this.buttonFocusWorkaround.UseVisualStyleBackColor = true;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItemListe,
            this.layoutControlGroupAnsicht});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(640, 400);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemListe
            // 
            this.layoutControlItemListe.Control = this.Grid;
            resources.ApplyResources(this.layoutControlItemListe, "layoutControlItemListe");
            this.layoutControlItemListe.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItemListe.Name = "layoutControlItemListe";
            this.layoutControlItemListe.Size = new System.Drawing.Size(620, 355);
            this.layoutControlItemListe.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemListe.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemListe.TextToControlDistance = 0;
            this.layoutControlItemListe.TextVisible = false;
            // 
            // layoutControlGroupAnsicht
            // 
            resources.ApplyResources(this.layoutControlGroupAnsicht, "layoutControlGroupAnsicht");
            this.layoutControlGroupAnsicht.GroupBordersVisible = false;
            this.layoutControlGroupAnsicht.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItemAnsicht,
            this.layoutControlGroupAnsichtRechts});
            this.layoutControlGroupAnsicht.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupAnsicht.Name = "layoutControlGroupAnsicht";
            this.layoutControlGroupAnsicht.Size = new System.Drawing.Size(620, 25);
            // 
            // layoutControlItemAnsicht
            // 
            this.layoutControlItemAnsicht.Control = this.ansicht;
            resources.ApplyResources(this.layoutControlItemAnsicht, "layoutControlItemAnsicht");
            this.layoutControlItemAnsicht.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAnsicht.MaxSize = new System.Drawing.Size(268, 25);
            this.layoutControlItemAnsicht.MinSize = new System.Drawing.Size(268, 25);
            this.layoutControlItemAnsicht.Name = "layoutControlItemAnsicht";
            this.layoutControlItemAnsicht.Size = new System.Drawing.Size(268, 25);
            this.layoutControlItemAnsicht.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItemAnsicht.TextSize = new System.Drawing.Size(39, 13);
            // 
            // layoutControlGroupAnsichtRechts
            // 
            resources.ApplyResources(this.layoutControlGroupAnsichtRechts, "layoutControlGroupAnsichtRechts");
            this.layoutControlGroupAnsichtRechts.GroupBordersVisible = false;
            this.layoutControlGroupAnsichtRechts.Items.AddRange(new BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlItemButtonFocusWorkaround});
            this.layoutControlGroupAnsichtRechts.Location = new System.Drawing.Point(268, 0);
            this.layoutControlGroupAnsichtRechts.Name = "layoutControlGroupAnsichtRechts";
            this.layoutControlGroupAnsichtRechts.Size = new System.Drawing.Size(352, 25);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(24, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(328, 25);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemButtonFocusWorkaround
            // 
            this.layoutControlItemButtonFocusWorkaround.Control = this.buttonFocusWorkaround;
            resources.ApplyResources(this.layoutControlItemButtonFocusWorkaround, "layoutControlItemButtonFocusWorkaround");
            this.layoutControlItemButtonFocusWorkaround.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemButtonFocusWorkaround.MaxSize = new System.Drawing.Size(24, 25);
            this.layoutControlItemButtonFocusWorkaround.MinSize = new System.Drawing.Size(24, 25);
            this.layoutControlItemButtonFocusWorkaround.Name = "layoutControlItemButtonFocusWorkaround";
            this.layoutControlItemButtonFocusWorkaround.Size = new System.Drawing.Size(24, 25);
            this.layoutControlItemButtonFocusWorkaround.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItemButtonFocusWorkaround.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonFocusWorkaround.TextToControlDistance = 0;
            this.layoutControlItemButtonFocusWorkaround.TextVisible = false;
            // 
            // GBBasisListe
            // 
            this.Controls.Add(this.GBControlConvertedLayout);
            this.Name = "GBBasisListe";
            ((System.ComponentModel.ISupportInitialize)this.Grid).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.GBControlConvertedLayout).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItemListe).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroupAnsicht).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItemAnsicht).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroupAnsichtRechts).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItemButtonFocusWorkaround).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// For example '#Adresse#Kunden_Nr' becomes 'Kunden Nr' and 'Start_Zeit' becomes 'Start
        /// Zeit'; a name without '#' keeps its full text because LastIndexOf returns -1 and the
        /// start index becomes 0.
        /// </summary>
        private string CreateDisplayName(string colName)
        {
            var n = colName.LastIndexOf('#') + 1;
            // entferne das vorherige # von der Spalte; unterstriche sind leerzeichen im text
            return colName.Substring(n).Replace('_', ' ');
        }

        /// <summary>
        /// A DateTime default between 0 and 2 minutes 1 second in the past is set to the current
        /// time, so a default refreshed on the previous tick 60 seconds ago keeps following the
        /// clock, while older or future defaults are left alone.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.ds != null && ds.Tables.Count != 0)
            {
                foreach (DataColumn column in ds.Tables[0].Columns)
                {
                    if (column.DefaultValue is DateTime)
                    {
                        var delta = DateTime.Now.Subtract((DateTime)column.DefaultValue);
                        if (delta > TimeSpan.Zero && delta < new TimeSpan(0, 0, 2, 1))
                        {
                            column.DefaultValue = DateTime.Now;
                        }
                    }
                }
            }

            // With an interval of 5, every fifth tick requeries, but only when the main form has
            // focus and the connection is open; the counter is reset either way.
            if (autoRequeryIntervall != 0)
            {
                if (++timerCount >= autoRequeryIntervall)
                {
                    this.timerCount = 0;
                    if (GEObüroMain.gbform.ContainsFocus && VELVORA.GEObüro.Data.OleDb.GBDB.Connection.State == System.Data.ConnectionState.Open)
                    {
                        Requery();
                    }
                }
            }
        }

        /// <summary>
        /// True only for a DataTable data source and a valid column index whose lower-cased mapping
        /// name in the first table style is listed in columnsWithHandCursor.
        /// </summary>
        private bool isHandCursorColumn(CustomDataGrid grid, int columnIndex)
        {
            return DataGrid.DataSource is DataTable && (columnIndex > -1 && columnIndex < grid.TableStyles[0].GridColumnStyles.Count) && columnsWithHandCursor.Contains(grid.TableStyles[0].GridColumnStyles[columnIndex].MappingName.ToLower());
        }

        /// <summary>
        /// The row check keeps the hand cursor off rows at or past the CurrencyManager's Count,
        /// such as the new-row line.
        /// </summary>
        private void Grid_MouseEnterCell(CustomDataGrid sender, CustomDataGrid.GridMouseEventArgs e)
        {
            if (this.isHandCursorColumn(sender, e.hti.Column) && sender.GetTableRowNumber(e.hti.Row) < sender.CurrencyManager.Count)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void Grid_MouseLeaveCell(CustomDataGrid sender, CustomDataGrid.GridMouseEventArgs e)
        {
            if (this.isHandCursorColumn(sender, e.hti.Column))
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The mouse handlers are attached when the first name is added and detached when the last
        /// is removed; a name added twice must also be removed twice, because Remove deletes one
        /// occurrence.
        /// </summary>
        public void AddHandCursorColumn(string columnName)
        {
            this.columnsWithHandCursor.Add(columnName.ToLower());
            if (this.columnsWithHandCursor.Count == 1)
            {
                this.Grid.MouseEnterCell += this.Grid_MouseEnterCell;
                this.Grid.MouseLeaveCell += this.Grid_MouseLeaveCell;
            }
        }

        public bool IsHandCursorColumn(string columnName)
        {
            return this.columnsWithHandCursor.Contains(columnName.ToLower());
        }

        public void RemoveHandCursorColumn(string columnName)
        {
            this.columnsWithHandCursor.Remove(columnName.ToLower());
            if (this.columnsWithHandCursor.Count == 0)
            {
                this.Grid.MouseEnterCell -= this.Grid_MouseEnterCell;
                this.Grid.MouseLeaveCell -= this.Grid_MouseLeaveCell;
            }
        }

        /// <summary>
        /// Adds the marker column only once; an existing sort is prefixed with it, so rows are
        /// grouped by the marker before the original sort applies.
        /// </summary>
        protected void createSummenColumn(DataTable table)
        {
            if (!table.Columns.Contains(SummenSpaltenName))
            {
                table.Columns.Add(SummenSpaltenName, typeof(bool));
                if (table.DefaultView.Sort.Length > 0)
                {
                    table.DefaultView.Sort = SummenSpaltenName + ", " + table.DefaultView.Sort;
                }
            }
        }

        /// <summary>
        /// Works on the first table of ds.
        /// </summary>
        public DataRow AddSummen()
        {
            return AddSummen(ds.Tables[0]);
        }

        /// <summary>
        /// Sums every int, float, double or decimal column except ID, names starting with '#' or
        /// '_', and columns that have a '_'-prefixed companion; returns null when no column
        /// qualifies.
        /// </summary>
        public DataRow AddSummen(DataTable t)
        {
            System.Collections.ArrayList colList = new ArrayList();
            foreach (DataColumn column in t.Columns)
            {
                string s = column.ColumnName;
                if (s != "ID" && s[0] != '#' && s[0] != '_' && !t.Columns.Contains("_" + column.ColumnName))
                {
                    if (column.DataType == typeof(int) || column.DataType == typeof(float) || column.DataType == typeof(double) || column.DataType == typeof(decimal))
                    {
                        colList.Add(column.ColumnName);
                    }
                }
            }

            if (colList.Count == 0)
            {
                return null;
            }

            return AddSumme(t, (string[])colList.ToArray(typeof(string)));
        }

        public DataRow AddSumme(string[] columns)
        {
            return AddSumme(ds.Tables[0], columns);
        }

        /// <summary>
        /// Returns null for a table without rows. Every column is made nullable first because the
        /// sum row holds DBNull in all the columns it does not sum.
        /// </summary>
        public DataRow AddSumme(DataTable t, params string[] columns)
        {
            if (t.Rows.Count == 0)
            {
                return null;
            }

            DataRow row;
            foreach (DataColumn column in t.Columns)
            {
                column.AllowDBNull = true;
            }

            createSummenColumn(t);
            // With a selection and summiereSelectedRows set, only the selected rows are summed.
            if (this.Grid.ExistSelectedRows() && this.summiereSelectedRows)
            {
                row = createSummenRow(columns, this.Grid.SelectedRows, t);
            }
            else
            {
                row = createSummenRow(columns, t.Rows, t);
            }

            // AcceptChanges leaves the new row Unchanged, so a later save does not send it as an
            // insert.
            t.Rows.Add(row);
            row.AcceptChanges();
            // The first column's null text labels the sum row, whose first cell is normally
            // DBNull.
            if (this.Grid.TableStyles.Count > 0 && this.Grid.TableStyles[0].GridColumnStyles.Count > 0)
            {
                this.Grid.TableStyles[0].GridColumnStyles[0].NullText = this.summenNullText;
            }

            DataGrid.Requery();
            return row;
        }

        protected DataRow createSummenRow(string[] columns, ICollection rows, DataTable table)
        {
            return createSummenRow(columns, rows, table, false);
        }

        /// <summary>
        /// Starts with DBNull in every column, 0 in the summed columns and true in the marker
        /// column, then lets CalcSummenRow add the values. The row is not added to the table here,
        /// and the table must already have the marker column.
        /// </summary>
        protected DataRow createSummenRow(string[] columns, ICollection rows, DataTable table, bool mitSummenzeile)
        {
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                row[column] = DBNull.Value;
            }

            foreach (string column in columns)
            {
                row[column] = 0;
            }

            row[SummenSpaltenName] = true;
            CalcSummenRow(row, columns, rows, mitSummenzeile);
            return row;
        }

        /// <summary>
        /// Skips deleted and detached rows and null cells; existing sum rows are skipped unless
        /// mitSummenzeile is true. For example decimal cells 2.5, null and 4 give 6.5. A column of
        /// any other type throws with a 'cannot be summed' message naming the type.
        /// </summary>
        protected void CalcSummenRow(DataRow row, string[] columns, ICollection rows, bool mitSummenzeile)
        {
            var table = row.Table;
            foreach (var r in rows)
            {
                var dataRow = (r as DataRow);
                if (dataRow.RowState == DataRowState.Deleted || dataRow.RowState == DataRowState.Detached)
                {
                    continue;
                }

                foreach (string nextCol in columns)
                {
                    if (!dataRow.IsNull(nextCol))
                    {
                        if (mitSummenzeile || (!dataRow[SummenSpaltenName].Equals(true)))
                        {
                            var dataType = table.Columns[nextCol].DataType;
                            if (dataType == typeof(decimal))
                            {
                                row[nextCol] = (decimal)row[nextCol] + (decimal)dataRow[nextCol];
                            }
                            else if (dataType == typeof(int))
                            {
                                row[nextCol] = (int)row[nextCol] + (int)dataRow[nextCol];
                            }
                            else if (dataType == typeof(float))
                            {
                                row[nextCol] = (float)row[nextCol] + (float)dataRow[nextCol];
                            }
                            else if (dataType == typeof(double))
                            {
                                row[nextCol] = (double)row[nextCol] + (double)dataRow[nextCol];
                            }
                            else
                            {
                                throw new Exception(string.Format(ml.ml_string(2213, "Datentyp {0} kann nicht summiert werden"), dataType.Name));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised by setDataSource after the column styles are created and before the views are
        /// rebuilt.
        /// </summary>
        public event EventHandler CreatedColumnStyles;

        /// <summary>
        /// Fills in an empty mapping name or control name from the column, then lets a Caption that
        /// differs from the column name, and finally a translated header, replace the header text.
        /// </summary>
        protected CustomDataGridColumnStyle CreateColumnStyleFor(DataColumn c)
        {
            CustomDataGridColumnStyle cs = CreateColumnStyle(c, null);
            if (cs != null)
            {
                if (cs.MappingName.Length == 0)
                {
                    cs.MappingName = c.ColumnName;
                }

                if (cs.Control.Name.Length == 0)
                {
                    cs.Control.Name = c.ColumnName;
                }

                if (c.Caption != c.ColumnName)
                {
                    // show caption in header
                    cs.HeaderText = c.Caption;
                }

                string? headerText = getColumnstyleHeaderText(cs);
                if (headerText != null)
                {
                    cs.HeaderText = headerText;
                }
            }

            return cs;
        }

        /// <summary>
        /// Changing to a table with a different column collection first stores the current layout
        /// in the active view and disposes the old table styles. A read-only column whose control
        /// is a GBCurrencyTextBox is left out when Keine_Geldbeträge is set, except for UserID -2.
        /// </summary>
        public virtual void setDataSource(DataTable t)
        {
            DataColumnCollection oldColumns = null;
            if (Grid.DataSource is DataTable)
            {
                oldColumns = ((DataTable)Grid.DataSource).Columns;
            }
            else if (Grid.DataSource is DataView)
            {
                oldColumns = ((DataView)Grid.DataSource).Table.Columns;
            }

            if (oldColumns is not null && oldColumns != t.Columns)
            {
                this.storeLastFilterSet();
                foreach (System.Windows.Forms.DataGridTableStyle tableStyle in this.Grid.TableStyles)
                {
                    tableStyle.Dispose();
                }

                Grid.TableStyles.Clear();
            }

            Grid.DataSource = t;
            // _bm is reassigned after every rebind because the CurrencyManager belongs to the data
            // source that is currently bound.
            _bm = Grid.CurrencyManager;
            var columnStyles = new ArrayList(0);
            foreach (DataColumn c in t.Columns)
            {
                CustomDataGridColumnStyle cs = CreateColumnStyleFor(c);
                if (cs != null)
                {
                    if (GBForm.UserID == -2 || !GEObüroMain.meineRechte.Keine_Geldbeträge || cs.Control is not GBCurrencyTextBox || cs.ReadOnly == false)
                    {
                        columnStyles.Add(cs);
                    }
                }
            }

            this.OnCreatedColumnStyles(this, EventArgs.Empty);
            this.columnStyles = columnStyles;
            // Views are rebuilt only after columnStyles has been assigned, since createFilters
            // updates every FilterSet against that list.
            createFilters();
            if (AutoSizeHeight)
            {
                autoAdjustHeight();
            }
        }

        protected DataTable GetDataTableFromDataSource()
        {
            if (this.Grid.DataSource is DataTable table) return table;
            if (this.Grid.DataSource is DataView view) return view.Table;
            return null;
        }

        /// <summary>
        /// Receives the upper-cased mapping name; by default only 'ID' keeps its header
        /// untranslated.
        /// </summary>
        protected virtual bool ignoreTranslateMappingName(string mappingName)
        {
            return mappingName == "ID";
        }

        /// <summary>
        /// Looks first in MappingHeaderTextHash by upper-cased mapping name, then in the resources
        /// by the header text (or the mapping name when it is empty) with spaces turned into
        /// underscores and upper-cased, so 'Start Zeit' looks up 'START_ZEIT'. Null means the
        /// current header stays.
        /// </summary>
        private string? getColumnstyleHeaderText(CustomDataGridColumnStyle cs)
        {
            string mappingName = cs.MappingName.ToUpper();
            if (this.ignoreTranslateMappingName(mappingName))
            {
                return null;
            }

            string headerText = this.MappingHeaderTextHash[mappingName] as string;
            if (headerText == null)
            {
                string colName = cs.HeaderText;
                if (string.IsNullOrEmpty(colName))
                {
                    colName = cs.MappingName;
                }

                colName = colName.Replace(" ", "_");
                headerText = ColumnNameResourceManager.GetString(colName.ToUpper());
                // For super users, every name the resources lack is appended to
                // FehlendeSpalten.txt in Basispfad, prefixed by the parent type when there is one.
                if (headerText == null && GEObüroMain.IsSuperUser)
                {
                    using (StreamWriter sw = new StreamWriter(Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "FehlendeSpalten.txt"), true))
                    {
                        if (this.Parent is not null)
                        {
                            sw.Write(this.Parent.GetType().ToString() + ": ");
                        }

                        sw.WriteLine(this.GetType().ToString() + " " + colName);
                    }
                }
            }

            return headerText;
        }

        /// <summary>
        /// With filterList null, the next createFilters restores the views or creates a default
        /// view.
        /// </summary>
        public void ResetFilter()
        {
            filterList = null;
            ansicht.DataSource = null;
        }

        /// <summary>
        /// The timer exists only outside design mode, so it is disposed only there.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!Designer.DesignMode)
                {
                    this.timer1.Dispose();
                }

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Compares the ID's string form with the rows of the first table of ds in table order;
        /// returns false when no row matches.
        /// </summary>
        protected bool setCurrentRow(string id)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i]["ID"].ToString() == id)
                {
                    Grid.CurrentRow = i;
                    return true;
                }
            }

            return false;
        }

        protected DataRow[] getSelectedRows()
        {
            return DataGrid.SelectedRows;
        }

        /// <summary>
        /// When cs is null, picks a style type from the column name and data type, or returns null
        /// to hide the column. Every style it returns then gets its mapping name, read-only state,
        /// header text and paint and edit handlers.
        /// </summary>
        protected virtual CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            string name = c.ColumnName;

            #region create new DataGridTextBoxColumn
            if (cs == null)
            {
                // An int ID is hidden unless showId is set; an ID of any other type is shown.
                if (name == "ID")
                {
                    if (c.DataType == typeof(int))
                    {
                        // meist erzeugt die Datenbank die IDs
                        // werden in der Ansicht aber nicht benötigt
                        if (!this.showId)
                        {
                            return null;
                        }
                    }
                }

                // bei ansichten als Spaltenname ein underscore
                if (name.StartsWith("_"))
                {
                    return null;
                }

                // Tabellenspalten mit caption "$skip$" werden nicht angezeigt
                if (c.Caption == "$skip$")
                {
                    return null;
                }

                if (HiddenColumns != null)
                {
                    foreach (string s in HiddenColumns)
                    {
                        if (s == name)
                        {
                            return null;
                        }
                    }
                }

                string dataType = c.DataType.ToString();

                // 'buchungstyp' in any letter case is handled like a '#' lookup column.
                if (name.ToLower().Equals("buchungstyp"))
                {
                    name = "#" + name;
                }

                // '#Table' uses Table for the lookup, and '#Table#Label' splits into table 'Table'
                // and name 'Label'. Table 'Dokument' gets a document style; any other table gets a
                // combo box column bound to that table.
                if (name.StartsWith("#"))
                {
                    string tableName = name = name.Substring(1);

                    int postFixIndex = name.IndexOf('#');
                    if (postFixIndex >= 0)
                    {
                        tableName = tableName.Substring(0, postFixIndex);
                        name = name.Substring(postFixIndex + 1);
                    }

                    if (tableName == "Dokument")
                    {
                        cs = new DokumentColumnStyle();
                    }
                    else
                    {
                        GBDataGridComboBoxColumn comboBoxColumn = new GBDataGridComboBoxColumn(tableName);
                        comboBoxColumn.Selected += this.OnSelected;
                        cs = comboBoxColumn;
                    }
                }
                else if (c.Table.Columns.Contains("_" + c.ColumnName))
                {
                    // Ergebniscolumnstyle
                    ErgebnisColumnStyle ecs = new ErgebnisColumnStyle();
                    ecs.ÖffnenMitDoppelklick = GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick;
                    ecs.Control = new TextBox();
                    if (c.DataType != typeof(string))
                    {
                        ecs.TextAlignment = HorizontalAlignment.Right;
                    }

                    if (c.DataType == typeof(DateTime))
                    {
                        ecs.Format = Application.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    }

                    ecs.Selected += this.OnSelected;
                    cs = ecs;
                }
                else
                {
                    int postFixIndex = name.IndexOf('#');
                    if (postFixIndex >= 0)
                    {
                        name = name.Substring(postFixIndex + 1);
                    }

                    // Date columns named Abfahrt or Rückkehr, or containing 'zeit'
                    // (case-sensitive), get a time style; other dates get a date style that is 15
                    // pixels narrower when read-only.
                    if (dataType == "System.DateTime")
                    {
                        if (c.ColumnName == "Abfahrt" || c.ColumnName == "Rückkehr" || c.ColumnName.IndexOf("zeit") >= 0)
                        {
                            cs = new DataGridTimeColumn();
                        }
                        else
                        {
                            cs = new GBDataGridDateTimeColumn();
                            if (this.ReadOnly || c.ReadOnly)
                            {
                                cs.Width -= 15;
                            }
                        }
                    }
                    else if (dataType == "System.Decimal")
                    {
                        cs = new DataGridCurrencyColumn();
                    }
                    else if (dataType == "System.Single")
                    {
                        cs = new DataGridFloatColumn();
                    }
                    else if (dataType == "System.Double")
                    {
                        cs = new DataGridDoubleColumn();
                    }
                    else if (dataType.StartsWith("System.Int"))
                    {
                        if (c.ColumnName.Equals("Farbe"))
                        {
                            cs = new DataGridColorButtonColumn();
                        }
                        else
                        {
                            cs = new DataGridIntegerColumn();
                        }
                    }
                    else if (dataType == "System.Boolean")
                    {
                        cs = new GBDataGridBoolColumn();
                        ((CheckBox)cs.Control).ThreeState = c.AllowDBNull;
                        cs.Width = 30;
                    }
                    else if (dataType == "System.String" && (c.MaxLength > 100 || c.MaxLength == -1))
                    {
                        cs = new GBDataGridMultiLineTextBoxColumn();
                        ((TextBox)cs.Control).MaxLength = Math.Max(c.MaxLength, 0);
                    }
                    else
                    {
                        // Width is 10 plus 10 per character, capped at 15 characters: MaxLength 8
                        // gives 90, and 15 or more gives 160.
                        cs = new VELVORA.Core.Forms.Components.DataGridTextBoxColumn();
                        if (dataType.StartsWith("System.Int"))
                        {
                            cs.Width = 50;
                        }
                        else if (c.MaxLength > 0)
                        {
                            cs.Width = 10 + 10 * Math.Min(c.MaxLength, 15);
                            ((TextBox)cs.Control).MaxLength = c.MaxLength;
                        }
                    }
                }
            }
            #endregion

            cs.NullText = "";
            cs.MappingName = c.ColumnName; // is case sensitive
            // ID follows IDReadOnly, 'passwort' and 'kalender' are always read-only, and every
            // other column is read-only when the style, this control or the DataColumn is.
            switch (cs.MappingName.ToLower())
            {
                case "id":
                    cs.ReadOnly = this.IDReadOnly;
                    break;
                case "passwort":
                case "kalender":
                    cs.ReadOnly = true;
                    break;
                default:
                    cs.ReadOnly = cs.ReadOnly || this.ReadOnly || c.ReadOnly;
                    break;
            }

            cs.HeaderText = CreateDisplayName(c.ColumnName);

            cs.Control.Name = cs.HeaderText;
            // Each handler is removed before it is added, so building styles again never attaches
            // it twice.
            if (this.summenSpaltenList.Contains(c))
            {
                cs.BeforePaint -= this.summenSpalte_BeforePaint;
                cs.BeforePaint += this.summenSpalte_BeforePaint;
            }
            else
            {
                cs.BeforePaint -= this.cs_BeforePaint;
                cs.BeforeEdit -= this.cs_BeforeEdit;
                cs.BeforeEdit += this.cs_BeforeEdit;
                cs.BeforePaint += this.cs_BeforePaint;
            }

            return cs;
        }

        protected bool isSummenZeile(DataRow row)
        {
            if (row.Table.Columns.Contains(SummenSpaltenName))
            {
                return true.Equals(row[SummenSpaltenName]);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True when the style is read-only or the row is a sum row; derived lists override it to
        /// add row-level rules.
        /// </summary>
        protected virtual bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            return cs.ReadOnly || this.isSummenZeile(row.Row) ? true : cs.ReadOnly;
        }

        /// <summary>
        /// A row counts as new while it is Added or still Detached.
        /// </summary>
        protected bool isNeueZeile(DataRowView row)
        {
            return row.Row.RowState == DataRowState.Added || row.Row.RowState == DataRowState.Detached;
        }

        private void DataGrid_DataSourceChanged(object sender, EventArgs e)
        {
            addAutoAdjustHeightEvent();
        }

        /// <summary>
        /// The handler is removed before it is added, so repeated DataSourceChanged events do not
        /// stack ListChanged handlers.
        /// </summary>
        protected void addAutoAdjustHeightEvent()
        {
            if (DataGrid.DataView != null)
            {
                removeAutoAdjustHeightEvent();
                DataGrid.DataView.ListChanged += DataView_ListChanged;
            }
        }

        protected void removeAutoAdjustHeightEvent()
        {
            if (DataGrid.DataView != null)
            {
                DataGrid.DataView.ListChanged -= DataView_ListChanged;
            }
        }

        /// <summary>
        /// Changes MinimumSize so the last row fits with 21 pixels to spare: if the last row ends
        /// at 180 in a client area 200 high, i = 180 - 200 + 21 = 1 and the minimum height grows by
        /// 1. A negative i shrinks it. Runs only while visible, not blocked and with at least one
        /// row.
        /// </summary>
        public void autoAdjustHeight()
        {
            if (this.Visible && !this.blockHeightUpdate)
            {
                int rowCount = this.DataGrid.Rows.Length;
                if (rowCount > 0)
                {
                    var rect = this.DataGrid.GetCellBounds(rowCount - 1, 0);
                    int i = rect.Y + rect.Height - this.DataGrid.ClientSize.Height + 21;
                    if (i != 0)
                    {
                        this.MinimumSize = new Size(this.Width, this.Height + i);
                    }

                    this.Refresh();
                }
            }
        }

        private void DataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Reset notifications are ignored; only changes to single rows trigger a height
            // adjustment.
            if (e.ListChangedType != ListChangedType.Reset)
            {
                if (AutoSizeHeight)
                {
                    autoAdjustHeight();
                }
            }
        }

        /// <summary>
        /// Cancels deleting rows listed in notDeleteableRowList and sum rows.
        /// </summary>
        private void Grid_DeletingRow(object sender, RowEventArg args)
        {
            bool result = args.Row.Table.Columns.Contains(SummenSpaltenName);
            if (this.notDeleteableRowList.Contains(args.Row) || (result && true.Equals(args.Row[SummenSpaltenName])))
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Schreibt die selektierten Zeilen als Excel-String in die Zwischenablage.
        /// </summary>
        /// <returns></returns>
        public override bool OnKopieren()
        {
            // Puts the selected rows on the clipboard twice: as tab-separated text with a header
            // line, and as BasisListeClipboardData so that OnEinfuegen can paste them quickly into
            // a list with the same columns. Without data or a selection the base class handles it.
            if (this.ds != null && ds.Tables.Count > 0 && Grid.ExistSelectedRows())
            {
                DataTable table = this.ds.Tables[0];
                StringBuilder sb = new StringBuilder();
                int[] selectedRows = Grid.SelectedRowsIndices;
                Hashtable maxColumnWidth = new Hashtable();

                // A column's width is the largest number of tab-separated parts among its selected
                // values; a value 'a\tb' gives width 2, so the header is followed by two tabs and
                // a one-part value gets one pad tab plus its separator.
                foreach (CustomDataGridColumnStyle column in Grid.TableStyles[0].GridColumnStyles)
                {
                    maxColumnWidth.Add(column.MappingName, 0);
                    foreach (int rowIndex in selectedRows)
                    {
                        object val = column.GetDisplayValue(rowIndex);
                        if (val != null && !(val is DBNull))
                        {
                            int length = val.ToString().Split('\t').Length;
                            if (length > 0 && ((int)maxColumnWidth[column.MappingName] < length))
                            {
                                maxColumnWidth[column.MappingName] = length;
                            }
                        }
                    }

                    sb.Append(column.HeaderText);
                    sb.Append('\t', (int)maxColumnWidth[column.MappingName]);
                }

                sb.Append(Environment.NewLine);

                foreach (int rowIndex in selectedRows)
                {
                    foreach (CustomDataGridColumnStyle column in Grid.TableStyles[0].GridColumnStyles)
                    {
                        object val = column.GetDisplayValue(rowIndex);
                        int desiredLength = 0;
                        int actualLength = 0;
                        // desiredLength stays 0 for styles whose mapping name is not a table
                        // column, so their cells are never padded.
                        if (table.Columns.Contains(column.MappingName))
                        {
                            desiredLength = (int)maxColumnWidth[column.MappingName];
                        }

                        if (val is not null)
                        {
                            actualLength = val.ToString().Split('\t').Length;
                        }

                        // Format 'c' columns are written as currency text in the current culture.
                        if (column.Format == "c")
                        {
                            val = string.Format("{0:C}", val);
                        }

                        // A null display value is written as an empty cell.
                        if (val is bool)
                        {
                            val = ((bool)val) ? ml.ml_string(1804, "Ja") : ml.ml_string(1805, "Nein");
                        }

                        var sVal = val?.ToString() ?? string.Empty;
                        // A value with CR or LF after its first character is wrapped in double
                        // quotes and CRLF becomes LF, so a spreadsheet receiving the text keeps it
                        // in one cell.
                        bool isMultiline = sVal.IndexOfAny("\r\n".ToCharArray()) > 0;
                        if (isMultiline)
                        {
                            sb.Append("\"");
                        }

                        sb.Append(sVal.Replace("\r\n", "\n"));
                        if (isMultiline)
                        {
                            sb.Append("\"");
                        }

                        if (actualLength < desiredLength)
                        {
                            sb.Append('\t', desiredLength - actualLength);
                        }

                        sb.Append('\t');
                    }

                    sb.Append(Environment.NewLine);
                }

                DataObject d = new DataObject();
                BasisListeClipboardData clipData = new BasisListeClipboardData(Grid.SelectedRows);
                d.SetData(typeof(BasisListeClipboardData), clipData);
                d.SetData(typeof(string), sb.ToString());

                // With copy set to false, the data stays on the clipboard only while the
                // application runs.
                Clipboard.SetDataObject(d, false);
                return true;
            }
            else
            {
                return base.OnKopieren();
            }
        }

        private bool IsGridActive()
        {
            Control activeControl = this.ActiveControl;
            // The grid may be reached directly or through the LayoutControl that contains it.
            return activeControl == this.Grid || (activeControl is LayoutControl && (activeControl as LayoutControl).ActiveControl == Grid);
        }

        protected bool focusWorkaroundOnEnterActive = true;

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // On entering the control, focus goes to the borderless buttonFocusWorkaround instead
            // of the grid; derived lists can turn this off through focusWorkaroundOnEnterActive.
            if (focusWorkaroundOnEnterActive)
            {
                // gleicher workaround wie bei GBMemoEdit
                buttonFocusWorkaround.Focus();
            }
        }

        /// <summary>
        /// Fügt die kopierten Zeilen aus der Zwischenablage in die Tabelle ein.
        /// </summary>
        /// <returns>Ob das datatable befüllt wurde.</returns>
        public override bool OnEinfuegen()
        {
            // Pastes only when the grid is active, clipboard copy is allowed and the control is
            // writable. Returns true as soon as BasisListeClipboardData and a target table are
            // present, even if no row was added; every other case goes to the base class.
            if (IsGridActive())
            {
                if (allowClipBoardCopy && !this.ReadOnly)
                {
                    if (this._bm is CurrencyManager cManger)
                    {
                        IDataObject d = Clipboard.GetDataObject();
                        DataView dataSource = (DataView)cManger.List;

                        if (d.GetDataPresent(typeof(BasisListeClipboardData)))
                        {
                            BasisListeClipboardData clipData = (BasisListeClipboardData)d.GetData(typeof(BasisListeClipboardData));
                            DataTable destTable = dataSource.Table;
                            if (clipData != null && destTable != null)
                            {
                                // schnell einfügen von kopierten rows, wenn spaltenanordnung übereinstimmt (ansichten dürfen unterschiedlich sein)
                                if (clipData.EqualsColumns(destTable.Columns))
                                {
                                    // A row whose item count differs from the column count ends
                                    // the whole paste at that row.
                                    foreach (object[] items in (object[])clipData.RowItems)
                                    {
                                        if (items.Length != destTable.Columns.Count)
                                        {
                                            break;
                                        }

                                        DataRow destRow = destTable.NewRow();
                                        for (int i = 0; i < destTable.Columns.Count; i++)
                                        {
                                            var destCol = destTable.Columns[i];
                                            this.copyRowColumnData(destCol, items[i], destRow);
                                        }

                                        // A row that fails to be added, for example because of a
                                        // constraint, shows its message and the paste goes on with
                                        // the next row.
                                        try
                                        {
                                            destTable.Rows.Add(destRow);
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(this, ex.Message);
                                        }
                                    }
                                }

                                else if (IsTruppEingabeContext())
                                {
                                    // In a troop input host, differing columns are matched by name
                                    // through GetTruppClipColumnNameFor.
                                    CopyMatchingRowColumns(clipData, destTable);
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            return base.OnEinfuegen();
        }

        /// <summary>
        /// Each target column finds its clipboard column by name after mapping, so 'Stunden' reads
        /// '_Ist#Dauer'; unmatched columns keep their defaults.
        /// </summary>
        private void CopyMatchingRowColumns(BasisListeClipboardData clipData, DataTable gridTable)
        {
            var clipColNames = clipData.ColumnNames.ToList();
            foreach (object[] items in (object[])clipData.RowItems)
            {
                DataRow destRow = gridTable.NewRow();

                foreach (DataColumn destCol in gridTable.Columns)
                {
                    var clipColName = GetTruppClipColumnNameFor(destCol.ColumnName);

                    int i = clipColNames.IndexOf(clipColName);
                    if (i >= 0)
                    {
                        this.copyRowColumnData(gridTable.Columns[destCol.ColumnName], items[i], destRow);
                    }
                }

                try
                {
                    gridTable.Rows.Add(destRow);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                }
            }
        }

        private string GetTruppClipColumnNameFor(string columnName)
        {
            // Maps a troop input column name to the clipboard column name it is filled from; any
            // other name maps to itself.
            return columnName switch
            {
                "Von" => "Start_Uhrzeit",
                "Stunden" => "_Ist#Dauer",
                "Auftragstunden" => "Soll#Dauer",
                "Km" => "_km",
                "Privat KFZ" => "Privat",
                _ => columnName,
            };
        }

        /// <summary>
        /// Unique and auto-increment columns are skipped, and so is the column '#' plus the current
        /// element type, which SetSelect fills with the element ID as its default value.
        /// </summary>
        protected virtual void copyRowColumnData(DataColumn column, object data, DataRow destRow)
        {
            // identity Columns sowie hartcodierte Spalten in der Ansicht nicht überschreiben
            if (!column.Unique && !column.AutoIncrement)
            {
                if (this._currentelem == null || column.ColumnName != "#" + this._currentelem.ElementTyp)
                {
                    destRow[column] = data;
                }
            }
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // Before the reload, the settings of every column control that implements ISettings
            // are saved on the host GBForm under the keys that refreshTableStyle restores from.
            if (Grid.TableStyles.Count == 1)
            {
                var form = FindForm() as GBForm;
                if (form is not null)
                {
                    foreach (CustomDataGridColumnStyle tableStyle in Grid.TableStyles[0].GridColumnStyles)
                    {
                        if (tableStyle.Control is ISettings controlSettings)
                        {
                            string settingsKeyName = this.GetCsControlName(form, tableStyle);
                            SettingsWrapperItem i = new SettingsWrapperItem(settingsKeyName, tableStyle.Control, controlSettings);
                            form.SettingsController.Save(settingsKeyName, i);
                        }
                    }
                }
            }

            this.notDeleteableRowList.Clear();
            timerCount = 0;
            if (e.ElementId != null && e.ElementId != "-1")
            {
                // With an ID but no SQL, the row is just made current in the loaded data; when the
                // row is found, the method returns without rebinding.
                if (e.SqlString == null)
                {
                    if (ds == null)
                    {
                        // When nothing is loaded yet, data for the element type is loaded first so
                        // setCurrentRow has rows to search.
                        SetSelect(new SelectEventArgs(e.ElementTyp, (string)null));
                    }

                    if (setCurrentRow(e.ElementId))
                    {
                        return;
                    }
                }
                else
                {
                    // With an ID and SQL, the query is limited to that element; the grid is
                    // unbound first so it shows nothing while the new data loads.
                    Grid.DataSource = null;

                    string elementSqlString;
                    // Comma-separated IDs give an IN list, for example type Adresse with '3,7'
                    // gives ' where #Adresse in (3,7)'; every ID is parsed as an integer, so a
                    // non-numeric ID throws.
                    if (e.ElementId.IndexOf(',') >= 0)
                    {
                        elementSqlString = e.SqlString + " where #" + e.ElementTyp + " in (" + string.Join(",", e.ElementId.Split(',').Select(FormatElementId)) + ")";
                    }
                    else
                    {
                        elementSqlString = e.SqlString + " where #" + e.ElementTyp + "=" + FormatElementId(e.ElementId);
                    }

                    if (where.Length > 0)
                    {
                        elementSqlString += " and " + where;
                    }

                    base.SetSelect(new SelectEventArgs(elementSqlString));
                }
            }
            else
            {
                // Without an ID but with a type, the whole table for the type is loaded together
                // with its write-protection rows.
                Grid.DataSource = null;
                if (e.ElementTyp != null)
                {
                    schreibschutzTable = new DataTable();
                    // Single quotes in the type name are doubled inside the SQL string literal.
                    using (var schreibschutzAdapter = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateDataAdapter(string.Format("select * from GBSchreibschutz where Tabelle='GB{0}'", e.ElementTyp.Replace("'", "''"))))
                    {
                        schreibschutzAdapter.Fill(schreibschutzTable);
                    }

                    this.DataGrid.DeletingRow -= this.DataGrid_DeletingRow;
                    this.DataGrid.DeletingRow += this.DataGrid_DeletingRow;

                    if (e.SqlString == null)
                    {
                        // For example type Adresse with where 'Aktiv=1' gives 'Select GBAdresse.*
                        // from GBAdresse where Aktiv=1'.
                        e.SqlString = "Select GB" + e.ElementTyp + ".* from GB" + e.ElementTyp + (where.Length > 0 ? " where " : "") + where;
                    }

                    base.SetSelect(e);
                    readOnlyCells = true;
                }
                else
                {
                    if (e.SqlString != null)
                    {
                        base.SetSelect(e);
                    }
                    else
                    {
                        // With neither a type nor SQL there is nothing to load.
                        return;
                    }
                }
            }

            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }

            DataTable t = ds.Tables[0];

            // die aktuelle Tabelle mit Element-Id setzen als DefaultValue
            DataColumn current = t.Columns["#" + e.ElementTyp];
            if (current != null)
            {
                current.DefaultValue = Convert.ToInt32(e.ElementId);
                current.Caption = "$skip$";
            }

            // AfterSelect runs before setDataSource so derived lists can adjust the loaded table
            // before column styles are built from it.
            AfterSelect();

            setDataSource(t);

            activateCurrentAnsicht();

            Grid.Requery();
        }

        /// <summary>
        /// Converting through int leaves only a plain integer in the SQL text; for example ' 042 '
        /// becomes '42', and anything non-numeric throws.
        /// </summary>
        private static string FormatElementId(string id)
        {
            return int.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public override void Reset()
        {
            // columnStyles is set to null along with the data source, so views are not updated
            // against styles of a table that is gone.
            Grid.DataSource = null;
            columnStyles = null;
            base.Reset();
        }

        protected virtual void AfterSelect()
        {
        }

        public override bool HasChanges()
        {
            // A cell still being edited is committed first, so its value counts as a change.
            this.Grid.CommitEdit();
            return base.HasChanges();
        }

        public override bool CheckAll()
        {
            // Commits the open cell edit so validation sees its value.
            this.Grid.CommitEdit();
            return base.CheckAll();
        }

        protected override string checkAllExceptionMeldung(Exception ex)
        {
            // A null violation is reported with the column's grid header instead of its field
            // name.
            if (ex is NoNullAllowedException noNullException)
            {
                return noNullException.GetUserMessageForColumn(MapFieldNameToHeaderText);
            }

            return base.checkAllExceptionMeldung(ex);
        }

        /// <summary>
        /// Looks up the header of the style mapped to the field and falls back to
        /// MapFieldNameToDisplayName when there is none.
        /// </summary>
        private string MapFieldNameToHeaderText(string spalte)
        {
            if (this.DataGrid is not null && this.DataGrid.TableStyles.Count > 0)
            {
                foreach (DataGridColumnStyle columnStyle in this.DataGrid.TableStyles[0].GridColumnStyles)
                {
                    if (columnStyle.MappingName == spalte)
                    {
                        return columnStyle.HeaderText;
                    }
                }
            }

            return this.MapFieldNameToDisplayName(spalte);
        }

        public override void SaveChanges()
        {
            // With ContinueUpdateOnError set, a failing row does not stop the update;
            // da_RowUpdated marks it, and after the base save one ApplicationException is thrown
            // if any row failed.
            errors = false;
            if (da != null)
            {
                da.RowUpdated -= da_RowUpdated;
                da.RowUpdated += da_RowUpdated;
                da.ContinueUpdateOnError = true;
            }

            // For loads by element type, the select command is set to 'Select * from GB<type>' for
            // the base save and then restored to the element's SQL.
            if (readOnlyCells && !string.IsNullOrEmpty(_currentelem.ElementTyp))
            {
                da.SelectCommand.CommandText = "Select * from GB" + _currentelem.ElementTyp;
                base.SaveChanges();
                da.SelectCommand.CommandText = _currentelem.SqlString;
            }
            else
            {
                base.SaveChanges();
            }

            if (errors)
            {
                throw new ApplicationException(ml.ml_string(2215, "Beim Speichern sind Fehler aufgetreten; siehe Details in fehlerhafter Zeile"));
            }
        }

        /// <summary>
        /// A failed delete is rolled back in the row with an 'in use' message; an insert or update
        /// failing with the OleDb error code tested here gets a duplicate-name message. Both cases
        /// skip the row, and any error sets errors.
        /// </summary>
        private void da_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            if (e.Status == UpdateStatus.ErrorsOccurred)
            {
                if (e.StatementType == StatementType.Delete)
                {
                    e.Row.RowError = ml.ml_string(2216, "Löschen nicht möglich! Element wird anderweitig verwendet!");
                    e.Row.RejectChanges();
                    e.Status = UpdateStatus.SkipCurrentRow;
                }
                else
                {
                    var oleDbException = e.Errors as OleDbException;
                    if (oleDbException != null && oleDbException.ErrorCode == -2147217873)
                    {
                        e.Row.RowError = ml.ml_string(2217, "Element mit diesem Namen ist bereits vorhanden");
                        e.Status = UpdateStatus.SkipCurrentRow;
                    }
                }

                errors = true;
            }
        }

        protected override void Addnew()
        {
            // Opens the first column for editing at row index _bm.Count, one past the last
            // existing row.
            Grid.BeginEdit(Grid.TableStyles[0].GridColumnStyles[0], _bm.Count);
        }

        protected override void Merge()
        {
            // Exactly one selected row is required; if it has an ID that is not in the
            // comma-separated excludedMergeIDs, FormMerge opens and the list is requeried
            // afterwards. A single row without an ID column does nothing.
            DataRow[] selectedRows = getSelectedRows();
            switch (selectedRows.Length)
            {
                case 0:
                    ErrorMessage(ml.ml_string(2218, "Bitte wählen Sie eine Zeile aus, die Sie verschmelzen wollen."));
                    return;
                case 1:
                    if (selectedRows[0].Table.Columns.Contains("ID"))
                    {
                        if (excludedMergeIDs.Split(',').Contains(selectedRows[0]["ID"].ToString()))
                        {
                            ErrorMessage(ml.ml_string(4699, "Diese Zeile kann nicht verschmolzen werden."));
                            return;
                        }

                        string identName = FormName.IdentName(FormDetail);
                        int id = (int)selectedRows[0]["ID"];
                        FormMerge frm = new FormMerge(new SelectEventArgs(identName, id), excludedMergeIDs, DbConnector);
                        frm.ShowDialog();
                        Requery();
                        return;
                    }

                    break;
                default:
                    ErrorMessage(ml.ml_string(2219, "Sie dürfen nur eine Zeile zum Verschmelzen auswählen."));
                    break;
            }
        }

        private void setReadOnly()
        {
            // A read-only control makes every column read-only; a writable control still keeps
            // columns that readOnlyColumnHash marks as read-only. New rows are allowed only while
            // the control is writable.
            if (Grid.TableStyles.Count > 0)
            {
                foreach (DataGridColumnStyle cs in Grid.TableStyles[0].GridColumnStyles)
                {
                    bool readOnly = ReadOnly;
                    if (!ReadOnly && readOnlyColumnHash.ContainsKey(cs.MappingName))
                    {
                        readOnly |= (bool)readOnlyColumnHash[cs.MappingName];
                    }

                    cs.ReadOnly = readOnly;
                }
            }

            DataGrid.AllowNew = !this.ReadOnly;
        }

        protected override string GetLöschenMessage()
        {
            // With a selection, the 'Auftragsliste' form gets the plain question and every other
            // form gets a formatted message built around the base text; without a selection, the
            // base text is returned.
            string löschMessage = ml.ml_string(2220, "Wirklich löschen ?");
            if (base.FindForm().Name != "Auftragsliste")
            {
                löschMessage = string.Format(ml.ml_string(2222, "ausgewählte Elemente der {0}"), base.GetLöschenMessage());
            }

            if (DataGrid.ExistSelectedRows())
            {
                return löschMessage;
            }
            else
            {
                return base.GetLöschenMessage();
            }
        }

        /// <summary>
        /// Sum rows get the sum brush and nothing else; any other cell is painted read-only when
        /// schreibschutzTable has a row for its ID and mapping name, or when isReadOnly says so.
        /// </summary>
        private void cs_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
        {
            if (e.Row is DataRowView view)
            {
                if (this.isSummenZeile(view.Row))
                {
                    e.BackBrush = CustomDataGridColumnStyle.SumBrush;
                    return;
                }

                bool readOnlyCell = false;
                if (schreibschutzTable != null && schreibschutzTable.Rows.Count != 0)
                {
                    readOnlyCell = schreibschutzTable.Select(string.Format("Zeile={0} AND Spalte='{1}'", view["ID"], sender.MappingName)).Length != 0;
                }

                if (!readOnlyCell)
                {
                    readOnlyCell = this.isReadOnly(sender, view);
                }

                if (readOnlyCell)
                {
                    e.BackBrush = CustomDataGridColumnStyle.ROBrush;
                }
            }
        }

        private void summenSpalte_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
        {
            e.BackBrush = CustomDataGridColumnStyle.SumBrush;
        }

        /// <summary>
        /// Applies the same rules as cs_BeforePaint to editing: a protected cell or a read-only one
        /// cancels the edit, and an edit already cancelled stays cancelled.
        /// </summary>
        private void cs_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
        {
            if (!e.Cancel && e.Row is DataRowView view)
            {
                if (schreibschutzTable != null && schreibschutzTable.Rows.Count > 0)
                {
                    DataRow[] readOnlyCells = schreibschutzTable.Select(string.Format("Zeile={0} AND Spalte='{1}'", view["ID"], sender.MappingName));
                    e.Cancel = readOnlyCells.Length != 0;
                }

                if (!e.Cancel)
                {
                    e.Cancel = this.isReadOnly(sender, view);
                }
            }
        }

        public override string getTitel()
        {
            string titel = base.getTitel();
            string liste = ml.ml_string(6008, "liste");
            // The suffix is appended only once, so calling this again leaves the title as it is.
            if (!titel.Contains(liste))
            {
                titel = titel + liste;
            }

            return titel;
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // The open cell edit is committed so the report contains its value.
            this.Grid.CommitEdit();
            rp.Write(this.Grid);
            return true;
        }

        /// <summary>
        /// Restores every settings entry on the host GBForm that is registered for the given
        /// control; createFilters calls it when filterList is null, before falling back to a
        /// default view.
        /// </summary>
        private void Restore(ISettings settings)
        {
            if (FindForm() is GBForm f)
            {
                foreach (var item in f.SettingsController.SettingItemProvider.GetItems())
                {
                    if (item.Item2 is SettingsWrapperItem wrapperItem && wrapperItem.SettingsControl == settings)
                    {
                        f.SettingsController.Restore(item.Item1, (item.Item2));
                    }
                }
            }
        }

        private void CreateDefaultFilterset()
        {
            this.filterList = new ArrayList();
            FilterSet ansichtsFilter = this.createStandardFilterSet();
            this.filterList.Add(ansichtsFilter);
        }

        private void createFilters()
        {
            // Order matters: the default view is saved first, the combo box is unbound, stored
            // views are restored, then either a single 'Standard' view is created or every view is
            // updated to the new column styles, and finally the list is bound again.
            LogWriter.Debug(Logger, this, (string)null, null, "createFilters");
            this.SaveDefaultFilterSet();

            ansicht.DataSource = null;

            if (this.filterList == null)
            {
                Restore(this);
            }

            if (this.filterList == null || this.filterList.Count == 0)
            {
                this.CreateDefaultFilterset();
            }
            else
            {
                foreach (FilterSet filterSet in this.filterList)
                {
                    filterSet.UpdateSpalten(this.columnStyles);
                }
            }

            if (ansicht.BindingContext == null)
            {
                ansicht.BindingContext = new BindingContext();
            }

            this.ansicht.DataSource = this.filterList;
        }

        private void SaveDefaultFilterSet()
        {
            // Runs only once, and only after column styles exist, because the standard view is
            // built from them.
            if (this.defaultFilterList.Count == 0 && this.columnStyles != null)
            {
                this.defaultFilterList.Add(this.createStandardFilterSet());
            }
        }

        /// <summary>
        /// Derived lists override this to supply their own starting view.
        /// </summary>
        protected virtual FilterSet createStandardFilterSet()
        {
            return this.CreateAnsichtFilter("Standard");
        }

        private FilterSet CreateAnsichtFilter(string name)
        {
            FilterSet foundFilter = new FilterSet(this.columnStyles);
            foundFilter.Name = name;
            return foundFilter;
        }

        /// <summary>
        /// Adds an new FilterSet and retruns the index.
        /// </summary>
        private int AddAnsichtsFilter(string name, FilterSet foundfilter)
        {
            // Returns the index of the appended view; with two views already present it returns 2.
            filterList.Add(foundfilter);
            return filterList.Count - 1;
        }

        private int IndexOf(string ansichtsFilterName)
        {
            // Returns the index of the first view whose name matches exactly, or -1 when there is
            // none.
            int foundFilterIndex = -1;
            for (int i = 0; i < filterList.Count; i++)
            {
                if (((FilterSet)filterList[i]).Name == ansichtsFilterName)
                {
                    foundFilterIndex = i;
                    break;
                }
            }

            return foundFilterIndex;
        }

        public void ActivateFilterSet(string name)
        {
            // A missing view is created under that name. The combo box is rebound without its
            // handler, which is attached again before the selection is set, so setting the index
            // rebuilds the table style once.
            int foundFilterIndex = this.IndexOf(name);
            if (foundFilterIndex < 0)
            {
                foundFilterIndex = this.AddAnsichtsFilter(name, this.CreateAnsichtFilter(name));
            }

            this.ResetAnsichtsComboboxItems();
            this.ansicht.SelectedIndex = foundFilterIndex;
        }

        private void ResetAnsichtsComboboxItems()
        {
            // The handler is detached while rebinding so the intermediate selection changes do not
            // rebuild the table style; the selection is left at -1 for the caller to set.
            this.UnRegisterAnsichtEvent();
            ansicht.DataSource = null;
            ansicht.DataSource = this.filterList;
            ansicht.SelectedIndex = -1;
            this.RegisterAnsichtEvent();
        }

        private void UnRegisterAnsichtEvent()
        {
            this.ansicht.SelectedIndexChanged -= this.ansicht_SelectedIndexChanged;
        }

        private void RegisterAnsichtEvent()
        {
            // Removing first makes sure the handler is never attached twice.
            this.UnRegisterAnsichtEvent();
            this.ansicht.SelectedIndexChanged += this.ansicht_SelectedIndexChanged;
        }

        private void menuDefFilter_Click(object sender, EventArgs e)
        {
            // FormFilter works on clones of the views, so Cancel leaves filterList untouched; on
            // OK the edited list replaces it, the dialog's active view is selected, the table
            // style rebuilt and the form settings saved.
            DataTable filterhelper = Grid.DataSource as DataTable;
            DataView vf = Grid.DataSource as DataView;

            if (filterhelper == null && vf != null)
            {
                filterhelper = vf.Table;
            }

            if (filterhelper is not null)
            {
                this.storeLastFilterSet();
                // Kopie der Filterliste für den Dialog
                ArrayList myFilterList = new ArrayList();
                foreach (FilterSet filterSet in filterList)
                {
                    myFilterList.Add(filterSet.Clone());
                }

                FormFilter ff = new FormFilter(filterhelper, myFilterList, columnStyles, ansicht.SelectedIndex);
                ff.ShowDialog(this);

                if (ff.DialogResult == DialogResult.OK)
                {
                    this.filterList = myFilterList;
                    this.ResetAnsichtsComboboxItems();
                    this.ansicht.SelectedIndex = ff.ActiveFilterSet;

                    this.refreshTableStyle();

                    if ((this.FindForm() as GBForm) is GBForm gbForm)
                    {
                        gbForm.SaveSettings();
                    }
                }
            }
        }

        private void ansicht_SelectedIndexChanged(object sender, EventArgs e)
        {
            activateCurrentAnsicht();

            // Selecting a real view turns off InternalDefaultView, so the view's filter and sort
            // apply from now on.
            if (this.ansicht.SelectedIndex >= 0)
            {
                this.InternalDefaultView = false;
            }
        }

        protected void activateCurrentAnsicht()
        {
            // Stores the outgoing view's layout, rebinds to the first table of DataSet if allowed
            // and needed, then builds the table style for the new view and remembers it as
            // lastFilterSet for the next store.
            LogWriter.Trace(Logger, this, (string)null, null, "activateCurrentAnsicht");
            storeLastFilterSet();
            if (allowResetDataSource && DataSet is not null && Grid.DataSource != DataSet.Tables[0])
            {
                this.Grid.DataSource = DataSet.Tables[0];
                _bm = Grid.CurrencyManager;
            }

            if (Grid.DataSource != null && FSet != null)
            {
                this.refreshTableStyle();
                lastFilterSet = FSet;
            }
        }

        /// <summary>
        /// Loescht den Inhalt in allen DisplayTables.
        /// </summary>
        protected void refreshDisplayTables()
        {
            // Only combo box columns whose control is a GEObüroComboBox are cleared; columnStyles
            // must already be set.
            foreach (CustomDataGridColumnStyle cs in columnStyles)
            {
                if (cs is DataGridComboBoxColumn)
                {
                    GEObüroComboBox comboBox = ((cs as DataGridComboBoxColumn).Control) as GEObüroComboBox;
                    if (comboBox is not null)
                    {
                        comboBox.Displaytable.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Baut die Ansicht neu auf (Filter, Formatierung, Reihenfolge der spalten)
        /// </summary>
        private void refreshTableStyle()
        {
            // Replaces all table styles with one built from the active view minus hiddenSpalten
            // and restores the column control settings from the host form. Unless
            // InternalDefaultView is set, it then applies the view's filter and sort, or
            // defaultSort, to the DataView. The ArrayList copy lets the styles be disposed while
            // the loop runs.
            if (columnStyles != null)
            {
                foreach (DataGridTableStyle item in new ArrayList(Grid.TableStyles))
                {
                    item.Dispose();
                }

                Grid.TableStyles.Clear();
                Grid.ClearDefaultColumnWidth();
                var tableStyle = FSet.createTableStylefromFilterSet(this.columnStyles, this.hiddenSpalten);
                tableStyle.RowHeadersVisible = Grid.RowHeadersVisible;
                if (Grid.DataSource != null)
                {
                    tableStyle.MappingName = Grid.DataSource is DataTable ? Grid.DataSource.ToString() : ((DataView)Grid.DataSource).Table.ToString();
                }

                tableStyle.AllowSorting = Grid.AllowSorting;
                Grid.TableStyles.Add(tableStyle);

                Grid.RowHeaderWidth = tableStyle.RowHeaderWidth;

                if (this.FindForm() is GBForm gbForm)
                {
                    foreach (CustomDataGridColumnStyle tableColumnstyle in tableStyle.GridColumnStyles)
                    {
                        if (tableColumnstyle.Control is ISettings controlSettings)
                        {
                            var settingsKeyName = GetCsControlName(gbForm, tableColumnstyle);
                            SettingsWrapperItem i = new SettingsWrapperItem(settingsKeyName, tableColumnstyle.Control, controlSettings);
                            gbForm.SettingsController.Restore(settingsKeyName, i);
                        }
                    }
                }

                var view = Grid.DataSource as DataView;
                if (view is null && Grid.DataSource is DataTable table)
                {
                    view = table.DefaultView;
                }

                if (view is not null && !this.InternalDefaultView)
                {
                    string filter = FSet.Filter;
                    string sortString = FSet.getSortString(view);
                    if (sortString.Length == 0)
                    {
                        sortString = defaultSort;
                    }

                    // Filter and sort are written only when they differ, so an unchanged view is
                    // not sorted again; with a marker column, sort 'Name' becomes '_IsSumme,
                    // Name'. An invalid filter or sort shows an error message with the filter text
                    // instead of throwing.
                    if ((filter != view.RowFilter) || (sortString != view.Sort))
                    {
                        try
                        {
                            view.RowFilter = filter;

                            if (sortString.Length > 0)
                            {
                                if (view.Table.Columns.Contains(SummenSpaltenName))
                                {
                                    // Summenzeile immer oben anzeigen
                                    sortString = "_IsSumme, " + sortString;
                                }
                            }

                            view.Sort = sortString;
                            Grid.DataSource = view;

                            _bm = Grid.CurrencyManager;
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage(string.Format(ml.ml_string(2223, "{0}Das Filterstatement {1} enthält ungültige Argumente!"), ex.ToString(), FSet.Filter));
                        }
                    }
                }
            }
        }

        private string GetCsControlName(GBForm f, CustomDataGridColumnStyle cs)
        {
            // The key is '<settings name of this control>.<grid name>.<control name>', taken from
            // the last matching entry; with no match the first part is empty, for example
            // '.Grid.Betrag'.
            var settingProvider = ((SettingsController)f.SettingsController).SettingItemProvider;
            string name = null;
            foreach (var pair in settingProvider.GetItems())
            {
                if (pair.Item2 is SettingsWrapperItem wrapperItem && wrapperItem.SettingsControl == this)
                {
                    name = wrapperItem.Name;
                }
            }

            return string.Format("{0}.{1}.{2}", name, Grid.Name, cs.Control.Name);
        }

        public void SetCurrentRow(int id)
        {
            // The row number is counted in view order, so it matches what the grid shows.
            DataView view = Grid.DataSource as DataView;
            if (view == null && Grid.DataSource is DataTable)
            {
                view = ((DataTable)Grid.DataSource).DefaultView;
            }

            DataGrid.CurrentRowIndex = GetRowNumber(view, id);
        }

        private int GetRowNumber(DataView dv, object id)
        {
            // Counts the rows before the first one whose ID equals id; IDs 4, 9, 12 with id 9 give
            // 1, and with no match the result is the row count. object.Equals needs matching
            // types, so an int 9 does not equal a long 9.
            int rowIndex = 0;
            foreach (DataRowView drv in dv)
            {
                if (drv["ID"].Equals(id))
                {
                    break;
                }

                rowIndex++;
            }

            return rowIndex;
        }

        private void storeLastFilterSet()
        {
            // Needs both a remembered view and a table style to read the layout from.
            if (lastFilterSet != null && Grid.TableStyles.Count > 0)
            {
                LogWriter.Trace(Logger, this, (string)null, null, "storeLastFilterSet");
                lastFilterSet.SaveFromTableStyle(Grid.TableStyles[0]);
            }
        }

        public LayoutControlItem AddControlRechts(Control control)
        {
            // Inserts the control to the right of emptySpaceItem1 in the top row.
            return AddControl(control, InsertType.Right);
        }

        public LayoutControlItem AddControlLinks(Control control)
        {
            // Inserts the control to the left of emptySpaceItem1 in the top row.
            return AddControl(control, InsertType.Left);
        }

        private LayoutControlItem AddControl(Control control, InsertType insertType)
        {
            // CheckEdits size themselves in the layout; any other control is fixed at the width
            // and height it had before AddItem.
            if (control is CheckEdit)
            {
                (control as CheckEdit).AutoSizeInLayoutControl = true;
            }

            var originalWidth = control.Width;
            var originalHeight = control.Height;
            var layoutItem = this.layoutControlGroupAnsichtRechts.AddItem(control.Name, control, this.emptySpaceItem1, insertType);
            layoutItem.TextVisible = false;

            if (!(control is CheckEdit))
            {
                layoutItem.SizeConstraintsType = SizeConstraintsType.Custom;
                var size = new Size(originalWidth, originalHeight);
                layoutItem.MinSize = size;
                layoutItem.MaxSize = size;
            }

            return layoutItem;
        }

        private void DataGrid_DeletingRow(object sender, RowEventArg args)
        {
            // Any write-protected cell of a row blocks deleting that row, unless the deletion was
            // already cancelled.
            DataRow row = args.Row;
            if (!args.Cancel && row != null)
            {
                if (this.schreibschutzTable != null && this.schreibschutzTable.Rows.Count > 0)
                {
                    DataRow[] readOnlyCells = this.schreibschutzTable.Select(string.Format("Zeile={0}", row["ID"]));
                    args.Cancel = readOnlyCells.Length != 0;
                }
            }
        }

        private void Grid_ColumnHeaderClick(object sender, MouseEventArgs e)
        {
            // Builds a menu listing every column of the active view, checked when visible. An
            // entry is disabled when the column is missing from the table or forced hidden, and
            // 'alle anzeigen' is offered only when at least one column is hidden.
            if (!this.ActiveHeaderContextMenu)
            {
                return;
            }

            ContextMenu gridColumnMenu = new ContextMenu();
            bool ausgeblendeteSpalten = false;
            DataView tableView = Grid.DataSource as DataView;
            DataTable table;
            if (tableView != null)
            {
                table = tableView.Table;
            }
            else
            {
                table = Grid.DataSource as DataTable;
            }

            foreach (Spalte spalte in FSet.Spalten)
            {
                var menuItem = new BaseMenuItem(spalte.Name);
                menuItem.Click += new EventHandler(gridHeader_Click);
                menuItem.Enabled = table is not null && table.Columns.Contains(spalte.Wert) && !hiddenSpalten.Contains(spalte.Wert);
                menuItem.Checked = spalte.Visible;
                menuItem.Tag = spalte;
                ausgeblendeteSpalten |= !spalte.Visible;

                gridColumnMenu.MenuItems.Add(menuItem);
            }

            gridColumnMenu.MenuItems.Add("-"); // trennlinie

            if (ausgeblendeteSpalten)
            {
                var menuItem = new BaseMenuItem(ml.ml_string(2224, "alle anzeigen"));
                menuItem.Click +=
                    new EventHandler(alleSpaltenAnzeigen_Click);
                gridColumnMenu.MenuItems.Add(menuItem);
            }

            Point p = new Point(e.X, e.Y);
            gridColumnMenu.Show(this, p);
        }

        /// <summary>
        /// Klick auf Header
        /// - ändere die checked Eigenschaft
        /// - aktualisiere die Grid-Spalte
        /// - Aufruf vom grid ContextMenu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridHeader_Click(object sender, EventArgs e)
        {
            // BuildColumnAnsicht rebuilds the styles so the toggled column shows or hides at once.
            var menu = sender as BaseMenuItem;
            menu.Checked = !menu.Checked;
            if (menu.Tag is Spalte spalte)
            {
                spalte.Visible = menu.Checked;
            }

            this.BuildColumnAnsicht();
        }

        public void SetColumnVisible(string columnName, bool visible)
        {
            // Matches by Spalte.Name; unknown names and a missing active view are ignored.
            var spalte = this.FSet?.Spalten.FirstOrDefault(s => s.Name == columnName);
            if (spalte is not null)
            {
                spalte.Visible = visible;
                this.BuildColumnAnsicht();
            }
        }

        protected void BuildColumnAnsicht()
        {
            // The current view is stored first; unbinding the grid then makes setDataSource skip
            // its own store and disposal, and it recreates column styles and views for the same
            // table.
            this.activateCurrentAnsicht();
            DataView view = this.Grid.DataSource as DataView;
            DataTable table = view is not null ? view.Table : (DataTable)this.Grid.DataSource;
            this.Grid.DataSource = null;
            this.setDataSource(table);
        }

        /// <summary>
        /// zeigt alle Spalten an. kann nur vom Grid-Kontextmenu aks aufgerufen werden.
        /// </summary>
        private void alleSpaltenAnzeigen_Click(object sender, EventArgs e)
        {
            // Columns forced hidden through HideSpalten stay hidden.
            foreach (Spalte col in FSet.Spalten)
            {
                if (!hiddenSpalten.Contains(col.Wert))
                {
                    col.Visible = true;
                }
            }

            refreshTableStyle();
        }

        public void HideSpalten(string[] spaltenNamen)
        {
            // Replaces the forced-hidden list instead of extending it, then rebuilds the current
            // view.
            hiddenSpalten.Clear();
            hiddenSpalten.AddRange(spaltenNamen);

            activateCurrentAnsicht();
        }

        public void SetSpalteVisible(string[] spaltenNamen, bool visible)
        {
            // Matches by Spalte.Name and rebuilds only when names were given and a view is active.
            ArrayList lst = new ArrayList(spaltenNamen);
            if (FSet != null)
            {
                foreach (Spalte col in FSet.Spalten)
                {
                    if (lst.Contains(col.Name))
                    {
                        col.Visible = visible;
                    }
                }

                if (spaltenNamen.Length != 0)
                {
                    refreshTableStyle();
                }
            }
        }

        protected virtual void OnCreatedColumnStyles(object sender, EventArgs e)
        {
            // Raises CreatedColumnStyles when it has subscribers.
            this.CreatedColumnStyles?.Invoke(sender, e);
        }
    }
}
