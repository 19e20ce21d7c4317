/*
 * Loads one database table into a DataSet through an OleDb data adapter, binds its first table to
 * the control and lets the user edit, save, reload, delete, merge, create and print records.
 * SetSelect builds or receives the SQL, fills `ds` and stores the binding manager in `_bm`. Every
 * later action (HasChanges, Speichern, OnLöschen, OnNeu, setReadOnly) works on that same `ds`,
 * `da` and `_bm`, so SetSelect must run first. On save, Speichern validates and calls SaveChanges,
 * which lets a command builder write the table while OnUpdating reads back new identity values. It
 * then reloads and raises the static Saved event. The nested DelMerge, DelObjekt, MergeObjekt and
 * Relation classes read foreign keys through sp_fkeys to decide whether a record may be deleted,
 * to delete or null its dependent rows, or to point them at another record when two records are
 * merged.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraSpellChecker;

    using NLog;

    using Core;
    using Core.Contracts;
    using Core.Contracts.Controller;
    using Core.Contracts.Data;
    using Core.Contracts.Provider;
    using Core.Contracts.Settings;
    using Core.Data;
    using Core.Data.Extensions;
    using Core.Extensions;
    using Core.Extensions.Forms;
    using Core.Forms;
    using Core.Forms.Controls;
    using Core.Forms.Components;
    using Core.Forms.Extensions;
    using Core.Forms.Initializer;
    using Core.Interop;
    using Core.Logs.Extensions;
    using Core.NLog;

    using GEObüro.ML;
    using GEObüro.Data;
    using GEObüro.Data.OleDb;
    using GEObüro.IO;
    using GEObüro.Reports;
    using GEObüro.Dokumente;
    using GEObüro.Factories;

    using Windows.Forms;

    using IGBObjekt = Contracts.IGBObjekt;

    /// <summary>
    /// Zusammenfassung für GBControl.
    /// </summary>
    public class GBControl
        : XtraUserControl,
            ISettings,
            IReadOnlyProvider,
            IGBObjekt
    {
        /// <summary>
        /// One static logger shared by every instance and by the nested merge classes, which pass
        /// it to LogWriter.Trace and Logger.Info.
        /// </summary>
        private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        #region Properties

        /// <summary>
        /// ID des zuletzt eingefügten Datensatzes, -1 wenn keiner eingefügt wurde.
        /// </summary>
        [Browsable(false)]
        public int LastInsertedID { get; private set; } = -1;

        /// <summary>
        /// Gibt den Controller an, der das GBControl verwaltet.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public IDefaultController Controller { get; set; }

        /// <summary>
        /// Binding manager of the first table loaded by SetSelect. It stays null until a select has
        /// produced a table.
        /// </summary>
        [Browsable(false)]
        public BindingManagerBase Bm
        {
            get { return _bm; }
        }

        /// <summary>
        /// The selection passed to the last SetSelect call. Reset clears it, and Delete, Merge,
        /// Requery and OnLöschen read it.
        /// </summary>
        [Browsable(false)]
        public SelectEventArgs CurrentElem
        {
            get { return _currentelem; }
        }

        /// <summary>
        /// quer orientiert
        /// </summary>
        [DefaultValue(false)]
        public bool StandardQuer { get; set; }

        /// <summary>
        /// The base returns null, so no control is preferred for the first focus unless a derived
        /// class overrides this.
        /// </summary>
        public virtual Control FirstFocusedControl { get { return null; } }

        /// <summary>
        /// Set in SetSelect to BindingContext[ds.Tables[0], ""]. setReadOnly casts it to a
        /// CurrencyManager whose list is a DataView, so an override must keep it of that kind.
        /// </summary>
        protected virtual BindingManagerBase _bm
        {
            get;
            set;
        }

        /// <summary>
        /// When set, SetSelect clears the select command's parameters and adds these before every
        /// Fill. The same parameter objects are therefore reused on each reload.
        /// </summary>
        [DefaultValue(null)]
        public OleDbParameter[] SelectParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Zugriff auf das DataSet.
        /// </summary>
        public DataSet DataSet
        {
            get { return ds; }
        }

        /// <summary>
        /// Empty means no print type has been chosen yet. The DruckArt getter then fills in a
        /// default on first read outside design mode.
        /// </summary>
        private string druckArt = string.Empty;

        /// <summary>
        /// Gibt die Art des Dokumenten-Layouts an. Beispiele: Standard, Quer, Zahl, Entscheidung
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        public string DruckArt
        {
            // The default is fixed on the first read. Changing StandardQuer after DruckArt has
            // been read does not alter the stored value until DruckArt is set to empty again.
            get
            {
                // Im Entwurfsmodus sind hier keine sinnvollen Operationen möglich.
                if (Designer.DesignMode)
                {
                    return string.Empty;
                }

                // Die Standard-Druckart verwenden, falls zuvor keine Druckart gesetzt wurde.
                if (string.IsNullOrEmpty(druckArt))
                {
                    // StandardQuer picks between two entries passed to ml.ml_string. The returned
                    // text is stored and then behaves like an explicitly set value.
                    var id = StandardQuer ? GEObüro.ML.ml.ml_string(4623, "StandardQuer") : GEObüro.ML.ml.ml_string(1098, "Standard");
                    druckArt = id;
                }

                return druckArt;
            }
            set
            {
                druckArt = value;
            }
        }

        /// <summary>
        /// Set only through ReadyForLoading. Derived classes may read it directly, which does not
        /// raise the change event.
        /// </summary>
        protected bool readyForLoading = false;

        public event EventHandler ReadyForLoadingChanged;

        /// <summary>
        /// The public setter is private, so from outside the flag can only move from false to true
        /// through SetReadyForLoading.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool ReadyForLoading
        {
            get
            {
                return readyForLoading;
            }
            private set
            {
                // The event fires only on a real change and never in design mode. A second
                // SetReadyForLoading call therefore does nothing.
                if (readyForLoading != value)
                {
                    readyForLoading = value;

                    if (!Designer.DesignMode)
                    {
                        OnReadyForLoadingChanged();
                    }
                }
            }
        }

        public void SetReadyForLoading()
        {
            ReadyForLoading = true;
        }

        /// <summary>
        /// Returning false keeps the designer from writing Settings into generated code.
        /// ResetSettings is empty for the same designer contract.
        /// </summary>
        public bool ShouldSerializeSettings()
        {
            return false;
        }

        public void ResetSettings()
        {
        }

        /// <summary>
        /// Prüft ob eine globale Einstellung für die Druckart gesetzt wurde.
        /// </summary>
        protected void RefreshStandardSettings()
        {
            // Saves and then restores the settings of the hosting form's settings controller.
            // Nothing happens when the form is not a VELVORAForm or has no controller.
            var formDetail = FindForm() as Core.Forms.VELVORAForm;

            var settingsController = formDetail?.SettingsController;
            if (settingsController != null)
            {
                settingsController.Save();
                settingsController.Restore(null);
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public virtual object Settings
        {
            // The stored shape is a two-element array, DruckArt first and SofortLöschen second.
            // The setter below reads exactly this layout back.
            get
            {
                // Im Entwurfsmodus sind hier keine sinnvollen Operationen möglich.
                if (Designer.DesignMode)
                {
                    return null;
                }

                return new object[]
                    {
                        DruckArt,
                        SofortLöschen
                    };
            }
            set
            {
                // Im Entwurfsmodus sind hier keine sinnvollen Operationen möglich.
                if (Designer.DesignMode)
                {
                    return;
                }

                // A plain string is accepted as a value holding only the print type. SofortLöschen
                // then keeps its current value.
                if (value is string)
                {
                    DruckArt = (string)value;
                }
                else if (value is object[])
                {
                    // Muss auch mit settings-Objekten, die vorher woanders gesetzt wurden, umgehen können!

                    object[] settings = (object[])value;
                    // Element 0 must be a string or null, otherwise the cast throws. Element 1
                    // counts only when it is a boxed true; null, a string "true" or any other
                    // value gives false. An array with fewer than two elements throws
                    // IndexOutOfRangeException.
                    DruckArt = (string)settings[0];
                    SofortLöschen = true.Equals(settings[1]);
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool SofortLöschen { get; set; }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool AutoOpen { get; set; }

        [Browsable(false)]
        public virtual bool RechteBerücksichtigen
        {
            // The base always returns true. Derived controls may override it to report that access
            // rights do not apply.
            get { return true; }
        }

        [Browsable(false)]
        public bool LastRowInserted
        {
            // OnUpdating sets LastInsertedID after an insert with an ID column. SetSelect resets
            // it when another element is loaded, so this stays true only while the inserted record
            // is shown.
            get { return LastInsertedID != -1; }
        }

        /// <summary>
        /// Both flags are false here and are set by derived classes. Together they allow deletion
        /// except while a grid with selected rows has the focus.
        /// </summary>
        protected bool deleteable = false;
        protected bool notDeleteableIfGridFocused = false;
        /// <summary>
        /// Example: deleteable and notDeleteableIfGridFocused are true and the focused grid view
        /// has 2 selected rows, so the result is false. With no selection, with focus elsewhere, or
        /// with the form not a VELVORAForm, the result is deleteable itself.
        /// </summary>
        public bool IsDeletable()
        {
            if (deleteable && notDeleteableIfGridFocused)
            {
                var gbform = FindForm() as Core.Forms.VELVORAForm;
                if (gbform != null)
                {
                    Control c = gbform.FocusedControl;
                    SelectableDataGrid dg = c as SelectableDataGrid;
                    if (dg != null)
                    {
                        if (dg.ExistSelectedRows())
                        {
                            return false;
                        }
                    }
                    DevExpress.XtraGrid.GridControl gc = c as DevExpress.XtraGrid.GridControl;
                    if (gc != null)
                    {
                        DevExpress.XtraGrid.Views.Grid.GridView gv = gc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                        if (gv != null && gv.SelectedRowsCount > 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return deleteable;
        }

        /// <summary>
        /// Default-Sortierreihenfolge für den Inhalt des Grids
        /// </summary>
        [DefaultValue(null)]
        [GEObüro.ML.ml_Description(4718,
            "Default-Sortierreihenfolge für den Inhalt des Grids")]
        public string Order { get; set; }

        /// <summary>
        /// Schaltet das Abrufen der Spalteninformationen ab.
        /// </summary>
        [DefaultValue(false)]
        [GEObüro.ML.ml_Description(4719,
            "Schaltet das Abrufen der Spalteninformationen ab.")]
        public bool LoadWithoutKey { get; set; }

        /// <summary>
        /// When it has a value it overrides the ReadOnly getter and also the value the ReadOnly
        /// setter stores.
        /// </summary>
        [DefaultValue(null)]
        public bool? ForceReadOnly { get; set; }

        /// <summary>
        /// schaltet die Tabelle nach Setselect auf ReadOnly Modus
        /// </summary>
        [DefaultValue(false)]
        [Description("schaltet die Tabelle nach Setselect auf ReadOnly Modus")]
        public bool ReadOnly
        {
            get
            {
                // ForceReadOnly wins whenever it is non-null; otherwise the stored field is
                // returned.
                return ForceReadOnly ?? readOnly;
            }
            set
            {
                // The setter compares against the private field, not against the getter. Example:
                // ForceReadOnly true, field false, set true: the field becomes true (from
                // ForceReadOnly), setReadOnly runs and ReadOnlyChanged fires. Set false
                // afterwards: no change, since the field is already true. With ForceReadOnly true
                // and the field false, setting false also does nothing.
                if (value != readOnly)
                {
                    readOnly = ForceReadOnly ?? value;
                    if (!Designer.DesignMode)
                    {
                        // Column and view flags are touched only at run time. The event below
                        // fires in design mode as well.
                        setReadOnly();
                    }
                    ReadOnlyChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Event Gedöns
        /// <summary>
        /// Das Selected-Event wird beim Auswählen eines Datensatzes aufgerufen.
        /// </summary>
        public event SelectEventHandler Selected;

        /// <summary>
        /// Saved wird aufgerufen, wenn Daten gespeichert wurden.
        /// </summary>
        public static event EventHandler Saved;

        /// <summary>
        /// Das Event wird aufgerufen, wenn Daten geladen wurden.
        /// </summary>
        public static event EventHandler Loaded;

        /// <summary>
        /// Das Event wird nach dem Laden der Daten dieses Controls aufgerufen.
        /// </summary>
        public event EventHandler DataLoaded;

        /// <summary>
        /// Das ReadOnlyChanged-Event wird beim Wechsel des Bearbeitungsmodus aufgerufen.
        /// </summary>
        public event EventHandler ReadOnlyChanged;

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Chains to the bool constructor with true, so the super-user context menu, Name and
        /// default report are set up first. It then configures the spell checker. The spell checker
        /// is attached to this container, covering its child controls, only when the user setting
        /// enables it.
        /// </summary>
        public GBControl()
            : this(true)
        {
            if (Designer.DesignMode)
            {
                return;
            }
            spellChecker.SpellCheckMode = SpellCheckMode.AsYouType;
            spellChecker.CheckAsYouTypeOptions.CheckControlsInParentContainer = true;
            spellChecker.Culture = CultureInfo.CurrentCulture;

            //Hier wird geprüft ob der Benutzer Rechtschreibprüfung aktiv hat. Wenn ja funktioniert sie.
            if (GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen.RechtschreibprüfungAktiv)
            {
                spellChecker.ParentContainer = this;
            }
        }

        /// <summary>
        /// In design mode this returns at once, leaving Name, BackColor and defaultReport unset.
        /// </summary>
        public GBControl(bool createContextMenuForSuperUser)
        {
            if (Designer.DesignMode)
            {
                return;
            }

            BackColor = System.Drawing.Color.Transparent;
            if (createContextMenuForSuperUser && (GEObüro.Windows.Forms.GEObüroMain.IsSuperUser))
            {
                CreateContextMenuForSuperUser();
            }
            // The runtime type name becomes Name. setBearbeitenMenuRechte looks up access rights
            // by it and GetControlCaption derives captions from it.
            Name = GetTypeName();

            // Default report used by WriteReport whenever the protected Report field is null.
            defaultReport = new InputFieldsReport(this);
        }
        #endregion

        private string GetTypeName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Adds a single menu item that copies the current select command text to the clipboard
        /// through Sql2ClipBoard_Click.
        /// </summary>
        protected virtual void CreateContextMenuForSuperUser()
        {
            ContextMenu = new System.Windows.Forms.ContextMenu();
            ContextMenu.MenuItems.Add(new Core.Forms.Components.ContextMenuItem(GEObüro.ML.ml.ml_string(2241, "SQL-Kommando in Zwischenablage"), new EventHandler(Sql2ClipBoard_Click)));
        }

        /// <summary>
        /// Zeit, nach der ein Query in jedem Fall abgebrochen wird
        /// </summary>
        protected int? timeout = null;

        /// <summary>
        /// filter für letztes Select
        /// </summary>
        protected string _where = null;
        /// <summary>
        /// Created on the first SetSelect and reused afterwards. Only its command text, connection
        /// and transaction change, so the command builder in saveChanges stays tied to this
        /// instance.
        /// </summary>
        protected OleDbDataAdapter da = null;
        /// <summary>
        /// Felder im Query
        /// </summary>
        protected string what = "*";

        /// <summary>
        /// Dataset zum gridsetzen
        /// </summary>
        protected DataSet ds = null;

        /// <summary>
        /// CommandBuilder zum Aktualsieren der Daten
        /// </summary>
        protected CommandBuilder commandBuilder = null;

        /// <summary>
        /// ursprünglicher ReadOnly-Zustand der Spalten
        /// </summary>
        protected Hashtable readOnlyColumnHash = new Hashtable();

        /// <summary>
        /// aktuelles Element.
        /// </summary>
        protected SelectEventArgs _currentelem = null;

        /// <summary>
        /// Backing value of ReadOnly. SetSelect reads this field, not the property, when choosing
        /// the schema action and default values.
        /// </summary>
        private bool readOnly = false;

        private IReport defaultReport;

        /// <summary>
        /// Report, der anstelle des Standard-Reports verwendet wird.
        /// </summary>
        protected IReport Report;

        /// <summary>
        /// Created for every instance, including hidden helper controls. Dispose releases it only
        /// when its Dictionaries collection is non-null.
        /// </summary>
        private readonly SpellChecker spellChecker = new SpellChecker();

        /// <summary>
        /// Nesting depth for SuspendDrawing and ResumeDrawing. Painting is suspended only while it
        /// is above zero.
        /// </summary>
        private int suspendCounter;

        /// <summary>
        /// True only while OnNeu runs its create loop, including when BeforeNeu throws. Derived
        /// code can read it to tell a "new" action apart from other loads.
        /// </summary>
        protected bool isNeuProcessing;

        /// <summary>
        /// Win32 key-down and system key-down message ids. ProcessCmdKey handles copy and paste
        /// only for these two messages.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// IDs, die beim Verschmelzen ausgeschlossen werden.
        /// </summary>
        protected string excludedMergeIDs = string.Empty;

        /// <summary>
        /// Format des Titels bei Reports von GBControls.
        /// </summary>
        protected string titelTextFormat = "{0} {1} {2}";

        /// <summary>
        /// The base is disposed first, then the spell checker, adapter and data set. The command
        /// builder is detached from the adapter. Fields are set to null so later calls such as
        /// HasChanges see no loaded data.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (spellChecker?.Dictionaries != null)
                {
                    try
                    {
                        spellChecker?.Dispose();
                    }
                    catch
                    {
                    }
                }
                if (da != null)
                {
                    da.Dispose();
                    da = null;
                }
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
                if (commandBuilder != null)
                {
                    commandBuilder.DataAdapter = null;
                    commandBuilder = null;
                }
            }
        }

        /// <summary>
        /// Adds an invisible child GBControl that carries the dock manager. As a child it is
        /// visited by the recursive RejectChanges and Reset walks; its `ds` stays null, so
        /// RejectChanges skips it.
        /// </summary>
        protected void AddDockManagerForSaveChanges(DockManager dockManager)
        {
            var control = new GBControl();
            control.Visible = false;
            Controls.Add(control);
            control.DockManager = dockManager;
        }

        protected virtual void OnReadyForLoadingChanged()
        {
            ReadyForLoadingChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual void InitializeForFirstUsage()
        {
        }

        /// <summary>
        /// Does nothing before the first SetSelect, because `da` is only created there.
        /// </summary>
        public void Sql2ClipBoard_Click(object sender, EventArgs e)
        {
            if (da != null)
            {
                Clipboard.SetDataObject(da.SelectCommand.CommandText, true);
            }
        }

        /// <summary>
        /// Prüft, ob sich die beiden Selects nur im where-Teil unterscheiden.
        /// </summary>
        protected virtual bool IsSameSelect(string select, string daSelect)
        {
            // Looks for the last "where" in the lower-cased new select and compares the text
            // before it with the start of the old command, case-sensitively. Example: "Select *
            // from GBAdresse where ID=5" against "Select * from GBAdresse where ID=3" shares the
            // prefix "Select * from GBAdresse ", so the result is true. A select without "where"
            // must be a prefix of the old text as a whole.
            int whereIndex = select.ToLower().LastIndexOf("where");
            if (whereIndex < 0)
            {
                whereIndex = select.Length;
            }
            return daSelect.StartsWith(select.Substring(0, whereIndex));
        }

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();
            new LayoutControlColorizeTabBySelectionInitializer(this);
        }

        /// <summary>
        /// Lädt die Daten des ausgewählten Elements bzw. des übergebenen Selects.
        /// </summary>
        public virtual void SetSelect(SelectEventArgs e)
        {
            // The insert marker survives only a reload of the inserted row. Example: after
            // inserting ID 42, SetSelect with ElementId "42" keeps LastInsertedID, while "7" sets
            // it back to -1.
            if (LastRowInserted && e.ElementId != LastInsertedID.ToString())
            {
                LastInsertedID = -1;
            }

            // A fresh hash makes the next switch to read-only record the column states of the
            // newly loaded table.
            readOnlyColumnHash = new Hashtable();
            _currentelem = e;
            string select = e.SqlString;
            bool sameSelect = false;
            try
            {
                if (select == null)
                {
                    // Without SqlString the select is built from the element type. Example: type
                    // "Adresse", id "5", what "*" gives "Select * from GBAdresse where ID=5".
                    // "Artikel", "Kaufartikel" and "Leistungsverzeichnis" get an underscore
                    // prefix, as in "_GBArtikel".
                    string prefix = string.Empty;
                    string elementTyp = e.ElementTyp;
                    if (elementTyp == "Artikel" || elementTyp == "Kaufartikel" || elementTyp == "Leistungsverzeichnis")
                    {
                        prefix = "_";
                    }
                    select = "Select " + what + " from " + prefix + "GB" + e.ElementTyp;
                    if (e.ElementId != null)
                    {
                        // Id "-1" yields an empty result that still carries the table schema.
                        // Addnew can then add a row to an empty table.
                        if (e.ElementId == "-1")
                        {
                            select += " where 0=1";
                        }
                        else
                        {
                            // A non-numeric id throws FormatException, which the catch below shows
                            // together with the select. Only the parsed integer is written into
                            // the SQL.
                            int elementId = int.Parse(e.ElementId, NumberStyles.Integer, CultureInfo.InvariantCulture);
                            select += " where ID=" + elementId.ToString(CultureInfo.InvariantCulture);
                        }
                        // The extra filter is appended only when an id was given. A null ElementId
                        // loads the whole table, with no where clause at all.
                        if (_where != null)
                        {
                            select += " and " + _where;
                        }
                    }
                }

                // An empty SqlString skips loading completely, but OnLoaded is still raised below.
                if (select.Length > 0)
                {
                    if (Order != null)
                    {
                        select += " order by " + Order;
                    }

                    // On the first call the adapter is created. The timeout only ever raises a
                    // positive command timeout. Example: default 30 and timeout 120 gives 120;
                    // timeout 10 keeps 30; a timeout of 0 (no limit) is never changed.
                    if (da == null)
                    {
                        da = GBDB.Instance.CreateDataAdapter(select);
                        if (timeout.HasValue && da.SelectCommand.CommandTimeout > 0 && da.SelectCommand.CommandTimeout < timeout.Value)
                        {
                            da.SelectCommand.CommandTimeout = timeout.Value;
                        }
                    }
                    else
                    {
                        // sameSelect is computed against the previous command text before it is
                        // overwritten. Connection and transaction are re-read because the shared
                        // database state may have changed since the adapter was created.
                        sameSelect = ds != null && IsSameSelect(select, da.SelectCommand.CommandText);
                        da.SelectCommand.CommandText = select;
                        da.SelectCommand.Connection = GBDB.Connection;
                        da.SelectCommand.Transaction = DataBase.Transaction;
                    }

                    // AddWithKey loads primary-key information, which the command builder needs to
                    // build update statements. It is skipped for read-only controls, for
                    // LoadWithoutKey, and for the same select, where the existing schema is kept.
                    da.MissingSchemaAction = !readOnly && !LoadWithoutKey && !sameSelect
                        ? MissingSchemaAction.AddWithKey
                        : MissingSchemaAction.Add;

                    // For the same select only the rows are cleared, so columns, keys and their
                    // settings remain. For a different select all tables are removed and Fill
                    // builds a new schema.
                    if (ds == null)
                    {
                        ds = new DataSet();
                    }
                    else if (sameSelect)
                    {
                        ds.Clear();
                    }
                    else
                    {
                        ds.Tables.Clear();
                    }

                    Cursor cursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    LogWriter.Trace(Logger, this, da.SelectCommand.CommandText, null, nameof(SetSelect));

                    // ReadOnly-Zustand der Spalten über das Neuladen hinweg erhalten
                    bool[] columnReadOnly = null;
                    DataTable table = null;
                    // A table still exists at this point only when it was kept, that is for the
                    // same select. Only then is each column's ReadOnly flag saved, to be restored
                    // after Fill.
                    if (ds.Tables.Count > 0)
                    {
                        table = ds.Tables[0];
                        columnReadOnly = new bool[table.Columns.Count];
                        for (int i = 0; i < columnReadOnly.Length; i++)
                        {
                            columnReadOnly[i] = table.Columns[i].ReadOnly;
                        }
                    }

                    // The parameter list is replaced on every load, so parameters from a previous
                    // SelectParameter do not accumulate.
                    if (SelectParameter != null)
                    {
                        da.SelectCommand.Parameters.Clear();
                        foreach (OleDbParameter parameter in SelectParameter)
                        {
                            da.SelectCommand.Parameters.Add(parameter);
                        }
                    }

                    // When Fill creates no table the method returns here. OnLoaded is then not
                    // raised, the main form step below is skipped and the wait cursor is not reset
                    // by this method.
                    da.Fill(ds);
                    if (ds.Tables.Count == 0)
                    {
                        return;
                    }

                    // The flags are restored by column index, which relies on the same select
                    // producing the same column order.
                    if (columnReadOnly != null)
                    {
                        for (int i = 0; i < columnReadOnly.Length; i++)
                        {
                            table.Columns[i].ReadOnly = columnReadOnly[i];
                        }
                    }

                    Cursor.Current = cursor;
                    // The table initializer runs on every load. Column default values are set only
                    // when the control is editable.
                    new DataTableInitializer(ds.Tables[0]).Init();
                    if (!readOnly)
                    {
                        SetDefaultValuesForColumns();
                    }
                    // The binding manager is fetched again after every load so that it follows the
                    // current first table.
                    _bm = BindingContext[ds.Tables[0], ""];
                }
                // Raised after a successful load and also after an empty select. Loaded is static
                // and reaches listeners for every GBControl.
                OnLoaded(e);
            }
            catch (Exception ex)
            {
                // Any failure, such as a parse error, SQL error or Fill error, is shown together
                // with the failing select text. The method then continues to the main form call
                // below.
                ErrorMessage(select + "\n" + ex.Message);
            }

            // Runs whether or not loading succeeded. It is skipped only when no main form exists
            // or when Fill produced no table.
            var gbForm = GEObüroMain.gbform;
            if (gbForm == null)
            {
                return;
            }
            gbForm.SymptomGEObüroIstImmerImVordergrund();
        }

        protected void SetDefaultValuesForColumns()
        {
            // The table name is parsed from the current command text, lower-cased, and its
            // database defaults are copied to the columns.
            DataTable table = ds.Tables[0];
            string tableName = GetTableName(da.SelectCommand.CommandText);
            if (tableName != null)
            {
                new DataTableDefaultValues(table, GBDB.Instance).SetDefaultValuesForColumnsOf(tableName);
            }
            // The "#Firma" column defaults to the current Firma.Id only when the license reports
            // exactly one for CountBsMulti and Firma.Id has a value.
            if (GEObüroMain.LizenzManager.ModulInfo.CountBsMulti == 1 && table.Columns.Contains("#Firma"))
            {
                if (Firma.Id.HasValue)
                {
                    table.Columns["#Firma"].DefaultValue = Firma.Id.Value;
                }
            }
        }

        /// <summary>
        /// Verwirft die Änderungen dieses Controls und aller enthaltenen GBControls.
        /// </summary>
        public virtual void RejectChanges()
        {
            // Rejects this control's own changes first, then those of every GBControl found
            // anywhere below it.
            rejectChanges();
            rejectChanges(this);
        }

        /// <summary>
        /// The walk recurses into every child, including GBControls, so GBControls nested inside
        /// other GBControls are reached too. Children without a DataSet are skipped.
        /// </summary>
        private void rejectChanges(Control c)
        {
            foreach (Control child in c.Controls)
            {
                var gbControl = child as GBControl;
                if (gbControl != null && gbControl.ds != null)
                {
                    gbControl.rejectChanges();
                }
                rejectChanges(child);
            }
        }

        /// <summary>
        /// Cancelling the pending edit first drops the half-edited current row.
        /// DataSet.RejectChanges then restores original values, removes added rows and restores
        /// deleted ones.
        /// </summary>
        protected virtual void rejectChanges()
        {
            if (ds != null)
            {
                if (_bm != null)
                {
                    _bm.CancelCurrentEdit();
                }
                ds.RejectChanges();
            }
        }

        /// <summary>
        /// Leert die Daten dieses Controls und aller enthaltenen GBControls.
        /// </summary>
        public virtual void Reset()
        {
            // Clears rows but keeps the table schema, so the binding manager stays usable for
            // Addnew.
            _currentelem = null;
            if (ds != null)
            {
                ds.Clear();
            }
            Reset(this);
        }

        /// <summary>
        /// Unlike the reject walk, this does not descend into a child GBControl; that child's own
        /// Reset clears its subtree.
        /// </summary>
        private void Reset(Control c)
        {
            foreach (Control child in c.Controls)
            {
                var gbControl = child as GBControl;
                if (gbControl != null)
                {
                    gbControl.Reset();
                }
                else
                {
                    Reset(child);
                }
            }
        }

        /// <summary>
        /// On the first switch to read-only, each column's original flag is stored. Switching back
        /// restores it. Example: ID read-only, Name editable; ReadOnly=true stores {ID:true,
        /// Name:false} and locks both; ReadOnly=false gives ID false|true = true and Name false.
        /// Because firstTime checks for an empty hash, repeated toggles never overwrite the stored
        /// originals.
        /// </summary>
        private void setReadOnly()
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                bool firstTime = readOnlyColumnHash.Count == 0;
                foreach (DataColumn column in ds.Tables[0].Columns)
                {
                    bool columnReadOnly = readOnly;
                    if (readOnly)
                    {
                        if (firstTime)
                        {
                            readOnlyColumnHash.Add(column.ColumnName, column.ReadOnly);
                        }
                    }
                    else if (readOnlyColumnHash.ContainsKey(column.ColumnName))
                    {
                        columnReadOnly |= (bool)readOnlyColumnHash[column.ColumnName];
                    }
                    column.ReadOnly = columnReadOnly;
                }

                // The view flags gate editing, adding and deleting in bound grids, in addition to
                // the column flags.
                var view = (DataView)((CurrencyManager)_bm).List;
                view.AllowEdit = view.AllowNew = view.AllowDelete = !readOnly;
            }
        }

        private string GetTableName(string select)
        {
            // The result is lower case and is cut at the first space after " from ", e.g. "select
            // * from GBAdresse where ID=1" yields "gbadresse". Without a space after the name,
            // the rest of the select is taken as the name.
            string lower = select.ToLower();
            int start = lower.IndexOf(" from ");
            if (start < 0)
            {
                return null;
            }
            start += 6;
            int end = lower.IndexOf(" ", start);
            if (end < 0)
            {
                end = lower.Length;
            }
            return lower.Substring(start, end - start);
        }

        [DefaultValue(null)]
        public DockManager DockManager { get; set; }

        /// <summary>
        /// Gibt zurück, ob im Control ungespeicherte Änderungen existieren.
        /// </summary>
        public virtual bool HasChanges()
        {
            // Public entry point that derived classes may extend. The private check also discards
            // changes that exist only in appearance.
            return hasChanges();
        }

        /// <summary>
        /// True only when a binding manager exists and has at least one row. A null manager
        /// compares as false.
        /// </summary>
        protected bool ExistBindingManager()
        {
            return _bm?.Count > 0;
        }

        /// <summary>
        /// Commits the pending edit of the current row, then calls the EndEdit hook for derived
        /// classes. Nothing happens on an empty or missing binding.
        /// </summary>
        protected void EndCurrentEdit()
        {
            if (!ExistBindingManager())
            {
                return;
            }
            EndCurrentEdit(_bm);
            EndEdit();
        }

        protected virtual void EndEdit()
        {
        }

        /// <summary>
        /// Ends the edit when the current item is not a DataRowView, or when the row view is in
        /// edit mode. A row view that is not being edited is left alone.
        /// </summary>
        protected void EndCurrentEdit(BindingManagerBase bindingManagerBase)
        {
            var rowView = bindingManagerBase.Current as DataRowView;
            if (rowView == null || rowView.IsEdit)
            {
                bindingManagerBase.EndCurrentEdit();
            }
        }

        /// <summary>
        /// Committing the pending edit can throw, for example on a constraint; such a failure is
        /// reported as a change. The check has a side effect: modified rows with no real difference
        /// are accepted and no longer count as changed.
        /// </summary>
        private bool hasChanges()
        {
            if (ExistBindingManager())
            {
                try
                {
                    EndCurrentEdit();
                }
                catch
                {
                    return true;
                }

                // GetCurrentDataTable and NullEmptyStrings are applied before comparing, so the
                // per-column comparison sees the table after this treatment.
                DataTable table = GetCurrentDataTable();
                table.NullEmptyStrings();
                for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                {
                    DataRow row = table.Rows[rowIndex];
                    if (row.RowState != DataRowState.Unchanged)
                    {
                        // Modified rows are compared column by column through RowHasChanges.
                        // Example: a value that went from 12 to "12" has equal text and is not a
                        // change, so the row is accepted below.
                        if (row.RowState == DataRowState.Modified)
                        {
                            for (int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
                            {
                                if (RowHasChanges(row, columnIndex))
                                {
                                    return true;
                                }
                            }
                            // Nur scheinbare Änderungen verwerfen
                            row.AcceptChanges();
                        }
                        else
                        {
                            // Added and deleted rows count as real changes immediately.
                            return true;
                        }
                    }
                }
            }

            if (ds == null)
            {
                return false;
            }
            return ds.HasChanges();
        }

        /// <summary>
        /// Prefers the first table of `ds`. Without one it takes the table behind the current row
        /// view, which throws when `_bm` is null or its current item is not a DataRowView.
        /// </summary>
        protected DataTable GetCurrentDataTable()
        {
            var tables = ds?.Tables;
            if (tables != null && tables.Count > 0)
            {
                return tables[0];
            }
            return ((DataRowView)_bm.Current).DataView.Table;
        }

        /// <summary>
        /// Null is treated as DBNull. A column differs only when Equals fails and the string forms
        /// also differ. Example: int 1 against double 1.0 is not a change, because both print "1".
        /// </summary>
        protected virtual bool RowHasChanges(DataRow r, int i)
        {
            object current = r[i] ?? DBNull.Value;
            object original = r[i, DataRowVersion.Original] ?? DBNull.Value;
            return !current.Equals(original) && !(current.ToString() == original.ToString());
        }

        /// <summary>
        /// Painting is suspended only on the outermost call and resumed when the counter drops back
        /// to zero, so nested pairs are allowed. Invisible controls ignore both calls.
        /// </summary>
        public void SuspendDrawing()
        {
            if (!Visible)
            {
                return;
            }
            if (suspendCounter == 0)
            {
                this.SuspendPainting();
            }
            suspendCounter++;
        }

        public void ResumeDrawing()
        {
            if (!Visible)
            {
                return;
            }
            // The counter is clamped at zero, so a surplus ResumeDrawing cannot make later
            // suspensions unbalanced.
            suspendCounter--;
            if (suspendCounter < 0)
            {
                suspendCounter = 0;
            }
            if (suspendCounter == 0)
            {
                this.ResumePainting();
            }
        }

        public virtual void SaveChanges()
        {
            saveChanges();
        }

        /// <summary>
        /// Derived classes can supply a differently configured builder. saveChanges calls this once
        /// per adapter.
        /// </summary>
        protected virtual CommandBuilder createCommandBuilder(OleDbDataAdapter da)
        {
            return new CommandBuilder(da, true, false);
        }

        /// <summary>
        /// Writes only when hasChanges finds something. That call also ends the pending edit and
        /// accepts rows that changed only in appearance.
        /// </summary>
        protected void saveChanges()
        {
            if (hasChanges())
            {
                // The update commands run in the current connection and transaction, so a save
                // inside an open database transaction takes part in it.
                da.SelectCommand.Connection = GBDB.Connection;
                da.SelectCommand.Transaction = DataBase.Transaction;
                // A builder is created once per adapter. Removing the handler before adding it
                // keeps OnUpdating from being attached twice to the same adapter.
                if (commandBuilder == null || commandBuilder.DataAdapter != da)
                {
                    commandBuilder = createCommandBuilder(da);
                    da.RowUpdating -= OnUpdating;
                    da.RowUpdating += OnUpdating;
                }
                else if (DataBase.Transaction != null)
                {
                    commandBuilder.RefreshSchema();
                }

                // The cursor is reset to the default cursor in the finally block, even when Update
                // throws, for example with a concurrency or OleDb error that Speichern handles.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    DataTable table = GetCurrentDataTable();
                    da.Update(table);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Ermittelt beim Einfügen die neue ID des Datensatzes.
        /// </summary>
        protected virtual void OnUpdating(object o, OleDbRowUpdatingEventArgs e)
        {
            // For inserts into tables with an ID column the handler runs the insert itself, with
            // an identity query appended, and then tells the adapter to skip its own execution.
            // Example: the server assigns 57, so the row's ID becomes 57, the row is accepted and
            // LastInsertedID is 57. Scope_Identity falls back to @@IDENTITY when it returns null.
            if (e.StatementType == StatementType.Insert && e.Row.Table.Columns.Contains("ID"))
            {
                e.Command.CommandText += ";Select coalesce(Scope_Identity(),@@IDENTITY);";
                object id = e.Command.ExecuteScalar();
                e.Row["ID"] = id;
                e.Row.AcceptChanges();
                e.Status = UpdateStatus.SkipCurrentRow;
                LastInsertedID = Convert.ToInt32(id);
            }
        }

        /// <summary>
        /// Needs a current element with type and id. On success the control is reset, which also
        /// clears CurrentElem. Without a current element it returns false.
        /// </summary>
        protected virtual bool Delete()
        {
            bool result = false;
            if (CurrentElem != null && CurrentElem.ElementTyp != null && CurrentElem.ElementId != null)
            {
                int id = Convert.ToInt32(CurrentElem.ElementId);
                result = DelObjekt.Delete(CurrentElem.ElementTyp, id);
                if (result)
                {
                    Reset();
                }
            }
            return result;
        }

        /// <summary>
        /// The dialog is modal and the data is reloaded afterwards, whatever the dialog's outcome.
        /// excludedMergeIDs is passed on to the dialog.
        /// </summary>
        protected virtual void Merge()
        {
            if (CurrentElem != null && CurrentElem.ElementId != null)
            {
                new FormMerge(CurrentElem, excludedMergeIDs).ShowDialog(this);
                Requery();
            }
        }

        /// <summary>
        /// Lädt die Daten des aktuellen Elements neu.
        /// </summary>
        protected virtual void Requery()
        {
            // An id-based selection is rebuilt from type and id, and only selections without an id
            // fall back to their SqlString. Nothing happens when no element is current.
            if (CurrentElem != null)
            {
                if (CurrentElem.ElementId != null)
                {
                    SetSelect(new SelectEventArgs(CurrentElem.ElementTyp, CurrentElem.ElementId));
                    return;
                }
                if (CurrentElem.SqlString != null)
                {
                    SetSelect(new SelectEventArgs(CurrentElem.SqlString));
                }
            }
        }

        /// <summary>
        /// Wird ein neues SelectEvent ausgelöst, egal ob ein neuer Datensatz oder eine neue
        /// Datensatzmenge ausgewählt wird, wird das der statischen Methode OnSelected übergeben.
        /// </summary>
        /// <param name="e"></param>
        public void OnSelected(object sender, SelectEventArgs e)
        {
            // Entry point shaped as an event handler; the found or opened form is discarded.
            OnSelectedForm(sender, e);
        }

        public FormDetail OnSelected(SelectEventArgs e)
        {
            return OnSelectedForm(this, e);
        }

        /// <summary>
        /// Selected handlers take precedence; the detail form for the element type is then looked
        /// up on the main form. Otherwise the hosting detail form's controller handles the
        /// selection. Outside a detail form, a new MDI form is opened for the element.
        /// </summary>
        public FormDetail OnSelectedForm(object sender, SelectEventArgs e)
        {
            if (Selected != null)
            {
                Selected(sender, e);
                var gbForm = GEObüroMain.gbform;
                return gbForm.FindFormDetail(e.ElementTyp, true);
            }

            FormDetail f = this.FindForm() as FormDetail;
            if (f != null)
            {
                f.ObjektController.OnSelected(sender, e);
                return f;
            }
            else
            {
                return GEObüroMain.gbform.ShowMdiForm(e.ElementTyp, e.ElementId);
            }
        }

        /// <summary>
        /// Diese Methode ist quasi der Button für 'Vorheriger' und 'Nächster' und wird durch
        /// die gleichnamigen Handler aufgerufen. Diese können somit mehreren Controls zugewiesen
        /// werden.
        /// 
        /// Bei jedem Aufruf der Methode werden zuerst alle Änderungen im aktuellen Datensatz
        /// gespeichert, danach wird in der Auswahl des Formulars zum vorherigen bzw. nächsten
        /// Datensatz gewechselt.
        /// Können die Änderungen nicht gespeichert werden, wird nicht gewechselt.
        /// </summary>
        public void OnVorigerNächster(bool rückwärts)
        {
            // The move happens only inside a detail form, and only after that form saved
            // successfully. A failed save leaves the selection where it is.
            Logger.LogAction(getTitel(), p => p.Method = "PrevNext");

            var f = FindForm() as FormDetail;
            if (f == null) return;

            if (!f.SaveChanges(true)) return;

            OnPrevNext(rückwärts);
        }

        /// <summary>
        /// Moves the detail form's selection combo backwards or forwards. Without a detail form or
        /// a combo nothing happens.
        /// </summary>
        protected virtual void OnPrevNext(bool rückwärts)
        {
            var formDetail = FindForm() as FormDetail;
            if (formDetail == null) return;

            var combo = formDetail.AuswahlCombo;

            if (combo == null) return;

            combo.PrevNextItem(rückwärts);
        }

        /// <summary>
        /// Versendet die Änderung für alle offenen Fenster.
        /// </summary>
        public void OnSaved()
        {
            // A timestamp keyed by the control's type name is recorded first. Saved is static, so
            // listeners of every open window are notified.
            DataLoadTimestamp.SetTimestamp(GetTypeName());
            if (Saved != null)
            {
                Saved(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The static Loaded event reaches listeners for all controls, while DataLoaded reaches
        /// only this instance's listeners. Both receive the SelectEventArgs as event data.
        /// </summary>
        public void OnLoaded(SelectEventArgs e)
        {
            if (Loaded != null)
            {
                Loaded(this, e);
            }

            if (DataLoaded != null)
            {
                DataLoaded(this, e);
            }
        }

        /// <summary>
        /// Speichert die Änderungen des Controls und lädt die Daten danach neu.
        /// </summary>
        public bool OnSpeichern()
        {
            return Speichern(true);
        }

        /// <summary>
        /// Validiert alle Datenänderungen des Controls und entscheidet anhand von reloadAfterSave,
        /// ob nach der Transaktion die Daten des Controls frisch aus der Datenbank geladen werden sollen.
        /// </summary>
        public bool Speichern(bool reloadAfterSave)
        {
            // HasChanges is called for its side effects: it ends the pending edit and accepts rows
            // that changed only in appearance. Validate runs the Validating and Validated events
            // of the control losing focus. CheckAll returns true on error, hence the negation.
            HasChanges();
            bool valid = Validate(); //Jegliche Kontrollen die vor dem Speichern vorzunehmen sind, werden von den einzelnen Controls bereitgestellt.
            if (valid)
            {
                valid = !CheckAll();
            }

            if (!valid)
            {
                return false;
            }

            try
            {
                // Focus and grid position are saved before writing. They are restored after the
                // reload so the user stays on the same cell or row.
                SaveFocusedControl();
                SaveGridPosition();

                /* Physische Schreiboperation */
                SaveChanges();

                // Reloads only when the write left no row errors and nothing unsaved. Otherwise
                // the unsaved data is kept visible.
                if (reloadAfterSave && !HasErrors() && !HasChanges())
                {
                    ReloadAfterSave();
                }

                // Saved is raised even when reloadAfterSave is false, so other windows learn of
                // every successful write.
                OnSaved(); //Die Änderungen werden den anderen offenen Fenstern mitgeteilt

                RestoreGridPosition();
                RestoreFocusedControl();
            }
            catch (DBConcurrencyException ex)
            {
                // After a concurrency conflict the local changes are rejected and the data is
                // reloaded, so the user sees the values now stored in the database.
                valid = false;
                var message = ml.ml_string(2242, "Ein Wert wurde zwischenzeitlich geändert. Der Datensatz wird aktualisiert.");
                LogWriter.Debug(Logger, this, message, ex, nameof(Speichern));
                ErrorMessage(message);

                //Erläuterung: Wenn Speicheroperation fehlschlägt > DataTable hat inkonsistenten Zustand

                if (ds != null)
                {
                    ds.RejectChanges();
                }
                Requery();
            }
            catch (DataBaseException ex)
            {
                valid = false;
                // The exception's Sender is walked up the parent chain until a control whose
                // parent is a TabPage is found. That page is then selected in its TabControl,
                // which must be the page's parent.
                Control focusControl = ex.Sender as Control;
                LogWriter.Debug(Logger, this, ex.Message, ex, nameof(Speichern));
                ErrorMessage(ex.Message);

                //erst bis zum Parent gehen, der ein Tabpage ist, um die Seite zu aktivieren
                while (focusControl != null && !(focusControl.Parent is TabPage))
                {
                    focusControl = focusControl.Parent;
                }


                if (focusControl != null)
                {
                    //Seite aktivieren, auf der der Fehler entstanden ist
                    var tabPage = focusControl.Parent as TabPage;
                    ((tabPage.Parent) as TabControl).SelectedTab = tabPage;
                }
            }
            catch (OleDbException ex)
            {
                // OleDb errors go through HandleOleDbException, which gives unique-key violations
                // a field-specific message.
                valid = false;
                HandleOleDbException(ex);
            }
            catch (ApplicationException ex)
            {
                valid = false;
                var message = string.Empty;

                // All messages in the inner-exception chain are joined, outermost first, one per
                // line. Example: outer "A" around inner "B" gives "A" + NewLine + "B". The
                // innermost exception is logged. Exceptions of other types are not caught here and
                // reach the caller.
                Exception exception = ex;

                while (exception.InnerException != null)
                {
                    message = message + exception.Message + Environment.NewLine;
                    exception = exception.InnerException;
                }
                message = message + exception.Message;

                LogWriter.Debug(Logger, this, message, exception, nameof(Speichern));
                ErrorMessage(message);
            }
            // valid is false here when validation failed or a catch block ran, so callers can
            // tell from it whether the write succeeded.
            return valid;
        }

        /// <summary>
        /// Lists the column names of foreign-key, unique and primary-key constraints from the SQL
        /// Server system tables. The outer filter keeps only the constraint named by the single
        /// positional parameter.
        /// </summary>
        private const string ConstraintColumnSelect =
            "SELECT COLUMN_NAME FROM (SELECT db_name() AS CONSTRAINT_CATALOG, user_name(c_obj.uid) AS CONSTRAINT_SCHEMA, c_obj.name AS CONSTRAINT_NAME, db_name() AS TABLE_CATALOG, user_name(t_obj.uid) AS TABLE_SCHEMA, t_obj.name AS TABLE_NAME, col.name AS COLUMN_NAME, "
            + "CASE col.colid WHEN ref.fkey1 THEN 1 WHEN ref.fkey2 THEN 2 WHEN ref.fkey3 THEN 3 WHEN ref.fkey4 THEN 4 WHEN ref.fkey5 THEN 5 WHEN ref.fkey6 THEN 6 WHEN ref.fkey7 THEN 7 WHEN ref.fkey8 THEN 8 WHEN ref.fkey9 THEN 9 WHEN ref.fkey10 THEN 10 WHEN ref.fkey11 THEN 11 WHEN ref.fkey12 THEN 12 WHEN ref.fkey13 THEN 13 WHEN ref.fkey14 THEN 14 WHEN ref.fkey15 THEN 15 WHEN ref.fkey16 THEN 16 END AS ORDINAL_POSITION "
            + "FROM sysobjects c_obj, sysobjects t_obj, syscolumns col, sysreferences ref WHERE permissions(t_obj.id) != 0 AND c_obj.xtype IN ('F ') AND t_obj.id = c_obj.parent_obj AND t_obj.id = col.id AND col.colid IN (ref.fkey1, ref.fkey2, ref.fkey3, ref.fkey4, ref.fkey5, ref.fkey6, ref.fkey7, ref.fkey8, ref.fkey9, ref.fkey10, ref.fkey11, ref.fkey12, ref.fkey13, ref.fkey14, ref.fkey15, ref.fkey16) AND c_obj.id = ref.constid "
            + "UNION SELECT db_name() AS CONSTRAINT_CATALOG, user_name(c_obj.uid) AS CONSTRAINT_SCHEMA, i.name AS CONSTRAINT_NAME, db_name() AS TABLE_CATALOG, user_name(t_obj.uid) AS TABLE_SCHEMA, t_obj.name AS TABLE_NAME, col.name AS COLUMN_NAME, v.number AS ORDINAL_POSITION "
            + "FROM sysobjects c_obj, sysobjects t_obj, syscolumns col, master.dbo.spt_values v, sysindexes i WHERE permissions(t_obj.id) != 0 AND c_obj.xtype IN ('UQ', 'PK') AND t_obj.id = c_obj.parent_obj AND t_obj.xtype = 'U' AND t_obj.id = col.id AND col.name = index_col('[' + user_name(t_obj.uid) + '].[' + t_obj.name + ']', i.indid, v.number) AND t_obj.id = i.id AND c_obj.name = i.name AND v.number > 0 AND v.number <= i.keycnt AND v.type = 'P') a "
            + "WHERE a.CONSTRAINT_NAME = ?";

        /// <summary>
        /// Meldet Datenbankfehler beim Speichern; bei verletzten UNIQUE-Constraints mit dem betroffenen Feld.
        /// </summary>
        private void HandleOleDbException(OleDbException ex)
        {
            // Only errors with this code whose message contains "UNIQUE" are explained by field.
            // The constraint name is taken from the message, and all other errors show their
            // message as it is.
            if (ex.ErrorCode == -2147217873 && ex.Message.IndexOf("UNIQUE") >= 0)
            {
                string constraintName = ex.Message;
                // The name is read between the first pair of single quotes. When no closing single
                // quote follows, double quotes are tried instead.
                int start = constraintName.IndexOf("'") + 1;
                int end = constraintName.IndexOf("'", start);
                if (end < start)
                {
                    start = constraintName.IndexOf("\"") + 1;
                    end = constraintName.IndexOf("\"", start);
                }
                constraintName = constraintName.Substring(start, end - start);

                string feld = "unbekannt";
                // OleDb binds parameters by position, so the "@constraintName" value fills the "?"
                // in the query. The field stays "unbekannt" when no row is returned.
                var command = GBDB.Instance.CreateCommand(ConstraintColumnSelect);
                command.Parameters.AddWithValue("@constraintName", constraintName);
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // '#' and '_' are removed for display. Example: "#Adresse_Nr" is shown as
                        // "AdresseNr".
                        feld = reader[0].ToString().Replace("#", "").Replace("_", "");
                    }
                }

                string message = "Der eingegebene Wert (Feld: " + feld + ") wird bereits verwendet und muss eindeutig sein. Bitte ändern Sie Ihre Eingabe.";
                LogWriter.Debug(Logger, this, message, ex, nameof(Speichern));
                ErrorMessage(message);
            }
            else
            {
                LogWriter.Debug(Logger, this, ex.Message, ex, nameof(Speichern));
                ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// By default the reload is a plain Requery of the current element. Derived classes may
        /// reload differently.
        /// </summary>
        protected virtual void ReloadAfterSave()
        {
            Requery();
        }

        /// <summary>
        /// Gibt zurück, ob ein Fehler im Control existiert
        /// </summary>
        public virtual bool HasErrors()
        {
            return hasErrors();
        }

        /// <summary>
        /// No rows means no errors. A failure while ending the edit counts as an error. Otherwise
        /// the row errors of the current item's table decide, for DataRowView and IDataRow items
        /// alike.
        /// </summary>
        private bool hasErrors()
        {
            if (!ExistBindingManager())
            {
                return false;
            }

            try
            {
                EndCurrentEdit();
            }
            catch (Exception)
            {
                return true;
            }

            var rv = _bm.Current as DataRowView;
            if (rv != null)
            {
                return rv.DataView.Table.HasErrors;
            }

            var rw = _bm.Current as IDataRow;
            if (rw != null)
            {
                return rw.Row.Table.HasErrors;
            }

            return false;
        }

        /// <summary>
        /// Beendet die Bearbeitung und meldet verletzte Einschränkungen der Daten.
        /// </summary>
        public virtual bool CheckAll()
        {
            // Returns true when an error was found and shown. Only missing-value and constraint
            // violations are caught; other exceptions reach the caller.
            try { EndCurrentEdit(); } //Zeilenbearbeitung beenden
            catch (NoNullAllowedException ex){
                ErrorMessage(checkAllExceptionMeldung(ex));
                return true;
            }
            catch (ConstraintException ex) {
                ErrorMessage(checkAllExceptionMeldung(ex));
                return true;
            }

            return false;
        }

        protected virtual string checkAllExceptionMeldung(Exception ex)
        {
            // Missing values get a field-specific text built with the display-name mapper below.
            // Other exceptions show their full ToString, including the stack trace.
            if (ex is NoNullAllowedException) return ((NoNullAllowedException)ex).GetUserMessageForField(MapFieldNameToDisplayName);
            return ex.ToString();
        }

        /// <summary>
        /// Keeps the text after the last '#'. Example: "#Auftrag#Hauptauftrag" gives
        /// "Hauptauftrag". Without '#' the index is -1, so the whole name is returned.
        /// </summary>
        protected string MapFieldNameToDisplayName(string spalte)
        {
            int idx = spalte.LastIndexOf("#");
            return spalte.Substring(idx + 1);
        }

        /// <summary>
        /// Returns true when the control is empty and shows a message that focuses it. TextBox uses
        /// empty text, GBComboBox a null SelectedValue, and GBDateTimePicker a Value that is not a
        /// DateTime. Any other control type gives false.
        /// </summary>
        protected bool CheckNotEmpty(Control c)
        {
            bool ok = false;
            if (c is TextBox)
            {
                ok = c.Text == string.Empty;
            }
            else if (c is GBComboBox)
            {
                ok = ((GBComboBox)c).SelectedValue == null;
            }
            else if (c is GBDateTimePicker)
            {
                ok = !(((GBDateTimePicker)c).Value is DateTime);
            }

            if (ok)
            {
                ErrorMessage(c, ml.ml_string(2244, "Feld darf nicht leer sein !"));
            }

            return ok;
        }


        /// <summary>
        /// Zeigt eine Fehlermeldung als MessageBox. Als Titel wird der Name des Aufrufers genommen.
        /// </summary>
        public void ErrorMessage(Exception e)
        {
            // The caption is the control name without a leading "Objekt", unlike the string
            // overload, which uses the form caption.
            string caption = GetCaption();

            CoreFactory.CreateUserCommunicator(this).Error(caption, e);
        }

        /// <summary>
        /// Zeigt eine Fehlermeldung als MessageBox.
        /// Als Titel wird der Name des Aufrufers genommen.
        /// </summary>
        public void ErrorMessage(string message)
        {
            // Passing no control means the form caption is used as the title and no control is
            // focused afterwards.
            ErrorMessage(null, message);
        }


        /// <summary>
        /// Zeigt eine Fehlermeldung auf einer Messagebox an.
        /// </summary>
        /// <param name="message"></param>
        protected void ErrorMessage(Control c, string message)
        {
            // When ShowErrorMessages is false, ShowErrorMessage throws, so the control below is
            // not selected.
            string title = GetFormCaption();
            ShowErrorMessage(this, message, title);

            if (c != null)
            {
                c.Select();
            }
        }

        public string GetCaption()
        {
            return GetCaption(this);
        }

        public string GetFormCaption()
        {
            var form = FindForm();
            if (form != null)
            {
                return form.Text;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Liefert die Beschriftung des Controls bzw. des aktuellen Formulars.
        /// </summary>
        protected string GetCaption(Control c)
        {
            if (c != null)
            {
                return GetControlCaption(c);
            }
            return GetFormCaption();
        }

        const string ObjektName = "Objekt";

        /// <summary>
        /// Example: "ObjektAdresse" gives "Adresse". Names without that prefix are returned
        /// unchanged.
        /// </summary>
        private static string GetControlCaption(Control c)
        {
            String n = c.Name;
            if (n.StartsWith(ObjektName))
            {
                n = n.Substring(ObjektName.Length);
            }
            return n;
        }

        /// <summary>
        /// Zeigt eine Fehlermeldung auf einer Messagebox an.
        /// </summary>
        /// <param name="message"></param>
        public static void ShowErrorMessage(Control parent, string message)
        {
            // The parent must be inside a form, because the title is that form's text.
            string title = parent.FindForm().Text;
            ShowErrorMessage(parent, message, title);
        }

        /// <summary>
        /// Static switch for all controls and for the nested delete code. When false, error
        /// messages are thrown as exceptions instead of being shown.
        /// </summary>
        public static bool ShowErrorMessages = true;

        /// <summary>
        /// Zeigt eine Fehlermeldung auf einer Messagebox an.
        /// </summary>
        /// <param name="message"></param>
        public static void ShowErrorMessage(Control parent, string message, string caption)
        {
            // Fehlermeldung nur anzeigen wenn eingestellt.
            if (ShowErrorMessages)
            {
                // The user communicator is created for the given parent, which may be null, as in
                // DelObjekt.Delete.
                CoreFactory.CreateUserCommunicator(parent).Error(caption, message);
            }
            else
            {
                throw new Exception(message);
            }
        }

        /// <summary>
        /// The title is the form's text, or empty when the control is not in a form.
        /// </summary>
        public void InfoMessage(string message)
        {
            string title = string.Empty;

            var form = FindForm();
            if (form != null)
            {
                title = form.Text;
            }

            InfoMessage(this, message, title);
        }

        /// <summary>
        /// Zeigt eine Meldung auf einer Messagebox an.
        /// </summary>
        private static void InfoMessage(Control parent, string message, string caption)
        {
            CoreFactory.CreateUserCommunicator(parent).Info(caption, message);
        }

        /// <summary>
        /// Zeigt eine Frage an und gibt das Result Ok/Abbrechen.
        /// </summary>
        public bool ConfirmMessage(string message)
        {
            return this.ConfirmMessage(null, message);
        }

        /// <summary>
        /// The title is the control's name or, without a control, the form text; the latter
        /// requires a form. When the user declines, the given control is focused again.
        /// </summary>
        protected bool ConfirmMessage(Control c, string message)
        {
            string title = c != null ? c.Name : FindForm().Text;
            bool ok = CoreFactory.CreateUserCommunicator(this).Question(title, message, true);

            if (!ok && c != null)
            {
                c.Select();
            }
            return ok;
        }

        /// <summary>
        /// Static variant with no owning control, used by DelObjekt.Delete to show the executed
        /// deletion statements to super users.
        /// </summary>
        public static bool ConfirmMessage(string message, string caption)
        {
            return CoreFactory.CreateUserCommunicator(null).Question(caption, message, true);
        }



        #region Edit-Button-Stuff
        /// <summary>
        /// Setzt die Zugriffsrechte für den Bearbeiten-Reiter
        /// </summary>
        public virtual GBZugriffsrecht setBearbeitenMenuRechte()
        {
            // Rights are looked up by Name, which the constructor sets to the runtime type name.
            GBZugriffsrecht z = GEObüroMain.getZugriffsRecht(Name, true);
            return EnableBearbeitenBarItemByZugriffsrechte(z, null);
        }

        /// <summary>
        /// Prüft, ob das Control in einem MDIFormDetail liegt, das nicht gedockt ist.
        /// </summary>
        public bool IsFloating()
        {
            // Only detail forms can float. Other forms, or no form at all, count as not floating.
            var formDetail = FindForm() as FormDetail;
            if (formDetail == null) return false;

            return GEObüroMain.gbform.IsFloatMdiForm(formDetail);
        }
        /// <summary>
        /// Setzt die Zugriffsrechte für den Bearbeiten-Reiter
        /// </summary>
        protected GBZugriffsrecht EnableBearbeitenBarItemByZugriffsrechte(GBZugriffsrecht zugriffsRecht, GBZugriffsrecht zBase)
        {
            // A null right leaves all items unchanged and is passed back as null.
            if (zugriffsRecht == null) return null;

            if (IsFloating())
            {
                EnableBarItemsOfFormDetailByZugriffsrecht(zugriffsRecht, zBase);
            }
            else
            {
                EnableMainMenuItemsByZugriffsrecht(zugriffsRecht, zBase);
            }

            return zugriffsRecht;
        }

        /// <summary>
        /// Each detail-form item is paired with its main-form counterpart, because the access-right
        /// name is registered for the main item. The name found for that item is applied to the
        /// detail item. The form must be a FormDetail here.
        /// </summary>
        private void EnableBarItemsOfFormDetailByZugriffsrecht(GBZugriffsrecht zugriffsRecht, GBZugriffsrecht zBase)
        {
            FormDetail formDetail = FindForm() as FormDetail;

            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemNeu, formDetail.barButtonItemNeu);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemLöschen, formDetail.barButtonItemLöschen);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemSpeichern, formDetail.barButtonItemSpeichern);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemAktualisieren, formDetail.barButtonItemAktualisieren);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemVerschmelzen, formDetail.barButtonItemVerschmelzen);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemAusschneiden, formDetail.barButtonItemAusschneiden);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemKopieren, formDetail.barButtonItemKopieren);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemEinfügen, formDetail.barButtonItemEinfügen);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemDokumentvorschau, formDetail.barButtonItemDokumentvorschau);
            EnableFormDetailBarItem(zugriffsRecht, zBase, GEObüroMain.gbform.barButtonItemDokumentErzeugen, formDetail.barButtonItemDokumentErzeugen);
        }

        private void EnableFormDetailBarItem(GBZugriffsrecht zugriffsRecht, GBZugriffsrecht zBase, DevExpress.XtraBars.BarItem mainItem, DevExpress.XtraBars.BarItem formDetailItem)
        {
            var zugriffsrechtName = GetZugriffsrechtName(mainItem);
            SetItemEnabled(formDetailItem, zugriffsRecht, zBase, zugriffsrechtName);
        }

        /// <summary>
        /// When not floating, every editing item of the main form is enabled or disabled by the
        /// rights.
        /// </summary>
        private void EnableMainMenuItemsByZugriffsrecht(GBZugriffsrecht zugriffsRecht, GBZugriffsrecht zBase)
        {
            foreach (DevExpress.XtraBars.BarItem item in GEObüroMain.gbform.GetBearbeitenBarItems())
            {
                SetEnabled(zugriffsRecht, zBase, item);
            }
        }

        private void SetEnabled(GBZugriffsrecht zugriffsRecht, GBZugriffsrecht zBase, DevExpress.XtraBars.BarItem item)
        {
            var zugriffsrechtName = GetZugriffsrechtName(item);
            SetItemEnabled(item, zugriffsRecht, zBase, zugriffsrechtName);
        }

        private string GetZugriffsrechtName(DevExpress.XtraBars.BarItem item)
        {
            return GEObüroMain.gbform.modulExtender.GetZugriffsrechtName(item);
        }

        /// <summary>
        /// Items without a right name are left unchanged.
        /// </summary>
        protected virtual void SetItemEnabled(DevExpress.XtraBars.BarItem item, GBZugriffsrecht z, GBZugriffsrecht zBase, string zugriffsrechtName)
        {
            if (zugriffsrechtName == null) return;

            IRechteObjekt r;

            // "Neu" and "Verschmelzen" are checked against the base right when one is given. Every
            // other item is checked against the control's own right.
            if (zBase != null && (zugriffsrechtName == "Neu" || zugriffsrechtName == "Verschmelzen"))
                r = GBZugriffsrecht.getRechteObjekt(zugriffsrechtName, zBase);
            else
                r = GBZugriffsrecht.getRechteObjekt(zugriffsrechtName, z);

            // Enabled is changed only when the BSGRUND license module is present. An item is
            // enabled only when a rights object exists and allows the action.
            if (GEObüroMain.LizenzManager.Module.BSGRUND)
            {
                item.Enabled = (r != null && r.Erlaubt);
            }
        }

        #endregion
        #region Aktualisieren-Button-Stuff

        /// <summary>
        /// ändert der User Daten, bevor er aktualisiert ohne abzuspeichern, kriegt er eine Meldung.
        /// </summary>
        /// 
        public virtual void OnAktualisieren()
        {
            // Position is saved first, then pending changes are offered for saving. The reload and
            // the position restore happen only when that returns true.
            SaveFocusedControl();
            SaveGridPosition();

            var saveChanges = RaiseSaveChanges();
            if (saveChanges == true)
            {
                Requery();

                RestoreGridPosition();
                RestoreFocusedControl();
            }
        }

        /// <summary>
        /// Speichert die Änderungen, wenn welche vorhanden sind.
        /// </summary>
        /// <returns></returns>
        protected bool? RaiseSaveChanges()
        {
            // Without changes this returns true, so the reload proceeds. With changes the form
            // must be a FormDetail, otherwise the cast throws.
            if (HasChanges())
            {
                return ((FormDetail)this.FindForm()).SaveChanges(true);
            }
            return true;
        }

        /// <summary>
        /// Remembers the focused control of the form. Outside a VELVORAForm nothing is remembered.
        /// </summary>
        private void SaveFocusedControl()
        {
            var form = this.FindForm() as Core.Forms.VELVORAForm;
            savedFocusControl = form?.FocusedControl;
        }

        private void RestoreFocusedControl()
        {
            if (savedFocusControl != null)
            {
                savedFocusControl.Focus();
            }
        }

        /// <summary>
        /// These fields are shared by Speichern and OnAktualisieren and keep their values between
        /// calls. Each save overwrites them only for the grid type that has the focus.
        /// </summary>
        private DataGridCell? savedCurrentCell;
        private Control savedFocusControl;
        private int? focusedRowHandle;

        /// <summary>
        /// Both grid kinds are tried; only the one matching the focused control records anything.
        /// </summary>
        private void SaveGridPosition()
        {
            SaveDataGridPosition();
            SaveGridControlPosition();
        }

        private void SaveDataGridPosition()
        {
            var dataGrid = savedFocusControl as DataGrid;
            if (dataGrid != null)
            {
                savedCurrentCell = dataGrid.CurrentCell;
            }
        }

        /// <summary>
        /// A row handle is recorded only for a bound grid whose focused view is a GridView.
        /// </summary>
        private void SaveGridControlPosition()
        {
            var gridControl = savedFocusControl as DevExpress.XtraGrid.GridControl;
            if (gridControl != null && gridControl.DataSource != null)
            {
                var gridView = gridControl?.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView != null)
                {
                    focusedRowHandle = gridView.FocusedRowHandle;
                }
            }
        }

        private void RestoreGridPosition()
        {
            RestoreDataGridPosition();
            RestoreGridControlPosition();
        }

        /// <summary>
        /// The saved cell is written back only when the focused control is still the same DataGrid
        /// type and a cell was saved.
        /// </summary>
        private void RestoreDataGridPosition()
        {
            var dataGrid = savedFocusControl as DataGrid;
            if (dataGrid != null && savedCurrentCell.HasValue)
            {
                dataGrid.CurrentCell = savedCurrentCell.Value;
            }
        }

        private void RestoreGridControlPosition()
        {
            var gridControl = savedFocusControl as DevExpress.XtraGrid.GridControl;
            // The row handle is set through Invoke, which runs the delegate on the grid's UI
            // thread and waits for it.
            if (gridControl != null && focusedRowHandle != null)
            {
                ((Control)gridControl).Invoke(new Action(() =>
                {
                    var gridView = gridControl?.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    gridView.FocusedRowHandle = focusedRowHandle.Value;
                }));

            }
        }

        #endregion
        #region Löschen-Button-Stuff
        /// <summary>
        /// Confirmation text before deleting. Derived classes may override it for a more specific
        /// question.
        /// </summary>
        protected virtual string GetLöschenMessage()
        {
            return ml.ml_string(12310, "Wirklich löschen ?");
        }

        /// <summary>
        /// With the base Delete, Reset has already cleared CurrentElem at this point, so this
        /// Requery loads nothing unless an override keeps the element.
        /// </summary>
        protected virtual void afterDeleted()
        {
            Requery();
        }

        /// <summary>
        /// Wird nach der Bestätigung und vor der Lösch-Transaktion aufgerufen. Bei false wird abgebrochen.
        /// </summary>
        protected virtual bool BeforeLöschenTransaktion()
        {
            // Runs after the user confirmed and before the transaction starts. Returning false
            // cancels without touching the database.
            return true;
        }

        /// <summary>
        /// Die bestätigten Löschaktionen des Nutzers werden in der Datenbank gespeichert.
        /// </summary>
        public virtual void OnLöschen()
        {
            // Discards a half-edited row so it is neither deleted nor left pending.
            if (Bm != null)
            {
                Bm.CancelCurrentEdit();
            }

            // Position -1 means the binding has no row, so "Löschen" adds a new record instead.
            // Without a binding manager the deletion is attempted.
            if (Bm == null || Bm.Position >= 0)
            {
                // Nachfrage, ob wirklich gelöscht werden soll.
                if (this.ConfirmMessage(GetLöschenMessage()))
                {
                    if (!BeforeLöschenTransaktion())
                    {
                        return;
                    }

                    // Objektbezeichnung, Objekt und Eigenschaft vor dem Löschen sichern.
                    SelectEventArgs selectEventArgsTransferObjekt = _currentelem;
                    // Element and name are captured before Delete, because Delete resets the
                    // control and clears them.
                    string elementName = getElementName();

                    // The deletion runs in one transaction. LogDelete commits it on success, and
                    // any false result rolls it back below.
                    GBDB.Instance.BeginTransaction();
                    bool result = false;
                    try
                    {
                        result = Delete();
                        if (result)//Nur bei Erfolg in Protokoll schreiben
                        {
                            // A null message from getDeleteMessage makes LogDelete write its
                            // generic delete entry.
                            string message = getDeleteMessage();
                            DelObjekt.LogDelete(this, true, message, selectEventArgsTransferObjekt, elementName);

                            afterDeleted();
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorMessage(e.Message);
                    }

                    // The rollback also covers the case where DelObjekt.Delete executed the
                    // statements and a super user then declined the protocol. An exception raised
                    // after a successful Delete only shows its message here.
                    if (!result)
                    {
                        GBDB.Instance.RollbackTransaction();
                        ErrorMessage(ml.ml_string(2246, "Löschvorgang abgebrochen"));
                    }
                }
            }
            else
            {
                // Without a current row the delete action turns into creating a new record.
                Addnew();
            }
        }

        /// <summary>
        /// The base returns null, so the generic log entry is used.
        /// </summary>
        protected virtual string getDeleteMessage()
        {
            //Möglichkeit für Ableitung der getDeleteMessage-Methode, um aussagekräftigere Protokolleinträge zu erstellen.
            return null;
        }


        #endregion

        /// <summary>
        /// Startet den Verschmelzungsprozess.
        /// </summary>
        public void OnVerschmelzen()
        {
            // Delegates to the overridable Merge, which needs a current element with an id.
            Merge();

        }

        #region Neu - Button - Stuff

        /// <summary>
        /// canInsert lets derived classes refuse. isNeuProcessing is reset in the finally block
        /// even when BeforeNeu cancels with OperationCanceledException, which still reaches the
        /// caller.
        /// </summary>
        public void OnNeu()
        {
            if (!canInsert())
            {
                return;
            }

            var fd = FindForm() as FormDetail;

            try
            {
                isNeuProcessing = true;
                OnNeu(fd);
            }
            finally
            {
                isNeuProcessing = false;
            }
        }

        /// <summary>
        /// Needs a detail form with a name.
        /// </summary>
        private void OnNeu(FormDetail f)
        {

            if (f == null) return;
            if (f.Name == null) return;

            // Runs at least once and repeats while BulkNewActive stays true. Each round first
            // saves or cancels pending changes and then adds a row; the loop ends when a derived
            // class clears the flag or BeforeNeu throws.
            do
            {
                BeforeNeu(f);
                Addnew();
            }
            while (BulkNewActive);
        }

        /// <summary>
        /// Steuert, ob neue Datensätze nach dem Speichern angelegt werden sollen, damit mehrere 
        /// Datensätze schnell eingegeben werden können.
        /// </summary>
        protected bool BulkNewActive { get; set; } = false;

        /// <summary>
        /// Gruppenname für Trimble Analytics
        /// </summary>
        [DefaultValue(null)]
        public string TrimbleAnalyticsGroupName { get; set; }

        /// <summary>
        /// Wird vor dem Anlegen eines Datensatzes via 'Neu' aufgerufen.
        /// </summary>
        protected virtual void BeforeNeu(FormDetail f)
        {
            // Pending changes are saved through the form. A refusal throws
            // OperationCanceledException, which aborts OnNeu before anything is reset.
            if (HasChanges())
            {
                if (!f.SaveChanges(true))
                {
                    throw new OperationCanceledException();
                }
            }

            // Clears rows of this control and its nested controls before the new row is added.
            Reset();
        }

        /// <summary>
        /// The base always allows inserting.
        /// </summary>
        protected virtual bool canInsert()
        {
            return true;
        }

        /// <summary>
        /// Leaves read-only mode first so the new row can be edited.
        /// </summary>
        protected virtual void Addnew()
        {
            ReadOnly = false;

            // Without a binding manager, that is before any SetSelect, only the read-only state
            // changes.
            _bm?.AddNew();
        }
        #endregion

        #region Drucken/Ausgeben

        /// <summary>
        /// Die Druckansicht des aktuellen GBControl wird generiert und angezeigt, sofern vorhanden.
        /// </summary>
        public void OnAnsicht()
        {
            // Preview writes a temporary HTML file and opens it rather than creating a print job.
            Logger.LogAction(getTitel(), p => p.Method = "Voransicht");
            DoPrint(true);
        }

        /// <summary>
        /// Es wird ein Dokument erstellt, welches allerdings nicht im Dokumentenverzeichnis abgelegt wird,
        /// sondern direkt als Druckauftrag beim GEObüroDruckMonitor verbleibt.
        /// </summary>
        public void OnDrucken()
        {
            // Creates the document as a print job through DruckManager instead of opening it.
            Logger.LogAction(getTitel(), p => p.Method = "Dokument erzeugen");
            DoPrint(false);
        }

        /// <summary>
        /// Führt dann den entsprechenden Druckvorgang aus. Hier wird ein Voransichtsdokument erstellt, wenn voransicht true ist
        /// ansonsten wird ein Drucklauf initialisiert.
        /// </summary>
        /// <param name="voransicht">Umschalter, ob die Voransicht oder der Druck gestartet wird.</param>
        protected virtual void DoPrint(bool voransicht)
        {
            //Voransichtsdokument?
            string datei;
            // The preview always uses the same file name in the temp directory, so each preview
            // overwrites the last one.
            if (voransicht)
            {
                datei = GEObüroMain.TempVerzeichnis + @"voransicht.htm";
            }
            else
            {
                // Orders and addresses are named after their category, other controls after the
                // form title. Slashes are replaced so the title is usable as a file name, for
                // example "A/B" becomes "A_B.htm".
                var titel = (this is GBAuftrag || this is GBAdresse) ? getKategorieName() : getTitel();
                titel = titel.Replace(@"/", @"_");
                titel = titel.Replace(@"\", @"_");

                datei = Path.Combine(GEObüroMain.TempVerzeichnis ?? "", titel += ".htm");
            }


            // The writer is closed in the finally block, so the file is complete and released
            // before it is deleted or opened below.
            var rp = new ReportWriter(datei);

            InitReport(rp);
            bool result = false;
            try
            {
                result = WriteReport(rp);
            }
            finally
            {
                rp.Close();
            }

            // On failure the file is deleted. File.Delete does not throw when the file does not
            // exist.
            if (!result)
            {
                //Bei Mißerfolg möglichst keine Datei stehenlassen
                File.Delete(datei);
            }

            if (File.Exists(datei))
            {

                // The preview opens with the program associated with .htm files through the shell.
                if (voransicht)
                {
                    Process.Start(datei);
                }
                else
                {
                    // The id of the selected combo item becomes the order or the address id,
                    // depending on the combo's type; non-integer selections are ignored. The form
                    // must be a FormDetail.
                    object auftragId = null;
                    object adresseId = null;
                    if (((FormDetail)FindForm()).AuswahlCombo != null)
                    {
                        var cmb = ((FormDetail)FindForm()).AuswahlCombo;
                        if (cmb.SelectedValue is int)
                        {
                            if (cmb is GBComboBoxAuftrag)
                            {
                                auftragId = (int)cmb.SelectedValue;
                            }
                            else if (cmb is GBComboBoxAdresse)
                            {
                                adresseId = (int)cmb.SelectedValue;
                            }
                        }
                    }

                    // Without an order from the combo, the order recorded by the report writer is
                    // used.
                    if (auftragId == null)
                    {
                        auftragId = rp.Auftrag;
                    }

                    // The print order is created only when the document manager returned an id,
                    // and it carries DruckArt and SofortLöschen from this control.
                    var id = DokumentenManagement.Instance.AddAsPrintJob(datei, getTitel() + " erzeugt");

                    if (id != null)
                        DruckManager.Instance.AddDruckAuftrag(id, DruckArt, auftragId, adresseId, null, false, SofortLöschen);
                }
            }
        }

        /// <summary>
        /// The title must be set before Init.
        /// </summary>
        protected virtual void InitReport(ReportWriter rp)
        {
            rp.Titel = GetTitelText();
            rp.Init();
        }

        /// <summary>
        /// With the default format, title "Adressen", element "X" and an empty category give
        /// "Adressen X " with a trailing space.
        /// </summary>
        protected string GetTitelText()
        {
            return string.Format(titelTextFormat, getTitel(), getElementName(), getKategorieName());
        }

        /// <summary>
        /// Diese Methode wird von der Klasse ReportWriter aufgerufen, wenn die Inhalte der Felder
        /// in einem HTML-Format an den ReportWriter geschickt werden sollen.
        /// </summary>
        /// <param name="rp"></param>
        /// <returns></returns>
        /// 
        public virtual bool WriteReport(ReportWriter rp)
        {
            // The protected Report field, when set, replaces the input-field report created in the
            // constructor.
            return (Report ?? defaultReport).WriteReport(rp);
        }

        protected virtual void WriteOnPageBreak(ReportWriter rp, bool breakonFirstPage)
        {
            // The non-short-circuit '|' evaluates both sides. A break is written unless this is
            // the first break and breakonFirstPage is false. Example: first call with false writes
            // nothing, and every later call writes a break and the header.
            if (!rp.IsFirstBreak | breakonFirstPage)
            {
                rp.WritePageBreak();
                rp.writeKopf();
            }
            rp.IsFirstBreak = false;
        }

        #endregion Drucken/Ausgeben

        /// <summary>
        /// Throws when the control is not inside a form.
        /// </summary>
        public virtual string getTitel()
        {
            return FindForm().Text;
        }

        public virtual string getKategorieName()
        {
            return "";
        }

        /// <summary>
        /// Liefert den Text des in der Auswahl des Formulars ausgewählten Elements.
        /// </summary>
        /// <returns></returns>
        public virtual string getElementName()
        {
            // Empty when there is no detail form, no selection combo, or no selected item.
            var f = FindForm() as FormDetail;
            if (f == null || f.AuswahlCombo == null || f.AuswahlCombo.SelectedIndex == -1)
            {
                return string.Empty;
            }
            return f.AuswahlCombo.Text;
        }

        #region Kopieren/Einfügen/Verschmelzen
        /// <summary>
        /// kopiert den aktuellen Datensatz in die Zwischenablage
        /// </summary>
        public virtual bool OnKopieren()
        {
            // False means "not handled", so ProcessCmdKey lets the key reach its normal handling.
            return false;
        }
        /// <summary>
        /// fügt einen Datensatz aus der Zwischenablage ein
        /// </summary>
        public virtual bool OnEinfuegen()
        {
            return false;
        }


        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!Designer.DesignMode)
            {
                // Copy and paste are intercepted only for key-down messages outside design mode.
                if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
                {
                    switch (keyData)
                    {
                        case Keys.Control | Keys.C:
                            LogWriter.Trace(Logger, this, "Strg + C erkannt", null, nameof(ProcessCmdKey));
                            // Only a true result consumes the key. Otherwise the base handling
                            // runs, so the focused editor still copies or pastes normally.
                            if (OnKopieren())
                            {
                                return true;
                            }
                            break;
                        case Keys.Control | Keys.V:
                            LogWriter.Trace(Logger, this, "Strg + V erkannt", null, nameof(ProcessCmdKey));
                            if (OnEinfuegen())
                            {
                                return true;
                            }
                            break;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only combos with AllowDoubleClickOpen react. The combo's table name selects the form to
        /// open.
        /// </summary>
        protected void Combo_Click(object sender, EventArgs e)
        {
            var combo = sender as GBComboBox;
            if (combo != null && combo.AllowDoubleClickOpen)
            {
                string id;
                if (combo.SelectedValue is int)
                {
                    id = combo.SelectedValue.ToString();
                }
                else
                {
                    // A non-integer value opens the element with id "-1", which SetSelect loads as
                    // an empty table ready for a new record.
                    id = "-1";
                }
                OnSelected(new SelectEventArgs(combo.TableNameForEdit, id));
            }
        }

        /// <summary>
        /// Explicit implementations pass IGBObjekt calls straight to the base Control members.
        /// </summary>
        string IGBObjekt.Name
        {
            get { return base.Name; }
        }

        bool IGBObjekt.Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// Construction queries the database at once: the write-protection check always runs, and
        /// foreign relations are collected only when that check passes. Otherwise _foreignRelations
        /// stays null.
        /// </summary>
        public class DelMerge
        {
            public readonly string ElementTyp;
            public readonly int ElementID;
            protected bool _deletable;
            protected ArrayList _foreignRelations;
            protected ArrayList _protokoll = new ArrayList(0);
            /// <summary>
            /// Each Relation built here runs its own checks and may create further DelObjekt
            /// instances, so construction walks the whole dependency tree.
            /// </summary>
            public DelMerge(string elemTyp, int elemID)
            {
                ElementTyp = elemTyp;
                ElementID = elemID;
                _deletable = isObjektDeletable();
                if (_deletable)
                {
                    _foreignRelations = getForeignRelations();
                }
            }
            public ArrayList ForeignRelations
            {
                get { return _foreignRelations; }
            }
            public ArrayList Protokoll
            {
                get { return _protokoll; }
            }
            public bool Deletable
            {
                get { return _deletable; }
            }

            /// <summary>
            /// sp_fkeys lists the tables whose foreign keys reference "GB" + ElementTyp. Each such
            /// table becomes one Relation, except GBAdresseWortIndex, which is skipped.
            /// </summary>
            protected ArrayList getForeignRelations()
            {
                ArrayList res = new ArrayList();

                DataSet foreignRelations = new DataSet();
                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("EXEC sp_fkeys @pktable_name = N'GB" + ElementTyp + "'"))
                {
                    da.Fill(foreignRelations);
                }

                foreach (DataRow rel in foreignRelations.Tables[0].Rows)
                {
                    //Für den Fall, dass das Adressen-Suchwortindex-Feature aktiviert wurde.
                    if ("GBAdresseWortIndex".Equals(rel["FKTABLE_Name"]))
                        continue;

                    Relation r = new Relation(this, rel["FKTABLE_Name"].ToString(), rel["FKCOLUMN_Name"].ToString(), ElementID);
                    res.Add(r);
                }
                return res;
            }

            /// <summary>
            /// Deletable means GBSchreibschutz holds no row for this table and row id.
            /// </summary>
            protected bool isObjektDeletable()
            {
                string select = "SELECT COUNT(Tabelle) FROM GBSchreibschutz WHERE Tabelle = 'GB" + ElementTyp + "' and Zeile = " + ElementID.ToString();
                return ((int)GBDB.Instance.CreateCommand(select).ExecuteScalar()) == 0;
            }

            /// <summary>
            /// Dependent rows are handled first and the record's own row last. Protokoll collects
            /// every executed statement in that order. Callers reach this only after the deletable
            /// check, since ForeignRelations is null otherwise.
            /// </summary>
            public void Delete()
            {
                foreach (Relation rel in ForeignRelations)
                {
                    rel.Delete();
                    Protokoll.AddRange(rel.Protokoll);
                }
                deleteMe();
            }

            protected void deleteMe()
            {
                string sql = "Delete from GB" + ElementTyp + " where ID = " + ElementID.ToString();

                Protokoll.Add(sql);
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
                // The id is also removed from the application's history list, so it is no longer
                // offered there.
                GEObüroMain.History.Remove(ElementTyp, ElementID);
            }
        }

        /// <summary>
        /// Extends the check to dependents: one relation that is not deletable makes the whole
        /// object not deletable.
        /// </summary>
        public class DelObjekt : DelMerge
        {
            public DelObjekt(string elemTyp, int elemID)
                : base(elemTyp, elemID)
            {
                // Schreibgeschützt reflects only the GBSchreibschutz check, made before relations
                // lower _deletable. Not deletable without being write-protected therefore means
                // dependents block the delete.
                Schreibgeschützt = !_deletable;
                if (_foreignRelations != null)
                    foreach (Relation r in _foreignRelations)
                        if (!r.Deletable)
                            _deletable = false;
            }
            /// <summary>
            /// Set once in the constructor and read by the static Delete to choose between the
            /// protection message and the dependency dialog.
            /// </summary>
            public readonly bool Schreibgeschützt;

            /// <summary>
            /// Protokolliert das Löschen.
            /// </summary>
            public static void LogDelete(Control c, bool commit, string deleteMessage, SelectEventArgs deletableElement, string elementName
                )
            {
                //Löschen erfolgreich, d.h. Transaktion in Hauptdatenbank kann persistiert werden.
                if (commit)
                {
                    // Commits the transaction opened by the caller before the log entry is
                    // written.
                    GBDB.Instance.CommitTransaction();
                }
                if (deleteMessage != null)
                {
                    LogControllerFactory.Controller.Write(deleteMessage);
                }
                else
                {
                    // Without a custom message the generic entry uses the element id, or a
                    // placeholder text when no element is given. The type is the control's class
                    // name when a control is passed.
                    var id = deletableElement != null ? deletableElement.ElementId : ml.ml_string(4720, "(kein Objekt)");

                    var typ = (deletableElement != null) ? (deletableElement.ElementTyp) : null;

                    if (c != null)
                    {
                        typ = GetTypeName(c);
                    }

                    LogControllerFactory.Controller.WriteDeleteMessage(typ, id, elementName);
                }
            }

            private static string GetTypeName(Control c)
            {
                return c.GetType().Name;
            }



            /// <summary>
            /// Löscht einen Datensatz und die zugehörigen Datensätze.
            /// Rückgabewert = true, wenn gelöscht wurde
            /// </summary>
            public static bool Delete(string elementTyp, int elementID)
            {
                // `result` means "stopped" and is inverted on return. Three cases stop: write
                // protection (message), blocking dependents (FormDelete dialog), and a super user
                // declining the protocol.
                bool result = false;

                DelObjekt d = new DelObjekt(elementTyp, elementID);
                // ShowErrorMessage with a null parent creates the communicator for no owner. When
                // ShowErrorMessages is false the message is thrown instead.
                if (d.Schreibgeschützt)
                {// Dieses Objekt ist schreibgeschützt und kann nicht gelöscht werden !

                    ShowErrorMessage(null, ml.ml_string(2247, "Dieses Objekt ist schreibgeschützt!"), elementTyp);
                    result = true;
                }

                if (!result)
                {
                    // The dialog receives the object so it can show the blocking relations.
                    if (!d.Deletable)
                    {
                        FormDelete f = new FormDelete(d);
                        f.ShowDialog();
                        result = true;
                    }
                }

                // The statements run before a super user sees them. Declining returns false, and
                // the caller's rollback undoes them.
                if (!result)
                {
                    d.Delete();
                    if (GEObüroMain.IsSuperUser)
                    {
                        string m = string.Empty;
                        foreach (object o in d.Protokoll)
                        {
                            m += o.ToString() + "\n";
                        }
                        if (!ConfirmMessage(m, elementTyp))
                        {
                            result = true;
                        }
                    }
                }
                return !result;
            }
        }

        /// <summary>
        /// Points every foreign reference from the element being merged away (ElementID) to the
        /// remaining record, then deletes the merged-away row.
        /// </summary>
        public class MergeObjekt : DelMerge
        {

            /// <summary>
            /// Column holding the address notes in GBAdresse, read and written as RTF.
            /// </summary>
            const string notizenColumnName = "Notizen";

            /// <summary>
            /// Number given to the sections moved by ReplaceHauptauftrag.
            /// </summary>
            readonly string newName;

            public MergeObjekt(string elemTyp, int elemID, string newName)
                : base(elemTyp, elemID)
            {
                this.newName = newName;
            }
            public void mergeRelation(GBControl.Relation rel, int stayID, int awayID)
            {
                try
                {
                    // The main-order column has its own handling and all other columns get one
                    // bulk update. Any exception sets Merged to false, and executeMerge then
                    // retries row by row.
                    rel.Merged = IsHauptauftragsSpaltenName(rel.ForeignColName) ? ReplaceHauptauftrag(stayID, awayID) : UpdateForeignSpalten(rel, stayID, awayID);
                }
                catch
                {
                    rel.Merged = false;
                }

            }

            /// <summary>
            /// {0} is the merged-away order and {1} the remaining one. Sections of the away order
            /// are renumbered after the remaining order's maximum, in their old order. Example:
            /// remaining maximum 3 and away values 1 and 2 give 4 and 5. The text is appended to
            /// the SET clause of the update.
            /// </summary>
            private string GetAnsatznrSql()
            {
                return @", Ansatznr = (
						select a.newAnsatzNr
						from (

							select 
								rank() over (order by GBRechnungsdaten.Ansatznr) + (
									select MAX(Ansatznr)
									from GBRechnungsdaten
									where #Auftrag={1}
								) as newAnsatzNr 
								,id
							from GBRechnungsdaten
							where #Auftrag={0}

						) A where a.ID = GBRechnungsdaten.ID)";
            }

            private bool UpdateForeignSpalten(Relation rel, int stayID, int awayID)
            {
                DeleteVorgängeAngelegtUndFertig(rel, awayID);
                DeleteDoppelteAdressKommunikationsdaten(rel, stayID, awayID);

                // Bei der relationalen Tabelle GBRechnungsdaten muss die Ansatznr.
                // neu vergeben werden.
                var update = !IsRechnungsdatenTableName(rel.ForeignTabName)
                    ? string.Empty
                    : string.Format(GetAnsatznrSql(), awayID, stayID);

                // Example for GBVorgang.#Auftrag with away 7 and stay 3: "update GBVorgang set
                // #Auftrag=3 where #Auftrag=7". For GBRechnungsdaten the Ansatznr assignment is
                // appended after the new key value.
                string sql = string.Format("update {0} set {1}={3}{4} where {1}={2}", rel.ForeignTabName, rel.ForeignColName, awayID, stayID, update);

                LogWriter.Trace(Logger, this, sql, null, "UpdateForeignSpalten");
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
                return true;
            }

            /// <summary>
            /// Loads the sections of the away order and numbers them after the remaining order's
            /// highest section. Example: highest 2 and away sections 1 and 2 give 3 and 4, each
            /// with newName as nummer. Every row is then pointed at the remaining order.
            /// </summary>
            private bool ReplaceHauptauftrag(int stayID, int awayID)
            {
                DataSet hauptauftragOfAwayID = new DataSet();
                string q = @"
	select id, abschnitt,nummer,#Auftrag#Hauptauftrag
	from gbauftrag
	where #Auftrag#Hauptauftrag={0}
	order by abschnitt";
                q = string.Format(q, awayID);

                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(q, d => new VELVORA.Core.Data.CommandBuilder(d, true, false)))
                {
                    da.Fill(hauptauftragOfAwayID);

                    string abschnittsQuery = string.Format(@"
	select max(abschnitt)
	from GBAuftrag
	where #Auftrag#Hauptauftrag={0}", stayID);

                    //abschnitte: Maximum holen und alle in der Auftragsliste hochzaehlen
                    object abschnittObj = GBDB.Instance.CreateCommand(abschnittsQuery).ExecuteScalar();
                    int abschnitt;
                    // A null or DBNull maximum does not parse, so numbering starts after 0.
                    int max = abschnittObj != null && int.TryParse(abschnittObj.ToString(), out abschnitt)
                        ? abschnitt
                        : 0;

                    // Rows without a section number keep their values and only get the new main
                    // order.
                    foreach (DataRow ds in hauptauftragOfAwayID.Tables[0].Rows)
                    {
                        if (!ds.IsNull("abschnitt"))
                        {
                            ds["abschnitt"] = ++max;
                            ds["nummer"] = newName;
                        }
                        ds["#Auftrag#Hauptauftrag"] = stayID;
                    }
                    da.Update(hauptauftragOfAwayID);
                }
                // True when the update left no pending changes in the data set.
                return !hauptauftragOfAwayID.HasChanges();
            }

            /// <summary>
            /// Compared case-insensitively, so any casing of the column name takes the main-order
            /// path.
            /// </summary>
            private bool IsHauptauftragsSpaltenName(string foreignColName)
            {
                return string.Compare(foreignColName, "#auftrag#hauptauftrag", true) == 0;
            }

            /// <summary>
            /// Removes communication rows of the merged-away address whose Wert duplicates one of
            /// the remaining address, or is null or empty. The self-join needs at least one row of
            /// the remaining address, otherwise nothing is removed.
            /// </summary>
            private void DeleteDoppelteAdressKommunikationsdaten(Relation rel, int stayID, int awayID)
            {
                if (IsAdresseKommunikationsTableName(rel.ForeignTabName))
                {
                    string doubleWertQuery = string.Format("delete a from {0} a, {0} b where a.{1}={2} and b.{1}={3} and (a.Wert=b.Wert or a.Wert is null or a.Wert='')", rel.ForeignTabName, rel.ForeignColName, awayID, stayID);

                    GBDB.Instance.CreateCommand(doubleWertQuery).ExecuteNonQuery();
                }
            }

            /// <summary>
            /// Before GBVorgang rows are moved to the remaining order, those of the away order with
            /// Vorgangsart 1 or 10 are deleted.
            /// </summary>
            private void DeleteVorgängeAngelegtUndFertig(GBControl.Relation rel, int awayID)
            {
                if (IsVorgangTableName(rel.ForeignTabName) && IsAuftragForeignColumnName(rel.ForeignColName))
                {
                    string deleteVorgangsQuery = string.Format("delete GBVorgang where #Vorgangsart in (1,10) and #Auftrag={0}", awayID);

                    GBDB.Instance.CreateCommand(deleteVorgangsQuery).ExecuteNonQuery();
                }
            }

            private bool IsAuftragForeignColumnName(string name)
            {
                return name == "#Auftrag";
            }

            private bool IsVorgangTableName(string name)
            {
                return name == "GBVorgang";
            }

            private bool IsAdresseKommunikationsTableName(string name)
            {
                return name == "GBAdresseKommunikation";
            }

            private bool IsRechnungsdatenTableName(string foreignTabName)
            {
                return foreignTabName == "GBRechnungsdaten";
            }

            /// <summary>
            /// Fallback when the bulk update failed. Each row is updated alone, and a row whose
            /// update fails is deleted instead.
            /// </summary>
            public void mergeSingleStep(GBControl.Relation rel, int stayID, int awayID)
            {
                string join = "select * from " + rel.ForeignTabName + " where " + rel.ForeignColName + " = " + awayID.ToString();
                DataSet single = new DataSet();
                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(join, d => new VELVORA.Core.Data.CommandBuilder(d, true, false)))
                {
                    da.Fill(single);
                    // The row count is read again on every pass because deleted rows leave the
                    // collection.
                    for (int i = 0; i < single.Tables[0].Rows.Count; i++)
                    {
                        DataRow ds = single.Tables[0].Rows[i];
                        try
                        {
                            ds[rel.ForeignColName] = stayID;
                            da.Update(single);
                        }
                        catch //ds versuchen zu loeschen, hier doppelte Einträge vorhanden sind,
                        {
                            // After a successful Update the deleted row is removed from Rows.
                            // Stepping the index back keeps the next row from being skipped. A
                            // failing delete throws to executeMerge, which rolls back.
                            ds.Delete();
                            da.Update(single);
                            i--;
                        }
                    }
                }
            }
            /// <summary>
            /// Defaults: ask the user, and show errors with the standard dialog.
            /// </summary>
            public bool executeMerge(int newID)
            {
                return executeMerge(newID, true);
            }

            public bool executeMerge(int newID, bool mitAbfrage)
            {
                return executeMerge(newID, mitAbfrage, true);

            }

            /// <summary>
            /// All checks run and a later failing check replaces the earlier message. Any message
            /// aborts before the confirmation and before the transaction.
            /// </summary>
            public bool executeMerge(int newID, bool mitAbfrage, bool standardMsgBox)
            {
                string fehler = null;
                if (!_deletable)
                {
                    fehler = ml.ml_string(2248, "Das Element ist schreibgeschützt und kann nicht verschmolzen werden!");
                }

                if (ElementID == newID)
                {
                    fehler = ml.ml_string(2249, "Das Element kann nicht mit sich selbst verschmolzen werden!");
                }

                // Example: two sections that belong to different main orders give two distinct
                // rows, so both Read calls succeed and the merge is refused.
                if (ElementTyp == "Auftrag")
                {
                    string sqlStr = string.Format("select distinct #Auftrag#Hauptauftrag from GBAuftrag where abschnitt is not null and (ID={0} or ID={1})", ElementID, newID);
                    using (var r = GBDB.Instance.CreateCommand(sqlStr).ExecuteReader())
                    {
                        if (r.Read() && r.Read())
                        {
                            fehler = ml.ml_string(2250, "Ein Abschnitt kann nur mit einem Abschnitt des gleichen Hauptauftrag verschmolzen werden!");
                        }
                    }
                }

                // An address referenced by GBMitarbeiter through the merged-away id cannot be
                // merged away.
                if (ElementTyp == "Adresse")
                {
                    string sqlStr = string.Format("SELECT ID FROM GBMitarbeiter WHERE #Adresse = {0}", ElementID);
                    using (var r = GBDB.Instance.CreateCommand(sqlStr).ExecuteReader())
                    {
                        if (r.Read())
                        {
                            fehler = ml.ml_string(2251, "Die zu verschmelzende Adresse ist einem Mitarbeiter zugeordnet und kann nicht verschmolzen werden!");
                        }
                    }
                }
                // The error is shown either through the user communicator or in a MessageForm with
                // the main form's icon.
                if (fehler != null)
                {
                    if (standardMsgBox)
                    {
                        CoreFactory.CreateUserCommunicator(null).Error(ml.ml_string(134, "Abbruch"), fehler);
                    }
                    else
                    {
                        using (var frm = new MessageForm())
                        {
                            frm.Icon = GEObüroMain.gbform.Icon;
                            frm.Text = ml.ml_string(134, "Abbruch");
                            frm.Message = fehler;
                            frm.ShowDialog();
                        }
                    }
                    return false;
                }

                if (mitAbfrage && CoreFactory.CreateUserCommunicator(null).Question(ml.ml_string(2253, "Verschmelzen?"), ml.ml_string(4721, "Ausgewählte Datensätze wirklich verschmelzen ?\nEine Verschmelzung kann nicht rückgängig gemacht werden !"), true) == false)
                {
                    return false;
                }

                // All changes from here to the commit share one transaction, so any exception
                // undoes the whole merge.
                GBDB.Instance.BeginTransaction();
                bool r_value;
                try
                {
                    // Display names are read from the first item of a combo list loaded for each
                    // id.
                    GBComboBox c = GBComboBox.CreateComboBox(ElementTyp);
                    c.LoadComboList(newID);
                    string neuerName = ((BaseComboBox.ComboItem)c.Items[0]).Name;
                    // Names longer than 40 characters are cut to 40 before logging and before
                    // SetVorgang.
                    if (neuerName.Length > 40) neuerName = neuerName.Substring(0, 40);

                    c.LoadComboList(ElementID);
                    string alterName = ((BaseComboBox.ComboItem)c.Items[0]).Name;
                    if (alterName.Length > 40) alterName = alterName.Substring(0, 40);

                    AddLogEintrag(newID, neuerName, alterName);
                    // Orders get a record of the merge through VorgangsartVerschmelzen. Addresses
                    // copy customer number and birth date when empty and combine their notes.
                    switch (ElementTyp)
                    {
                        case "Auftrag":
                            GEObüroMain.GBEinstellungen.VorgangsartVerschmelzen.SetVorgang(newID, alterName);
                            break;

                        case "Adresse":
                            CopyKundennummerIfEmpty(newID);
                            CopyGeburtsdatumIfEmpty(newID);
                            CopyNotiz(newID);
                            break;
                    }

                    foreach (GBControl.Relation rel in ForeignRelations)
                    {
                        // Processes pending window messages between relations, so the interface
                        // keeps responding during long merges.
                        System.Windows.Forms.Application.DoEvents();
                        mergeRelation(rel, newID, ElementID);
                        if (!rel.Merged)
                        {
                            // For Firma no row-by-row fallback is tried; the thrown exception
                            // rolls back the whole merge.
                            if (ElementTyp == "Firma")
                            {
                                throw new Exception("Die Firmen können nicht verschmolzen werden, da es zu doppelten Rechnungsnummern kommen würde.\r\nBitte kontaktieren Sie den Support und nennen Sie den Hinweis BT12856.");
                            }
                            mergeSingleStep(rel, newID, ElementID);
                        }
                    }
                    // Already checked at the start, so the merged-away row is always deleted when
                    // this point is reached.
                    if (_deletable)
                    {
                        deleteMe();
                    }
                    GBDB.Instance.CommitTransaction();
                    r_value = true;
                }
                catch (Exception ex)
                {
                    // Any failure rolls back and shows the message with a leading error text, and
                    // the method returns false.
                    GBDB.Instance.RollbackTransaction();
                    string message = ml.ml_string(4013, "Beim Verschmelzen ist ein Fehler aufgetreten! \n") + ex.Message;
                    if (standardMsgBox)
                    {
                        CoreFactory.CreateUserCommunicator(null).Error(ml.ml_string(2210, "Fehler"), message);
                    }
                    else
                    {
                        using (var frm = new MessageForm())
                        {
                            frm.Icon = GEObüroMain.gbform.Icon;
                            frm.Message = message;
                            frm.Text = ml.ml_string(2210, "Fehler");
                            frm.ShowDialog();
                        }
                    }
                    r_value = false;

                }


                return r_value;
            }

            private void AddLogEintrag(int newID, string bleibend, string verschwindend)
            {
                string text = string.Format(ml.ml_string(2255, "verschmolzen: {0} ID {1} in ID {2} gelöscht {3} bleibend {4}"), ElementTyp, ElementID, newID, verschwindend, bleibend);

                // The log text is cut to at most 100 characters.
                if (text.Length > 100)
                {
                    text = text.Substring(0, 100);
                }
                Logger.Info(text);
            }

            /// <summary>
            /// The remaining address gets the merged-away Kundennummer only when its own value is
            /// null.
            /// </summary>
            private void CopyKundennummerIfEmpty(int newID)
            {
                string sql = GetCopyUpdateWithSelectFromCurrentElement(newID, "Kundennummer");
                GBDB.Instance.ExecuteNonQuery(sql);
            }

            //Kopiert, falls leer, das Geburtsdatum von der verschmolzenen Adresse auf die zu behaltende Adresse.
            private void CopyGeburtsdatumIfEmpty(int newID)
            {
                string sql = GetCopyUpdateWithSelectFromCurrentElement(newID, "GebDatum");
                GBDB.Instance.ExecuteNonQuery(sql);
            }

            private void CopyNotiz(int destId)
            {
                var rtfSrc = GetRtfNotizenSource();
                // Notes are combined only when the merged-away address has any. An empty target
                // simply receives a copy of the source notes.
                if (!IsNotizEmpty(rtfSrc))
                {
                    var rtfDest = GetRtfNotizenDest(destId);
                    if (IsNotizEmpty(rtfDest))
                    {
                        CopyNotizFromSourceToDestIfEmpty(destId);
                        return;
                    }
                    CopyNotizFromSourceToDest(rtfSrc, rtfDest, destId);
                }
            }

            /// <summary>
            /// Only null counts as empty, so an empty string is treated as existing notes.
            /// </summary>
            private bool IsNotizEmpty(string rtf)
            {
                return rtf == null;
            }

            private void CopyNotizFromSourceToDest(string rtfSource, string rtfDest, int destId)
            {
                var rtfMerged = MergeRtf(rtfSource, rtfDest);
                WriteNotizToDb(destId, rtfMerged);
            }

            /// <summary>
            /// The notes text and id are passed as positional parameters, not written into the SQL
            /// text.
            /// </summary>
            private void WriteNotizToDb(int id, string rtfNotiz)
            {
                string sql = @"
update GBAdresse
set Notizen=?
where ID=?";
                GBDB.Instance.ExecuteNonQuery(sql, rtfNotiz, id);
            }

            /// <summary>
            /// Plain text on either side is first converted to RTF. The source is appended to the
            /// destination after two line breaks.
            /// </summary>
            private string MergeRtf(string rtfSource, string rtfDest)
            {
                rtfDest = RtfTools.IsValidRtf(rtfDest) ? rtfDest : RtfTools.ConvertTextToRtf(rtfDest);
                rtfSource = RtfTools.IsValidRtf(rtfSource) ? rtfSource : RtfTools.ConvertTextToRtf(rtfSource);
                rtfDest = RtfTools.AppendTextToRtf(rtfDest, Environment.NewLine); // Neue Zeile um Ausschneiden zu verhindern
                rtfDest = RtfTools.AppendTextToRtf(rtfDest, Environment.NewLine); // Noch eine um in der Vorschau Abstände zu erzeugen
                rtfDest = RtfTools.AppendRtfToRtf(rtfDest, rtfSource); // Die Notiz der verschmelzenden Adresse wird unter der bleibenden eingefügt.
                return rtfDest;
            }

            private void CopyNotizFromSourceToDestIfEmpty(int destId)
            {
                // Copies the notes in SQL and only when the target column is null.
                var sql = 
                    GetCopyUpdateWithSelectFromCurrentElement(destId, notizenColumnName);
                GBDB.Instance.ExecuteNonQuery(sql);
            }

            /// <summary>
            /// Reads the notes of the merged-away address.
            /// </summary>
            private string GetRtfNotizenSource()
            {
                var sql = GetSelectFromCurrentElementFor(notizenColumnName);
                return GBDB.Instance.ExecuteScalar<string>(sql);
            }

            private string GetRtfNotizenDest(int destId)
            {
                var sql = GetSelectFor(notizenColumnName, destId);
                return GBDB.Instance.ExecuteScalar<string>(sql);
            }

            private string GetCopyUpdateWithSelectFromCurrentElement(int newID, string columnName)
            {
                var selectFromCurrentElementFor = GetSelectFromCurrentElementFor(columnName);
                return GetCopyUpdate(newID, columnName, selectFromCurrentElementFor);
            }

            /// <summary>
            /// Example: id 3, column Kundennummer and ElementID 7 give "update GBAdresse set
            /// Kundennummer=(select Kundennummer from GBAdresse where ID=7) where Kundennummer is
            /// null and ID=3".
            /// </summary>
            private string GetCopyUpdate(int newID, string columnName, string selectFromCurrentElementFor)
            {
                return $@"
update GBAdresse
set {columnName}=({selectFromCurrentElementFor})
where {columnName} is null and ID={newID}";
            }

            private string GetSelectFromCurrentElementFor(string columnName)
            {
                return GetSelectFor(columnName, ElementID);
            }

            /// <summary>
            /// All copy and read helpers work only on GBAdresse.
            /// </summary>
            private string GetSelectFor(string columnName, int id)
            {
                return $"select {columnName} from GBAdresse where ID={id}";
            }
        }

        /// <summary>
        /// Eine abhängige Datenbankrelation eines zu löschenden oder zu verschmelzenden Objekts.
        /// </summary>
        public class Relation
        {
            #region Felder
            /// <summary>
            /// Name der abhängigen Tabelle.
            /// </summary>
            public readonly string ForeignTabName;

            /// <summary>
            /// Name der abhängigen Spalte in der Tabelle.
            /// </summary>
            public readonly string ForeignColName;
            /// <summary>
            /// Number of rows that block deletion, as shown by ToString. It is set by the count
            /// checks, or to 1 when a dependent object blocks.
            /// </summary>
            private int undeletableCount;

            /// <summary>
            /// Cleared when the special rules fail or when any dependent object cannot be deleted.
            /// </summary>
            public readonly bool Deletable;

            /// <summary>
            /// Owning object. Its ElementTyp selects several special rules.
            /// </summary>
            private readonly DelMerge parent;
            private readonly string pkey;
            /// <summary>
            /// Nullable references are set to null on delete, while non-nullable ones have their
            /// rows deleted.
            /// </summary>
            private readonly bool _nullable; //Fremdschlüsselspalte nullable?
            private readonly int ElementID;
            /// <summary>
            /// Dependent objects deleted before this relation's rows. Null when none were
            /// collected.
            /// </summary>
            private readonly ArrayList abhängigeObjekte;
            /// <summary>
            /// Statements executed for this relation and its dependents, in execution order.
            /// </summary>
            public readonly ArrayList Protokoll = new ArrayList();//Alle SQL-Anweisungen, die für das Löschen ausgeführt wurden
            #endregion
            #region Methoden
            /// <summary>
            /// The order matters: the special rules first, then the nullable check, then the
            /// recursive dependent check. Only relations whose rows will be deleted need their
            /// rows' own dependents examined.
            /// </summary>
            public Relation(DelMerge parent, string tabName, string colName, int elemID)
            {
                //Informationen zur Tabelle
                Merged = false;
                ForeignTabName = tabName;
                ForeignColName = colName;
                ElementID = elemID;

                //Zugehöriges DelMerge-Objekt
                this.parent = parent;

                // A failing special rule also skips the nullable check, leaving _nullable false.
                Deletable = IsSpezialDeletable();//Spezielle Regeln für ordentliches Löschen von Datensätzen

                //Rekursion
                if (Deletable)
                {
                    _nullable = IsNullable();
                    // Non-nullable columns mean the referencing rows are deleted. GBAuftrag rows
                    // are always deleted, even through a nullable column.
                    if (!_nullable || tabName == "GBAuftrag")
                    {// Tabelle soll gelöscht werden
                        // GBVorgang rows of an order are not expanded into dependent objects.
                        if (!(parent.ElementTyp == "Auftrag" && tabName == "GBVorgang"))  //Vorgänge beim Auftrag löschen wir nicht
                        {
                            pkey = GetPKey();
                            if (pkey != null)
                            {
                                // One blocked dependent makes the relation blocked. The scan stops
                                // at the first blocked one.
                                abhängigeObjekte = GetAbhängigeObjekte();
                                foreach (DelObjekt d in abhängigeObjekte)
                                {
                                    if (!d.Deletable)
                                    {
                                        Deletable = false;
                                        undeletableCount++;
                                        break;
                                    }
                                }
                            }
                        }
                        // For order-address links the dependents are replaced by the addresses
                        // that can be deleted together with the order.
                        if (parent.ElementTyp == "Auftrag" && tabName == "GBAuftragAdresse")
                        {
                            abhängigeObjekte = GetLöschbareAdressen();
                        }
                    }
                }
            }
            /// <summary>
            /// Gibt an, ob die Relation beim Verschmelzen übernommen wurde.
            /// </summary>
            public bool Merged { get; set; }

            /// <summary>
            /// Prüft anhand des Informationsschemas ob eine Spalte in der Datenbank nullable ist.
            /// </summary>
            private bool IsNullable()
            {
                // GBTagezeile and GBBuchung, and GBVorgang unless the owner is an address, always
                // count as not nullable, so their rows are deleted.
                if (ForeignTabName == "GBTagezeile")
                {
                    return false;
                }
                if (ForeignTabName == "GBVorgang" && parent.ElementTyp != "Adresse")
                {
                    return false;
                }

                if (ForeignTabName == "GBBuchung")
                {
                    return false;
                }

                // sp_columns returns one row for the column. NULLABLE 1 means the column allows
                // null.
                string select = "EXEC sp_columns @table_name = '" + ForeignTabName + "', @column_name = '" + ForeignColName + "'";

                DataSet foreignRelationProps = new DataSet();
                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(select))
                {
                    da.Fill(foreignRelationProps);
                }
                if (Convert.ToInt32((foreignRelationProps.Tables[0].Rows[0]["NULLABLE"])) == 1)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Ermittelt den Primary-Key einer Tabelle.
            /// </summary>
            private string GetPKey()
            {
                // sp_fkeys is called with this table as the referenced table. The first row's
                // PKCOLUMN_NAME is the key column other tables point at. Without any referencing
                // table the result is null and no dependents are collected.
                DataTable primaryKeyColumns = new DataTable();
                string sql = "EXEC sp_fkeys @pkTable_name = N'" + ForeignTabName + "'";

                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sql))
                {
                    da.Fill(primaryKeyColumns);
                }

                if (primaryKeyColumns.Rows.Count > 0)
                {
                    return primaryKeyColumns.Rows[0]["PKCOLUMN_NAME"].ToString();
                }
                return null;
            }
            /// <summary>
            /// Chooses the blocking rule by the referencing table. Unlisted tables never block.
            /// </summary>
            private bool IsSpezialDeletable()
            {
                switch (ForeignTabName)
                {
                    // Sub-orders of an order may be deleted with it. Any other owner is blocked by
                    // a referencing order row.
                    case "GBAuftrag":
                        if (parent.ElementTyp == "Auftrag")
                        {
                            return true;
                        }
                        else
                        {
                            return IsXxxDeletable();
                        }
                    case "GBMitarbeiter":
                    case "GBBenutzer":
                    case "GBFirma":
                        return IsXxxDeletable();

                    case "GBGemarkungAdresse":
                        if (parent.ElementTyp == "Gemarkung")
                        {
                            return true;
                        }
                        else
                        {
                            return IsXxxDeletable();
                        }
                    case "GBVorgang":
                        return IsVorgangDeletable();
                    case "GBTagezeile":
                        return IsTageszeileDeletable();
                    case "GBBuchung":
                        return IsBuchungDeletable();
                    case "GBRechnung":
                        return IsRechnungDeletable();
                    case "GBAuftragGemarkung":
                        return IsGemarkungDeletable();
                    default:
                        return true;
                }
            }
            /// <summary>
            /// "standard" (generische) Prüfung, ob ein Datensatz der abhängigen Relation vorhanden ist
            /// </summary>
            private bool IsXxxDeletable()
            {
                // Any referencing row blocks, and the count becomes the blocking number.
                string select = "Select count(*) from " + ForeignTabName + " where " + ForeignColName + "=" + ElementID.ToString();
                undeletableCount = (int)GBDB.Instance.CreateCommand(select).ExecuteScalar();
                return undeletableCount == 0;//Löschfähigkeit anhand 'Datensatzanzahl = 0' prüfen
            }

            /// <summary>
            /// An invoice blocks while its Datum plus RechnungsAufbewahrungsfrist years lies after
            /// the current time converted to Central European time.
            /// </summary>
            private bool IsRechnungDeletable()
            {
                // Rechnungen innerhalb der Aufbewahrungsfrist verhindern das Löschen
                string select = string.Format("Select count(*) from {0} where dateadd(yy," + GEObüroMain.GBEinstellungen.RechnungsAufbewahrungsfrist.ToString() + ",Datum)>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and {1}={2}", ForeignTabName, ForeignColName, ElementID);

                undeletableCount = (int)GBDB.Instance.CreateCommand(select).ExecuteScalar();
                return undeletableCount == 0;
            }

            /// <summary>
            /// Links through #Auftrag never block. Other columns block when any row exists.
            /// </summary>
            private bool IsGemarkungDeletable()
            {
                if (ForeignColName == "#Auftrag")
                {
                    return true;
                }
                else
                {
                    string select = string.Format("Select count(*) from {0} where {1} = {2}", ForeignTabName, ForeignColName, ElementID);
                    undeletableCount = (int)GBDB.Instance.CreateCommand(select).ExecuteScalar();
                    return undeletableCount == 0;
                }
            }
            /// <summary>
            /// Only rows with Vorgangsart from 2 to 9 are counted.
            /// </summary>
            private bool IsVorgangDeletable()
            {
                string select = "Select count(*) from GBVorgang where #Vorgangsart>1 and #Vorgangsart<10 and " + ForeignColName + " = " + ElementID.ToString();
                // For addresses every such row blocks. For other references only rows with a Frist
                // and no Ende block.
                if (ForeignColName != "#Adresse")
                {
                    select += " and Frist is not null and Ende is null";
                }
                undeletableCount = (int)GBDB.Instance.CreateCommand(select).ExecuteScalar();
                return undeletableCount == 0;
            }

            /// <summary>
            /// Unbilled rows that belong to an order block.
            /// </summary>
            private bool IsTageszeileDeletable()
            {
                string select = "Select count(*) from " + ForeignTabName + " where abgerechnet=0 and #Auftrag is not null and " + ForeignColName + "=" + ElementID.ToString();
                undeletableCount = (int)GBDB.Instance.CreateCommand(select).ExecuteScalar();
                return undeletableCount == 0;
            }

            /// <summary>
            /// Without the FIBU module and without an export format, bookings never block.
            /// Otherwise booked rows (buchen=1) do.
            /// </summary>
            private bool IsBuchungDeletable()
            {
                if (!GEObüroMain.LizenzManager.Module.BS_FIBU && GEObüroMain.GBEinstellungen.SFibuFormat == Contracts.SFibu.IO.SFIBUFormat.KeinExport)
                    return true;
                string select = "Select count(*) from " + ForeignTabName + " where buchen=1 and " + ForeignColName + " = " + ElementID.ToString();
                undeletableCount = (int)GBDB.Instance.CreateCommand(select).ExecuteScalar();
                return undeletableCount == 0;
            }

            /// <summary>
            /// Collects the key of every referencing row and checks each as its own DelObjekt. For
            /// the main-order column only sections are collected.
            /// </summary>
            private ArrayList GetAbhängigeObjekte()
            {
                ArrayList res = new ArrayList();

                string select = "Select " + pkey + " from " + ForeignTabName + " where " + ForeignColName + "=" + ElementID.ToString();

                if (ForeignColName == "#Auftrag#Hauptauftrag")
                {
                    select += " and Abschnitt is not null";
                }

                DataTable dependingObjects = new DataTable();
                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(select))
                {
                    da.Fill(dependingObjects);
                }
                // The element type is the table name with "GB" removed wherever it occurs.
                // Example: "GBAuftrag" gives "Auftrag".
                string elementTyp = ForeignTabName.Replace("GB", "");
                foreach (DataRow row in dependingObjects.Rows)
                {
                    int id = Convert.ToInt32(row[0]);
                    DelObjekt x = new DelObjekt(elementTyp, id);
                    // Null relations, which mean write-protected, or non-empty relations are kept.
                    // An object without relations is skipped, because DeleteMe removes its row
                    // anyway.
                    if (x.ForeignRelations == null || x.ForeignRelations.Count > 0)
                    {
                        res.Add(x);
                    }
                }
                return res;
            }
            /// <summary>
            /// Collects addresses linked only to this order. Each must not be dauernd, not linked
            /// to another order, not referenced by GBVorgang, and itself deletable.
            /// </summary>
            private ArrayList GetLöschbareAdressen()
            {
                ArrayList res = new ArrayList();
                string select = "Select a.#Adresse from "
                    + ForeignTabName + " a join GBAdresse on a.#Adresse=GBAdresse.ID left join "
                    + ForeignTabName + " b on b.#Adresse=GBAdresse.ID and b.#Auftrag!=" + ElementID.ToString()
                    + " left join GBVorgang v on v.#Adresse=GBAdresse.ID "

                    + " where dauernd=0 and b.#Adresse is null and v.#Adresse is null"

                    + " and a." + ForeignColName + "=" + ElementID.ToString();

                DataTable dependingObjects = new DataTable();
                using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(select))
                {
                    da.Fill(dependingObjects);
                }

                foreach (DataRow row in dependingObjects.Rows)
                {
                    int id = Convert.ToInt32(row[0]);
                    DelObjekt adresse = new DelObjekt("Adresse", id);
                    if (adresse.Deletable)
                        res.Add(adresse);
                }
                return res;
            }
            /// <summary>
            /// Dependents go first, then the rows are nulled or deleted. The returned text
            /// describes which of the two happened.
            /// </summary>
            public string Delete()
            {
                if (abhängigeObjekte != null)
                    foreach (DelObjekt x in abhängigeObjekte)
                    {
                        x.Delete();
                        Protokoll.AddRange(x.Protokoll);
                    }
                // Nullable references are cleared, so the referencing rows themselves remain.
                if (_nullable)
                {
                    NullMe();
                    return String.Format("{0} auf 'null' gesetzt!", ForeignTabName);
                }
                else
                {
                    DeleteMe();
                    return String.Format(ml.ml_string(1733, "{0} gelöscht!"), ForeignTabName);
                }
            }

            /// <summary>
            /// Deletes every row referencing the element in one statement and records it.
            /// </summary>
            private void DeleteMe()
            {
                string del = "delete from " + ForeignTabName + " where " + ForeignColName + " = " + ElementID.ToString();
                Protokoll.Add(del);
                GBDB.Instance.CreateCommand(del).ExecuteNonQuery();
            }

            /// <summary>
            /// Records the statement before running it, so Protokoll lists it even when execution
            /// throws.
            /// </summary>
            private void NullMe()
            {
                string del = "update " + ForeignTabName + " set " + ForeignColName + "=null where " + ForeignColName + "=" + ElementID.ToString();
                Protokoll.Add(del);
                GBDB.Instance.CreateCommand(del).ExecuteNonQuery();
            }

            /// <summary>
            /// Uses the table name without its first two characters and the blocking count, for
            /// example in the FormDelete dialog.
            /// </summary>
            public override string ToString()
            {
                return string.Format(ml.ml_string(1734, "{0} ({1} Elemente)"), ForeignTabName.Substring(2), undeletableCount);
            }

            #endregion
        }
    }
}
