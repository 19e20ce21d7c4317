/*
 * Shows a chosen billing module's articles and exports that module to an XML file, either whole or
 * limited to the checked articles. The lookup editor is filled from the repository adapter and
 * bound two-way to SelectedModul. Each change of its value reloads the repository's article data
 * for that module, and the checked list shows that data. The export button only suggests a file
 * name and opens the save dialog. The real export runs in the dialog's FileOk handler, which reads
 * the radio group, the checked IDs and the module ID, and passes them to a new
 * AbrechnungsmodulManager.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using Core.Components;

	internal class AbrechnungsmodulExport : DevExpress.XtraEditors.XtraUserControl, INotifyPropertyChanged
	{
		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
		private int selectedModul;
		private readonly IExecutor executor;
		private readonly IRepositoryItemAdapter repositoryAdapter;
		private readonly AbrechnungsmodulExportRepository repository;
		private readonly Lazy<IUserCommunicator> userCommunicator;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.GroupControl groupControlAbrechnungsmodul;
		private DevExpress.XtraEditors.GroupControl groupControlLeistungen;
		private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControlLeistungen;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
		private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControlAbrechnungsmodule;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.RadioGroup radioGroup1;
		private System.Windows.Forms.SaveFileDialog saveFileDialogAbrechnungsmodul;
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;

		public event PropertyChangedEventHandler PropertyChanged;

		public int SelectedModul
		{
			get => selectedModul;
			set
			{
				// Returning on an equal value keeps PropertyChanged from firing, so the binding
				// does not write the same value back into the editor.
				if (value == selectedModul) return;
				selectedModul = value;
				PropertyChanged.Raise(() => SelectedModul);
			}
		}

		public AbrechnungsmodulExport(AbrechnungsmodulExportRepository repository, IExecutor executor, IRepositoryItemAdapter adapter, Lazy<IUserCommunicator> userCommunicator)
		{
			this.userCommunicator = userCommunicator;
			this.repository = repository;
			this.executor = executor;
			this.repositoryAdapter = adapter;
			this.InitializeComponent();
			// In the designer the repository and adapter are not used, so only the layout is
			// built.
			if (!Designer.DesignMode)
			{
				// The data is loaded before SetDataSource reads repository.DataTable, so the list
				// has a table to bind to before any module is picked.
				this.repository.LoadArtikelDataByModulID(-1);
				this.CreateLookupEditor();
				this.SetDataSource();
				// This runs after CreateLookupEditor has attached the editor. The user's choices
				// set SelectedModul, and setting SelectedModul in code raises PropertyChanged so
				// the editor follows.
				this.editorWrapperControlAbrechnungsmodule.Edit.DataBindings.Add("EditValue", this, nameof(SelectedModul));
			}
		}

		private void SetDataSource()
		{
			this.checkedListBoxControlLeistungen.DataSource = repository.DataTable;
			// GetArtikelAuswahl casts each checked item to int, so the values in the ID column
			// must be ints.
			this.checkedListBoxControlLeistungen.ValueMember = "ID";
			this.checkedListBoxControlLeistungen.DisplayMember = "Name";
		}

		private void CreateLookupEditor()
		{
			// Attach comes first because Edit_EditValueChanged is hooked to the attached editor,
			// and LoadData then fills it.
			this.editorWrapperControlAbrechnungsmodule.Attach(this.repositoryAdapter, this.executor);
			editorWrapperControlAbrechnungsmodule.Edit.EditValueChanged += Edit_EditValueChanged;
			this.repositoryAdapter.LoadData();

			var property = editorWrapperControlAbrechnungsmodule.Edit.Properties;
			if (property is DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase lookupEdit)
			{
				// The user cannot clear the lookup, which GetModulId depends on because it casts
				// EditValue straight to int.
				lookupEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			}
		}

		private void Edit_EditValueChanged(object sender, EventArgs e)
		{
			var baseEdit = (BaseEdit)sender;
			// A null value skips the reload, and the list keeps showing the previous module's
			// data.
			var modulId = (int?)baseEdit.EditValue;
			if (modulId.HasValue)
				this.repository.LoadArtikelDataByModulID(modulId.Value);
		}

		private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The radio group's EditValue is a bool. True enables the list here and makes the
			// export use the checked IDs. False disables the list and exports without a filter.
			this.groupControlLeistungen.Enabled = (bool)radioGroup1.EditValue;
		}

		private void simpleButtonExport_Click(object sender, EventArgs e)
		{
			this.ExportToFile();
		}

		private int GetModulId()
		{
			// A module must be selected before the export button is used.
			return (int)editorWrapperControlAbrechnungsmodule.Edit.EditValue;
		}

		private void ExportToFile()
		{
			// The suggested name is the module's name with ".xml" added, for example "Modul A"
			// becomes "Modul A.xml".
			this.saveFileDialogAbrechnungsmodul.FileName = $"{GetSelectedModulname()}.xml";
			// The dialog's result is not checked here. Writing happens only in the FileOk handler,
			// which runs when the user confirms a file.
			this.saveFileDialogAbrechnungsmodul.ShowDialog();
		}

		private string GetSelectedModulname()
		{
			var modulId = GetModulId();
			return this.repository.GetModulName(modulId);
		}

		private void saveFileDialogAbrechnungsmodul_FileOk(object sender, CancelEventArgs e)
		{
			// e.Cancel is never set, so the dialog closes after the export. The log entry names
			// the module looked up again after writing.
			ExportToFile(this.saveFileDialogAbrechnungsmodul.FileName);
			var modulname = GetSelectedModulname();
			Logger.Info($"exportiert: {modulname}");
		}

		private void ExportToFile(string fileName)
		{
			// Null means no article filter. With the filter on and nothing checked, an empty array
			// is passed, not null.
			var ids = (bool)this.radioGroup1.EditValue ? GetArtikelAuswahl() : null;
			ExportToFile(fileName, ids);
		}

		private int[] GetArtikelAuswahl()
		{
			var checkedIds = new List<int>();
			for (int i = 0; i < this.checkedListBoxControlLeistungen.CheckedItems.Count; i++)
				checkedIds.Add((int)this.checkedListBoxControlLeistungen.CheckedItems[i]);

			return checkedIds.ToArray();
		}

		private void ExportToFile(string fileName, int[] ids)
		{
			var modulId = GetModulId(); ;
			// A new manager is created for every export and given the lazily created communicator.
			var manager = new AbrechnungsmodulManager(userCommunicator);
			manager.Export(modulId, fileName, ids);
		}

		private void simpleButtonCancel_Click(object sender, EventArgs e)
		{
			// The hosting form is hidden, not closed, so this control and its state remain.
			this.FindForm().Hide();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsmodulExport));
			this.groupControlAbrechnungsmodul = new DevExpress.XtraEditors.GroupControl();
			this.editorWrapperControlAbrechnungsmodule = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
			this.groupControlLeistungen = new DevExpress.XtraEditors.GroupControl();
			this.checkedListBoxControlLeistungen = new DevExpress.XtraEditors.CheckedListBoxControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
			this.saveFileDialogAbrechnungsmodul = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.groupControlAbrechnungsmodul)).BeginInit();
			this.groupControlAbrechnungsmodul.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControlLeistungen)).BeginInit();
			this.groupControlLeistungen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControlLeistungen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControlAbrechnungsmodul
			// 
			resources.ApplyResources(this.groupControlAbrechnungsmodul, "groupControlAbrechnungsmodul");
			this.groupControlAbrechnungsmodul.Controls.Add(this.editorWrapperControlAbrechnungsmodule);
			this.groupControlAbrechnungsmodul.Name = "groupControlAbrechnungsmodul";
			// 
			// editorWrapperControlAbrechnungsmodule
			// 
			resources.ApplyResources(this.editorWrapperControlAbrechnungsmodule, "editorWrapperControlAbrechnungsmodule");
			this.editorWrapperControlAbrechnungsmodule.IsExecutable = false;
			this.editorWrapperControlAbrechnungsmodule.Name = "editorWrapperControlAbrechnungsmodule";
			this.editorWrapperControlAbrechnungsmodule.ResolveName = "ModuleOhneLeistungsverzeichnisse";
			// 
			// groupControlLeistungen
			// 
			this.groupControlLeistungen.Controls.Add(this.checkedListBoxControlLeistungen);
			resources.ApplyResources(this.groupControlLeistungen, "groupControlLeistungen");
			this.groupControlLeistungen.Name = "groupControlLeistungen";
			// 
			// checkedListBoxControlLeistungen
			// 
			this.checkedListBoxControlLeistungen.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBoxControlLeistungen, "checkedListBoxControlLeistungen");
			this.checkedListBoxControlLeistungen.Name = "checkedListBoxControlLeistungen";
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.simpleButtonCancel);
			this.panelControl1.Controls.Add(this.simpleButtonExport);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// simpleButtonCancel
			// 
			resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
			// 
			// simpleButtonExport
			// 
			resources.ApplyResources(this.simpleButtonExport, "simpleButtonExport");
			this.simpleButtonExport.Name = "simpleButtonExport";
			this.simpleButtonExport.Click += new System.EventHandler(this.simpleButtonExport_Click);
			// 
			// groupControl1
			// 
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Controls.Add(this.radioGroup1);
			this.groupControl1.Name = "groupControl1";
			// 
			// radioGroup1
			// 
			resources.ApplyResources(this.radioGroup1, "radioGroup1");
			this.radioGroup1.Name = "radioGroup1";
			this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3"))});
			this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
			// 
			// saveFileDialogAbrechnungsmodul
			// 
			this.saveFileDialogAbrechnungsmodul.DefaultExt = "xml";
			resources.ApplyResources(this.saveFileDialogAbrechnungsmodul, "saveFileDialogAbrechnungsmodul");
			this.saveFileDialogAbrechnungsmodul.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialogAbrechnungsmodul_FileOk);
			// 
			// AbrechnungsmodulExport
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControlLeistungen);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.groupControlAbrechnungsmodul);
			this.Name = "AbrechnungsmodulExport";
			((System.ComponentModel.ISupportInitialize)(this.groupControlAbrechnungsmodul)).EndInit();
			this.groupControlAbrechnungsmodul.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControlLeistungen)).EndInit();
			this.groupControlLeistungen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControlLeistungen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
