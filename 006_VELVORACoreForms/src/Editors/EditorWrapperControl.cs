/*
 * Wraps a single DevExpress editor that is created at run time from an IRepositoryItemAdapter, so
 * the control can be placed and configured before its real editor exists. Attach builds the
 * editor, copies the repository item's settings into it, hooks size, value and popup events, and
 * lets the adapter configure and initialize it for ResolveName and TabellenName. Until Attach
 * runs, ReadOnly and EditValue are kept in private fields and are applied to the editor once it
 * exists. On each value change the loader's ID filter is set to the selected key, the model is
 * loaded, and the editor's appearance is updated. Opening a popup loads the model's data behind a
 * wait dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout.Customization;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using static VELVORA.Core.Forms.Views.WaitView;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// Beispiele: 
    /// * Einfache Tabelle: ResolveName = FirmaID
    /// * Komplexere Listen mit Join: ResolveName = ArtikelBasisName
    /// </summary>
    public partial class EditorWrapperControl : XtraUserControl, IToolTipData
    {
        /// <summary>
        /// Standardmäßig kann in einem RepositruyItem mit NullText = "Filter" auf "Filtern" oder "Entfernen" geklickt werden. 
        /// Beim Button Click wird der Text NageszeitSucheText aus dem RepositruyItem zurückgesetzt.
        /// Bei Click wohin anders sollte dieser Text zurückbleiben. 
        /// Solange man Nicht auf een andere NullText Feld klickt. 
        /// Denn da soll weiterhin "Filtern/Entfernen" stehen.
        /// </summary>
        public static bool NavigatorFilterClearOnClick = true;

        /// <summary>
        /// Keeps ReadOnly until Attach creates Edit; afterwards the editor's own property is used.
        /// </summary>
        private bool readOnly;
        private IExecutor executor;
        private IRepositoryItemAdapter adapter;
        /// <summary>
        /// Holds a value assigned before Attach; Attach moves it into Edit and resets it to null.
        /// </summary>
        private object editValue = null;
        private string resolveName;

        /// <summary>
        /// Das Edit Control. 
        /// </summary>
        public BaseEdit Edit { get; private set; }

        /// <summary>
        /// TableName
        /// </summary>
        [DefaultValue(null)]
        public string ResolveName
        {
            get { return resolveName; }
            set
            {
                // TabellenName is derived only when it is still null, so a name set earlier is
                // kept; the first ResolveName assigned decides the derived name, and later
                // assignments do not change it.
                resolveName = value;
                if (System.Windows.Forms.Designer.DesignMode) { return; }
                if (TabellenName == null)
                {
                    TabellenName = DefaultRepositoryItemAdapter.ResolveTabellenName(value);
                }
            }
        }

        /// <summary>
        /// Der Tablen Name der im Command Komplexer Listen überschrieben werden kann.
        /// </summary>
        [DefaultValue(null)]
        public string TabellenName { get; set; }

        /// <summary>
        /// isReadOnly
        /// </summary>
        [DefaultValue(false)]
        public new bool ReadOnly
        {
            // Once an editor exists, its properties are the source of truth, not the field.
            get
            {
                if (Edit != null)
                {
                    return Edit.Properties.ReadOnly;
                }
                return readOnly;
            }
            set
            {
                readOnly = value;
                if (Edit != null)
                {
                    Edit.Properties.ReadOnly = value;
                }
            }
        }

        [DefaultValue(true)]
        public bool IsExecutable { get; set; } = true;

        [DefaultValue(true)]
        public bool ActiveFilter { get; set; } = true;

        /// <summary>
        /// When false, the ID filter is only changed if the query already has a Where or Joins part
        /// (see LoadEditControl).
        /// </summary>
        public bool SetIdFilterOnLoad { get; set; } = true;

        public EditorWrapperControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Baut eine Edit in das Control
        /// </summary>
        /// <param name="adapter"></param>
        /// <param name="executor"></param>
        public void Attach(IRepositoryItemAdapter adapter, IExecutor executor = null)
        {
            this.executor = executor;
            this.adapter = adapter;
            RepositoryItem item = CreateRepositoryItem(adapter);
            // CreateEditor gives a fresh editor whose properties are then filled from the template
            // item through Assign.
            Edit = item.CreateEditor();
            Edit.Properties.Assign(item);

            Edit.Dock = DockStyle.Top;
            // InitEdit needs Edit to exist; it applies the stored ReadOnly and Enabled state to
            // the new editor.
            InitEdit();

            
            // Any earlier editor is removed, so calling Attach again swaps in the new editor.
            Controls.Clear();
            Controls.Add(Edit);
            Edit.SizeChanged += Edit_SizeChanged;

            Edit.EditValueChanged += Edit_EditValueChanged;
            

            // From here on, item is the live editor's own properties, not the template, so the
            // hooks below act on the shown editor.
            item = Edit.Properties;
            if (item is RepositoryItemPopupBase)
            {
                ((RepositoryItemPopupBase)item).QueryPopUp += item_Popup;
            }
            // TabellenName takes priority over ResolveName as the name passed to the double-click
            // initializer.
            if (IsExecutable && this.executor != null && item is RepositoryItemPopupBase)
            {
                // Only popup editors are executed by double click; other items skip this step.
                new ExecuteByDoubleClickOnRepositoryItemInitializer((RepositoryItemPopupBase)item, this.executor, TabellenName ?? ResolveName);
            }
            
            // The configurator is set up for the wrapper before the adapter initializes the editor
            // properties with both names.
            this.adapter.GetConfigurator(resolveName).ConfigureForEditorWrapperControl();
            this.adapter.Initialize(item, ResolveName, TabellenName);

            this.SetSize(Edit);
            // Removing the handler first keeps repeated Attach calls from subscribing it twice.
            this.SizeChanged -= EditorWrapperControl_SizeChanged;
            this.SizeChanged += EditorWrapperControl_SizeChanged;

            // A value buffered before Attach is applied only now, after the adapter has
            // initialized the editor.
            if (this.editValue != null)
            {
                this.Edit.EditValue = this.editValue;
                this.editValue = null;
            }

            EditorCreated?.Invoke(Edit);
        }


        public event Action<BaseEdit> EditorCreated;
                        

        /// <summary>
        /// Calls the adapter factory to create the repository item for this editor wrapper control.
        /// </summary>
        /// <param name="adapter"></param>
        /// <returns></returns>
        private RepositoryItem CreateRepositoryItem(IRepositoryItemAdapter adapter)
        {
            return adapter.Factory.CreateRepositoryItem(ResolveName, null);
        }
        
        public FilterModel GetFilterModel()
        {
            // Returns null when the loader's model is not a FilterModel; LoadEditControl then does
            // nothing.
            return adapter.GetLoader(ResolveName).Model as FilterModel;
        }
        

        public bool IsIdLoaded(object id)
        {
            // Only grid lookups can be asked for a row by key; every other editor reports false.
            if (!(Edit is GridLookUpEditBase))
            {
                return false;
            }

            return ((GridLookUpEditBase) Edit).Properties.GetRowByKeyValue(id) != null;
        }

        /// <summary>
        /// Ladet das Model neu.
        /// </summary>
        /// <param name="id"></param>
        public void ReloadData(int id)
        {
            // The int overload always forces a reload, even when no value is set.
            this.ReloadData(id.ToString(), true);
        }

        public void ReloadData(string id = null, bool force = false)
        {
            // Without force, a wrapper with no value and no id skips the load.
            if (!force && EditValue == null && string.IsNullOrEmpty(id))
            {
                return;
            }

            // An explicit id wins over the current value, e.g. ReloadData("5") loads with "5" even
            // if EditValue is 3.
            string idIndex = id ?? EditValue?.ToString();
            AutoGridColumnManager.LoadAllData(adapter, ResolveName, idIndex);
        }

        /// <summary>
        /// Wird ausgelöst, wenn sich das EditValue geändert hat.
        /// </summary>
        public event EventHandler EditValueChanged;

        [DefaultValue(null)]
        public object ForceEditValue
        {
            get { return forceEditValue; }
            set
            {
                forceEditValue = value;
                EditValue = value;
            }
        }
        private object forceEditValue = null;

        /// <summary>
        /// EditValue
        /// </summary>
        [DefaultValue(null)]
        public object EditValue
        {
            get
            {
                // Before Attach this returns the buffered value.
                return Edit?.EditValue ?? editValue;
            }
            set
            {
                if (ForceEditValue != null)
                {
                    value = ForceEditValue;
                }
                // When an editor exists, the assignment can also raise EditValueChanged through
                // Edit_EditValueChanged.
                if (Edit != null)
                {
                    Edit.EditValue = value;
                    editValue = null;
                }
                else
                {
                    editValue = value;
                }
                OnEditValueChanged();
            }
        }

        private void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
        
        private void Edit_EditValueChanged(object sender, EventArgs e)
        {
            BaseEdit edit = (BaseEdit)sender;
            object value = edit.EditValue;
            string valueString = value?.ToString();

            LoadEditControl(edit, value, valueString);

            OnEditValueChanged();
        }

        /// <summary>
        /// The ID filter is kept at a single entry: e.g. value 42 with filter ["7"] becomes ["42"];
        /// an empty value clears the filter and, with ActiveFilter set, leaves only "-1".
        /// </summary>
        private void LoadEditControl(BaseEdit edit, object value, string valueString)
        {
            FilterModel loader = GetFilterModel();
            if (loader != null)
            {

                if (SetIdFilterOnLoad || ExistsFilterForNavigatorQuery(loader.QueryBuilder.Query))
                {
                    string stringValue = value?.ToString();
                    if (string.IsNullOrEmpty(valueString) || string.IsNullOrWhiteSpace(stringValue))
                    {
                        loader.QueryBuilder.IDFilter.Clear();
                        if (ActiveFilter)
                        {
                            loader.QueryBuilder.IDFilter.Add("-1");
                        }
                    }
                    else if (!loader.QueryBuilder.IDFilter.Contains(stringValue))
                    {
                        loader.QueryBuilder.IDFilter.Clear();
                        loader.QueryBuilder.IDFilter.Add(stringValue);
                    }
                }

                // The model's own ActiveFilter decides whether to load; this control's
                // ActiveFilter is passed as the argument.
                if (loader.ActiveFilter)
                {
                    loader.Load(ActiveFilter);
                }

                // Appearance is taken from the configurator for the new value and the editor is
                // redrawn.
                IRepositoryItemConfigurator configurator = GetConfigurator();

                SetAppearance(edit, value, configurator);
            }
        }

        private bool ExistsFilterForNavigatorQuery(ILoaderQuery query)
        {
            return !string.IsNullOrWhiteSpace(query.Where) || !string.IsNullOrWhiteSpace(query.Joins);
        }

        private void SetAppearance(BaseEdit edit, object value, IRepositoryItemConfigurator config)
        {
            config.SetAppearanceByValue(edit.Properties, edit.Properties.Appearance, value);
            edit.Invalidate();
        }

        public IRepositoryItemConfigurator GetConfigurator()
        {
            return adapter.GetConfigurator(ResolveName);
        }

        public IRepositoryItemLoader GetLoader()
        {
            return adapter.GetLoader(ResolveName);
        }

        /// <summary>
        /// Reapplies state that may have been set before the editor existed.
        /// </summary>
        private void InitEdit()
        {
            this.ReadOnly = readOnly;
            this.Edit.Enabled = this.Enabled;

            var edit = this.Edit.Properties as RepositoryItemPopupBase;
            if (edit != null)
            {
                // The flag is passed as a delegate, so changes to the static field take effect on
                // later clicks.
                new ClearFindTextByClick(edit, () => NavigatorFilterClearOnClick);
            }

            // Keeps the editor's Enabled state in line with the wrapper's.
            this.EnabledChanged += (_, __) => this.Edit.Enabled = this.Enabled;
        }
        
        private void EditorWrapperControl_SizeChanged(object sender, EventArgs e)
        {
            SetSize(Edit);
        }

        /// <summary>
        /// Pins the wrapper's height to the editor's height by setting maximum, size and minimum
        /// together; the width stays free. With no control the height is 14. Example: an editor 22
        /// px high gives maximum, size and minimum height 22.
        /// </summary>
        private void SetSize(Control control)
        {
            int width = this.Size.Width;
            int height = control?.Size.Height ?? 14;
            MaximumSize = new Size(MaximumSize.Width, height);
            Size = new Size(width, height);
            MinimumSize = new Size(MinimumSize.Width, height);

            control?.Invalidate();
        }
        private void Edit_SizeChanged(object sender, EventArgs e)
        {
            SetSize((Control)sender);
        }

        private void item_Popup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A read-only wrapper never opens its popup, and a cancel set by another handler is
            // kept.
            e.Cancel = e.Cancel || ReadOnly;

            if (e.Cancel)
            {
                return;
            }

            IRepositoryItemLoader loader = this.GetLoader();
            TryLoadAllData(loader);
        }

        /// <summary>
        /// A loader without a model loads nothing; the finally block hides the wait dialog even if
        /// loading throws.
        /// </summary>
        private void TryLoadAllData(IRepositoryItemLoader loader)
        {
            if (loader.Model == null)
            {
                return;
            }

            try
            {
                WaitController.Show("Lade Daten...", "Bitte warten", null);
                LoadAllData(loader);
            }
            finally
            {
                WaitController.Hide();
            }
        }
        private void LoadAllData(IRepositoryItemLoader loader)
        {
            loader.Model.Load();
        }

        public string GetToolTipText(Point pt)
        {
            // The tooltip source is looked up by TabellenName.
            var toolTipText = this.adapter.GetToolTipText(this.TabellenName);
            return GetToolTipText(toolTipText);
        }

        /// <summary>
        /// Returns null unless there is a text source and the editor holds a non-blank value.
        /// </summary>
        private string GetToolTipText(IToolTipText toolTipText)
        {
            if (toolTipText == null)
            {
                return null;
            }
            if (this.Edit.EditValue == null)
            {
                return null;
            }
            if (String.IsNullOrWhiteSpace(this.Edit.EditValue.ToString()))
            {
                return null;
            }
            return toolTipText.GetText(this.Edit.EditValue);
        }

        /// <summary>
        /// Always reports an empty size to the tooltip caller.
        /// </summary>
        public Size GetSize(Point pt)
        {
            return new Size(0, 0);
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the reference to the editor before the container and base class are disposed.
            this.Edit = null;
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
