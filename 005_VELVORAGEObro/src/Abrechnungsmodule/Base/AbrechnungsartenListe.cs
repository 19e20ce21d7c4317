/*
 * A WinForms grid control shows the line items of one billing record, loaded from
 * GBRechnungsdatenArtikelstamm joined with GBArtikelstamm, and lets the user edit, indent,
 * reorder, delete and insert them. The shared AbrechnungsHelper owns the grid's display table and
 * BerechnungsList. The control forwards every edit to it and then calls Rebuild. Its BeforeRebuild
 * and AfterRebuild events let the control save and restore the current row and the changed flag
 * around each rebuild. SetSelect must run while Active to load a record; SaveChanges(int) then
 * writes the items and the Nebenkosten and Stunden links inside one database transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Abrechnungsmodule.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.Core;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.Core.Security;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public partial class AbrechnungsartenListe : GBBasisListe, IHelpAnchor, HelpInfo
	{
		/// <summary>
		/// Changed flag returned by HasChanges. SetChanged sets it only while Active, row moves set
		/// it directly, and loading, both SaveChanges overloads and Reset clear it. It is saved
		/// before and restored after each helper rebuild.
		/// </summary>
		private bool abrechnungsartenChanged;
		private UstAbrechnung ustAbrechnung;
		/// <summary>
		/// Cache for AbrechnungsmodulParent; it is filled on the first access and reused after
		/// that.
		/// </summary>
		private GBAbrechnungsmodule abrechnungsmodulParent;
		/// <summary>
		/// RowSelected and AbrechnungSelected are raised with the calculation object as sender, not
		/// this control; AufteilungSelected and RabattSelected pass this control.
		/// </summary>
		public event EventHandler RowSelected;
		public event EventHandler AbrechnungSelected;
		public event EventHandler AufteilungSelected;
		public event EventHandler RabattSelected;
		/// <summary>
		/// Holds the display table and BerechnungsList that every method here works on. Dispose
		/// unsubscribes from it, disposes it and sets the field to null.
		/// </summary>
		public AbrechnungsHelper AbrechnungsHelper = new AbrechnungsHelper();
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem detailsToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem löschenToolStripMenuItem;
		private ToolStripMenuItem artikelstammÖffnenToolStripMenuItem;
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem aufteilungToolStripMenuItem;
		private ToolStripMenuItem zwischensummeEinfügenToolStripMenuItem;
		private ToolStripMenuItem detailsRabattToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem artikelkontoÄndernToolStripMenuItem;
		private ToolStripMenuItem nebenkostenZuordnenToolStripMenuItem;
		private ToolStripMenuItem stundenZuordnenToolStripMenuItem;
		private ToolStripMenuItem positionToolStripMenuItem;
		private ToolStripMenuItem nebenkostenErfassenToolStripMenuItem;
		private ToolStripMenuItem stundenErfassenToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem2;

		/// <summary>
		/// While false, SetSelect loads nothing, SetChanged ignores changes, and BeforeRebuild sets
		/// Cancel on the helper's rebuild.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(false)]
		public bool Active { get; set; }

		/// <summary>
		/// Snapshot fields: BeforeRebuild writes them and AfterRebuild reads them back.
		/// </summary>
		private bool currentChangedState;
		int currentRowBeforeRebuild = -1;
		AbrechnungsartBerechnung currentAbrechnungsartBerechnungBeforeRebuild;

		[Browsable(false)]
		private UstAbrechnung UstAbrechnung
		{
			get { return ustAbrechnung; }
			set { ustAbrechnung = value; }
		}
		/// <summary>
		/// Column list shared by SetSelect and LoadBerechnungenFromAnsatz, which append their own
		/// FROM, WHERE and ORDER BY. The two XmlDaten.value calls take the first GUID and
		/// FormatGUID elements found anywhere in the XML and return them as the uniqueidentifier
		/// columns ArtikelGuid and FormatGuid.
		/// </summary>
		static readonly string selectBase = @"
SELECT
	GBRechnungsdatenArtikelstamm.*,
	GBArtikelstamm.#Rechnungsmodul,
	GBArtikelstamm.Guid,
	XmlDaten.value('(//GUID)[1]','uniqueidentifier') ArtikelGuid,
	XmlDaten.value('(//FormatGUID)[1]','uniqueidentifier') FormatGuid
";
		
		/// <summary>
		/// Returns the helper's rebuilt display table, not ds.Tables[0], which SetSelect fills.
		/// </summary>
		[Browsable(false)]
		public DataTable DataTable
		{
			get { return this.AbrechnungsHelper.TableAbrechnungsarten; }
		}

		protected GBAbrechnungsmodule AbrechnungsmodulParent
		{
			get
			{
				// Walks up the Parent chain once, stopping at the first GBAbrechnungsmodule
				// ancestor, and keeps the result for later calls.
				if (abrechnungsmodulParent == null)
				{
					Control ctrl = this;
					while (!(ctrl is GBAbrechnungsmodule) && ctrl.Parent != null)
					{
						ctrl = ctrl.Parent;
					}
					abrechnungsmodulParent = (GBAbrechnungsmodule)ctrl;
				}
				return abrechnungsmodulParent;
			}
		}

		[Browsable(false)]
		public AbrechnungsartBerechnung SelectedAbrechnung
		{
			get
			{
				// Indexes through the currency manager's DataView, so CurrentRowIndex counts rows
				// in view order. The result comes from the _AusgabeBerechnung column.
				DataView dataView = DataGrid.CurrencyManager.List as DataView;
				if (DataGrid.CurrentRowIndex > -1)
				{
					return dataView[DataGrid.CurrentRowIndex].Row["_AusgabeBerechnung"] as AbrechnungsartBerechnung;
				}
				return null;
			}
		}

		[Browsable(false)]
		public AbrechnungsartBerechnung[] SelectedBerechnungen
		{
			get
			{
				// Unlike SelectedAbrechnung, this reads _AbrechnungsartBerechnung and skips rows
				// where that column holds no calculation. With no usable row it returns an empty
				// array, not null.
				DataRow[] dataRows = DataGrid.SelectedRows;
				List<AbrechnungsartBerechnung> berechnungen = new List<AbrechnungsartBerechnung>();
				foreach (DataRow row in dataRows)
				{
					AbrechnungsartBerechnung berechnung = row["_AbrechnungsartBerechnung"] as AbrechnungsartBerechnung;
					if (berechnung != null)
					{
						berechnungen.Add(berechnung);
					}
				}
				return berechnungen.ToArray();
			}
		}

		public AbrechnungsartenListe()
			: base()
		{
			// InitializeComponent must run first so the menu items passed to the initializers
			// below already exist. Design mode returns before any data wiring.
			InitializeComponent();
			if (Designer.DesignMode) { return; } // VS Designer
			MappingHeaderTextHash.Add("POSITION", ml.ml_string(47,"Position"));
			MappingHeaderTextHash.Add("RABATTAUSGABE", ml.ml_string(1811,"Rabattausgabe"));

			// Adding, sorting and deleting directly in the grid are switched off. Rows change only
			// through the helper, the context menu and the CustomDeleteRows handler.
			allowResetDataSource = false;
			Grid.AllowNew = false;
			Grid.AllowSorting = false;
			Grid.AllowDelete = false;

			Grid.MouseClick += new MouseEventHandler(Grid_MouseClick);

			summenNullText = "";

			// These five subscriptions must match the five removals in Dispose.
			AbrechnungsHelper.BeforeRebuild += new EventHandler<System.ComponentModel.CancelEventArgs>(abrechnungsHelper_BeforeRebuild);
			AbrechnungsHelper.AfterRebuild += new EventHandler<EventArgs>(abrechnungsHelper_AfterRebuild);
			AbrechnungsHelper.AddedBerechnung += new EventHandler(AbrechnungsHelper_ChangedBerechnung);
			AbrechnungsHelper.RemovedBerechnung += new EventHandler(AbrechnungsHelper_ChangedBerechnung);
			AbrechnungsHelper.ReplacedBerechnung += new EventHandler(AbrechnungsHelper_ChangedBerechnung);
			
			// Both initializers get a lambda that ignores its row argument and returns the grid's
			// current selection.
			new StundenTableHelperFormInitializer(this, stundenZuordnenToolStripMenuItem, AbrechnungsHelper.StundenTableHelper, (row) => { return this.SelectedAbrechnung; }, AbrechnungsHelper);
			new NebenkostenTableHelperFormInitializer(this, nebenkostenZuordnenToolStripMenuItem, AbrechnungsHelper.NebenkostenTableHelper, (row) => { return this.SelectedAbrechnung; }, AbrechnungsHelper);

			new AuftragsdatenErfassenInitializer(nebenkostenErfassenToolStripMenuItem, ml.ml_string(33, "Nebenkosten"));
			new AuftragsdatenErfassenInitializer(stundenErfassenToolStripMenuItem, ml.ml_string(153, "Stunden"));

			new AbrechnungsEigenschaftInitializer(this, artikelkontoÄndernToolStripMenuItem, AbrechnungsHelper.NebenkostenTableHelper, AbrechnungsHelper.StundenTableHelper, () => { return (AufteilbareBerechnung)this.SelectedAbrechnung; }, AbrechnungsHelper);

			// The Tag initializer is given GetSelectedRow. GetContextMenuRow later reads the row
			// back from the strip's Tag for the policies.
			new ContextMenuTagInitializer(contextMenuStrip1, GetSelectedRow);
			
			new ContextMenuPositionByKeyInitializer(contextMenuStrip1, DataGrid);
			new ContextMenuPolicyInitializer(contextMenuStrip1, GetPolicies());
			new AbrechnungsPositionMenuItemsInitializer(contextMenuStrip1, this.positionToolStripMenuItem, this.AbrechnungsHelper, this);

			// Runs after the designer items and the initializers, so the copy and paste buttons
			// sit at the end of the menu behind their own separator.
			this.AddClipboardToolStrips();
		}

		private void AddClipboardToolStrips()
		{
			this.contextMenuStrip1.Items.Add(new ToolStripSeparator());

			ToolStripButton kopieren = new ToolStripButton();
			kopieren.Text = ClipboardCopy.Text;
			kopieren.Image = ClipboardCopy.Icon;
			kopieren.Click += (_, __) => this.OnKopieren();
			this.contextMenuStrip1.Items.Add(kopieren);

			ToolStripButton einfuegen = new ToolStripButton();
			einfuegen.Text = ClipboardPaste.Text;
			einfuegen.Image = ClipboardPaste.Icon;
			einfuegen.Click += (_, __) => this.OnEinfuegen();
			this.contextMenuStrip1.Items.Add(einfuegen);
		}

		private IPolicy<ToolStripMenuItem>[] GetPolicies()
		{
			Func<DataRow> get = () => GetContextMenuRow();
			// Besides the context row, the delete policy gets a test for a non-empty
			// multi-selection and a getter for the selected rows, matching the two paths in
			// löschenToolStripMenuItem_Click.
			DeleteBerechnungPolicy deleteBerechnungPolicy = new DeleteBerechnungPolicy(löschenToolStripMenuItem, AbrechnungsHelper, get, () => (SelectedBerechnungen != null && SelectedBerechnungen.Length > 0), () => getSelectedRows());

			return new IPolicy<ToolStripMenuItem>[]{
				deleteBerechnungPolicy,
				new AufteilbareBerechnungPolicy(aufteilungToolStripMenuItem, get),
				new RabattierbareBerechnungPolicy(detailsRabattToolStripMenuItem, get),
				new ZwischensummePolicy(zwischensummeEinfügenToolStripMenuItem, get),
				new NebenkostenPolicy(nebenkostenZuordnenToolStripMenuItem, get),
				new NebenkostenPolicy(nebenkostenErfassenToolStripMenuItem, get),
				new StundenPolicy(stundenZuordnenToolStripMenuItem, get),
				new StundenPolicy(stundenErfassenToolStripMenuItem, get),
				new EigenschaftenEditPolicy(artikelkontoÄndernToolStripMenuItem, get),
				new PositionsPolicy(positionToolStripMenuItem, get)
			};
		}

		private DataRow GetContextMenuRow()
		{
			// A null Tag yields null, because casting null to DataRow is allowed.
			return (DataRow)contextMenuStrip1.Tag;
		}

		private void AbrechnungsHelper_ChangedBerechnung(object sender, EventArgs e)
		{
			// Every add, remove or replace in the helper marks the list changed, subject to the
			// Active check in SetChanged.
			SetChanged();
		}

		void abrechnungsHelper_AfterRebuild(object sender, EventArgs e)
		{
			// Restoring the saved flag after the row undoes any SetChanged raised during the
			// rebuild, so a rebuild alone neither marks nor clears changes.
			DataGrid.CurrentRow = TryGetCurrentRow(currentAbrechnungsartBerechnungBeforeRebuild, currentRowBeforeRebuild);
			abrechnungsartenChanged = currentChangedState;
		}

		/// <summary>
		/// Finds the row that now holds the same calculation object, because a rebuild can shift
		/// rows. For example, an item that was at row 3 and moved to row 5 returns 5. If the item
		/// is gone, or berech is null, the old index is returned.
		/// </summary>
		private int TryGetCurrentRow(AbrechnungsartBerechnung berech, int defaultRowIndex)
		{
			if (berech != null)
			{
				for (int i = 0; i < DataGrid.Rows.Length; i++)
				{
					DataRowView data = DataGrid.DataView[i];
					if (data != null)
					{
						// The object cast makes this a reference comparison, not a value
						// comparison.
						if (data["_AbrechnungsartBerechnung"] == (object)berech)
						{
							return i;
						}
					}
				}
			}
			return defaultRowIndex;
		}

		void abrechnungsHelper_BeforeRebuild(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel is set when the control is inactive, but the snapshot below is still taken
			// either way.
			e.Cancel = !this.Active;
			this.currentChangedState = this.abrechnungsartenChanged;
			this.currentRowBeforeRebuild = DataGrid.CurrentRow;
			// With no valid current row the calculation snapshot is not overwritten, so it keeps
			// the value from an earlier rebuild.
			if (DataGrid.CurrentRowIndex >= 0 && DataGrid.CurrentRowIndex < DataGrid.Rows.Length)
			{
				currentAbrechnungsartBerechnungBeforeRebuild = this.SelectedAbrechnung;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}

				if (AbrechnungsHelper != null)
				{
					// Removing a new delegate instance works because delegates compare equal when
					// target and method match.
					AbrechnungsHelper.BeforeRebuild -= new EventHandler<System.ComponentModel.CancelEventArgs>(abrechnungsHelper_BeforeRebuild);
					AbrechnungsHelper.AfterRebuild -= new EventHandler<EventArgs>(abrechnungsHelper_AfterRebuild);
					AbrechnungsHelper.AddedBerechnung -= new EventHandler(AbrechnungsHelper_ChangedBerechnung);
					AbrechnungsHelper.RemovedBerechnung -= new EventHandler(AbrechnungsHelper_ChangedBerechnung);
					AbrechnungsHelper.ReplacedBerechnung -= new EventHandler(AbrechnungsHelper_ChangedBerechnung);
					AbrechnungsHelper.Dispose();
					AbrechnungsHelper = null;
				}

				// Disposes the adapter that SetSelect created last.
				if (da != null)
				{
					da.Dispose();
					da = null;
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsartenListe));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.detailsRabattToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aufteilungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.artikelstammÖffnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.positionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.artikelkontoÄndernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nebenkostenZuordnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nebenkostenErfassenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stundenZuordnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stundenErfassenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.zwischensummeEinfügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.löschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			this.GBControlConvertedLayout.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowRowMoving = true;
			this.Grid.AllowSorting = false;
			this.Grid.ContextMenuStrip = this.contextMenuStrip1;
			this.Grid.MultiSelect = false;
			this.Grid.DeletingRow += new VELVORA.Core.Forms.Controls.RowHandler(this.Grid_DeletingRow);
			this.Grid.CustomDeleteRows += new System.EventHandler<RowsEventArg>(this.Grid_DeleteRows);
			this.Grid.RowsMoving += new System.EventHandler<RowsMovingEventArg>(this.Grid_RowsMoving);
			this.Grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyUp);
			// 
			// GBControlConvertedLayout
			// 
			this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
			this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
			this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
			this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.detailsToolStripMenuItem,
            this.detailsRabattToolStripMenuItem,
            this.aufteilungToolStripMenuItem,
            this.artikelstammÖffnenToolStripMenuItem,
            this.toolStripSeparator1,
            this.positionToolStripMenuItem,
            this.artikelkontoÄndernToolStripMenuItem,
            this.nebenkostenZuordnenToolStripMenuItem,
            this.nebenkostenErfassenToolStripMenuItem,
            this.stundenZuordnenToolStripMenuItem,
            this.stundenErfassenToolStripMenuItem,
            this.toolStripMenuItem1,
            this.zwischensummeEinfügenToolStripMenuItem,
            this.toolStripMenuItem2,
            this.löschenToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// detailsToolStripMenuItem
			// 
			resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
			this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
			this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
			// 
			// detailsRabattToolStripMenuItem
			// 
			this.detailsRabattToolStripMenuItem.Name = "detailsRabattToolStripMenuItem";
			resources.ApplyResources(this.detailsRabattToolStripMenuItem, "detailsRabattToolStripMenuItem");
			this.detailsRabattToolStripMenuItem.Click += new System.EventHandler(this.detailsRabattToolStripMenuItem_Click);
			// 
			// aufteilungToolStripMenuItem
			// 
			this.aufteilungToolStripMenuItem.Name = "aufteilungToolStripMenuItem";
			resources.ApplyResources(this.aufteilungToolStripMenuItem, "aufteilungToolStripMenuItem");
			this.aufteilungToolStripMenuItem.Click += new System.EventHandler(this.aufteilungToolStripMenuItem_Click);
			// 
			// artikelstammÖffnenToolStripMenuItem
			// 
			this.artikelstammÖffnenToolStripMenuItem.Name = "artikelstammÖffnenToolStripMenuItem";
			resources.ApplyResources(this.artikelstammÖffnenToolStripMenuItem, "artikelstammÖffnenToolStripMenuItem");
			this.artikelstammÖffnenToolStripMenuItem.Click += new System.EventHandler(this.artikelstammÖffnenToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// positionToolStripMenuItem
			// 
			this.positionToolStripMenuItem.Name = "positionToolStripMenuItem";
			resources.ApplyResources(this.positionToolStripMenuItem, "positionToolStripMenuItem");
			// 
			// artikelkontoÄndernToolStripMenuItem
			// 
			this.artikelkontoÄndernToolStripMenuItem.Name = "artikelkontoÄndernToolStripMenuItem";
			resources.ApplyResources(this.artikelkontoÄndernToolStripMenuItem, "artikelkontoÄndernToolStripMenuItem");
			// 
			// nebenkostenZuordnenToolStripMenuItem
			// 
			this.nebenkostenZuordnenToolStripMenuItem.Name = "nebenkostenZuordnenToolStripMenuItem";
			resources.ApplyResources(this.nebenkostenZuordnenToolStripMenuItem, "nebenkostenZuordnenToolStripMenuItem");
			// 
			// nebenkostenErfassenToolStripMenuItem
			// 
			this.nebenkostenErfassenToolStripMenuItem.Name = "nebenkostenErfassenToolStripMenuItem";
			resources.ApplyResources(this.nebenkostenErfassenToolStripMenuItem, "nebenkostenErfassenToolStripMenuItem");
			// 
			// stundenZuordnenToolStripMenuItem
			// 
			this.stundenZuordnenToolStripMenuItem.Name = "stundenZuordnenToolStripMenuItem";
			resources.ApplyResources(this.stundenZuordnenToolStripMenuItem, "stundenZuordnenToolStripMenuItem");
			// 
			// stundenErfassenToolStripMenuItem
			// 
			this.stundenErfassenToolStripMenuItem.Name = "stundenErfassenToolStripMenuItem";
			resources.ApplyResources(this.stundenErfassenToolStripMenuItem, "stundenErfassenToolStripMenuItem");
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// zwischensummeEinfügenToolStripMenuItem
			// 
			this.zwischensummeEinfügenToolStripMenuItem.Name = "zwischensummeEinfügenToolStripMenuItem";
			resources.ApplyResources(this.zwischensummeEinfügenToolStripMenuItem, "zwischensummeEinfügenToolStripMenuItem");
			this.zwischensummeEinfügenToolStripMenuItem.Click += new System.EventHandler(this.zwischensummeEinfügenToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// löschenToolStripMenuItem
			// 
			this.löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
			resources.ApplyResources(this.löschenToolStripMenuItem, "löschenToolStripMenuItem");
			this.löschenToolStripMenuItem.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
			// 
			// AbrechnungsartenListe
			// 
			this.Name = "AbrechnungsartenListe";
			this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		public void SetChanged()
		{
			if (this.Active)
			{
				this.abrechnungsartenChanged = true;
			}
		}

		/// <summary>
		/// The helper takes the inverse of quiet. A non-quiet add also raises AbrechnungSelected
		/// with added set to true.
		/// </summary>
		public void AddAbrechnungsartBerechnung(AbrechnungsartBerechnung berechnung, bool quiet)
		{
			this.AbrechnungsHelper.AddAbrechnungsartBerechnung(berechnung, !quiet);
			if (!quiet)
			{
				this.OnAbrechnungSelected(berechnung, true);
			}
		}

		/// <summary>
		/// Batch add: no selection event is raised, and the display tables are refreshed once at
		/// the end.
		/// </summary>
		public void AddAbrechnungsartBerechnungen(AbrechnungsartBerechnung[] berechnungen)
		{
			this.AbrechnungsHelper.AddAbrechnungsartBerechnungen(berechnungen);
			this.refreshDisplayTables();
		}

		public void SaveChanges(int rechnungsdatenID)
		{
			GBDB.Instance.BeginTransaction();

			try
			{
				// The helper save runs first, because GetUpdateStatement below reads each
				// calculation's Row["ID"]. New rows carry a placeholder ID until the save replaces
				// it with the database value.
				AbrechnungsHelper.Save(this.ds.Tables[0], rechnungsdatenID);

				FindForm().Focus();
				saveChanges();

				WriteToDatabase("GBNebenkosten", GBAbrechnungsmodule.Instance.NebenkostenTable, rechnungsdatenID);

				// Stunden links are written only when the BSTAGE module is licensed.
				if (GEObüroMain.LizenzManager.Module.BSTAGE)
				{
					WriteToDatabase("GBTagezeile", GBAbrechnungsmodule.Instance.StundenTable, rechnungsdatenID);
				}

				GBDB.Instance.CommitTransaction();

				this.abrechnungsartenChanged = false;
			}
			catch (Exception ex)
			{
				ErrorMessage(ex.Message);
				if (ex.InnerException != null)
					ErrorMessage(ex.InnerException.Message);

				GBDB.Instance.RollbackTransaction();
			}
		}

		private void WriteToDatabase(string tabellenName, DataTable table, int rechnungsdatenId)
		{
			// Every row gets its own UPDATE, whatever its RowState. AcceptChanges runs only after
			// all of them succeed.
			foreach (DataRow row in table.Rows)
			{
				string updateStatement = GetUpdateStatement(tabellenName, row, rechnungsdatenId);
				GBDB.Instance.CreateCommand(updateStatement).ExecuteNonQuery();
			}
			table.AcceptChanges();
		}

		/// <summary>
		/// Builds one UPDATE per link row. Example: Tagezeile row 17 linked to a calculation whose
		/// row ID is 42 gives SET _RechnungsdatenArtikelstamm = 42, _AbrechnungsartGUID = '…' …
		/// WHERE updateTabelle.ID = 17. An unlinked row sets NULL and adds the condition
		/// #Rechnungsdaten = rechnungsdatenId on the joined table. That clears only links into this
		/// billing record; rows with no link join to NULL and are left unchanged.
		/// </summary>
		private string GetUpdateStatement(string tabellenName, DataRow row, int rechnungsdatenId)
		{
			string additionalDatabaseValues = string.Empty;

			if (tabellenName == "GBTagezeile")
			{
				// A non-Guid value, such as DBNull, becomes the SQL literal NULL.
				Guid? artikelGuid = row["_AbrechnungsartGUID"] is Guid ? ((Guid)row["_AbrechnungsartGUID"]) : (Guid?)null;
				string artikelGuidValue = artikelGuid != null ? string.Format("'{0}'", artikelGuid) : "NULL";
				additionalDatabaseValues = ", _AbrechnungsartGUID = " + artikelGuidValue;

				// Stellt sicher, dass auch ein gebuchter Arbeitsvorgang von einem Schulungsdatensatz erkannt wird
				row["_Master"] = row["_Master", DataRowVersion.Original];
			}

			AbrechnungsartBerechnung berechnung = row["_Berechnung"] as AbrechnungsartBerechnung;
			bool isBerechnung = berechnung != null;
			string rdaArtId = isBerechnung ? berechnung.Row["ID"].ToString() : "NULL";

			string update = @"update " + tabellenName + @" 
						SET _RechnungsdatenArtikelstamm = " + rdaArtId + @"
						" + additionalDatabaseValues + @"
						FROM " + tabellenName + @" updateTabelle
						LEFT OUTER JOIN GBRechnungsdatenArtikelstamm
						on GBRechnungsdatenArtikelstamm.ID = updateTabelle._RechnungsdatenArtikelstamm
						WHERE ";

			ConditionBuilder condition = new ConditionBuilder(string.Format("updateTabelle.ID = {0}", row["ID"]));
			if (isBerechnung == false)
			{
				condition.AddBedingung(string.Format("GBRechnungsdatenArtikelstamm.#Rechnungsdaten = {0}", rechnungsdatenId));
			}
			return update + condition.ToConditionWithAND();
		}


		/// <summary>
		/// Sum, group-sum and group-summary rows never move, and neither do the three fixed GUIDs
		/// below; every other calculation can be moved.
		/// </summary>
		private bool IsMoveableBerechnung(AbrechnungsartBerechnung berechnung)
		{
			if (!(berechnung is SummenBerechnung)
				&& !(berechnung is GruppenSummenBerechnung)
				&& !(berechnung is GruppenZusammenfassung))
			{
				switch (berechnung.GUID.ToString())
				{
					case "ad2a3a41-9f65-44b4-8acf-b31085efcf4b":
					case "f2c5cac4-a65d-4b79-b05f-4cb206df0cae":
					case "c8d24009-febd-4f6a-bcc3-66fe7b0fa671":
						break;
					default:
						return true;
				}
			}
			return false;
		}

		internal void FocusFirstWritableColumn()
		{
			this.Grid.FocusFirstWritableColumn();
			// Focus is set on the control after the grid has put its cursor on the column.
			this.Focus();
		}

		internal void FocusRow(AbrechnungsartBerechnung berechnung)
		{
			// An unknown calculation leaves the current row unchanged. DoEvents still runs so
			// pending grid messages are handled before returning.
			int? gridRowIndex = GetRowIndex(berechnung);
			if (gridRowIndex != null)
			{
				this.DataGrid.CurrentRow = gridRowIndex.Value;
			}
			Application.DoEvents();
		}

		public void CommitCurrentEdit()
		{
			this.Grid.EndCurrentEdit(false);
		}

		private int? GetRowIndex(AbrechnungsartBerechnung berechnung)
		{
			// Matches on Ident rather than object reference, reading _AusgabeBerechnung in view
			// order.
			for (int i = 0; i < this.DataGrid.DataView.Count; i++)
			{
				if (((AbrechnungsartBerechnung)this.DataGrid.DataView[i]["_AusgabeBerechnung"]).Ident == berechnung.Ident)
				{
					return i;
				}
			}
			return null;
		}

		protected void OnRowSelected(AbrechnungsartBerechnung berechnung)
		{
			// Not raised while BerechnungsList is empty.
			if (RowSelected != null && this.AbrechnungsHelper.BerechnungsList.Count > 0)
			{
				RowSelected(berechnung, EventArgs.Empty);
			}
		}

		public void OnAbrechnungSelected(AbrechnungsartBerechnung berechnung, bool added)
		{
			if (AbrechnungSelected != null && AbrechnungsHelper.BerechnungsList.Count > 0)
			{
				// The args carry the added flag and a fixed false.
				AbrechnungSelectedEventArgs args = new AbrechnungSelectedEventArgs(added, false);
				AbrechnungSelected(berechnung, args);
			}
		}

		protected virtual void OnAufteilungSelected()
		{
			EventHandler handler = AufteilungSelected;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnRabattSelected()
		{
			EventHandler handler = RabattSelected;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The grid is bound to the helper's table here, not in the constructor. The summary column
		/// is added first, and the click handlers are attached only outside design mode.
		/// </summary>
		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			if (!DesignMode)
			{
				createSummenColumn(AbrechnungsHelper.TableAbrechnungsarten);

				this.setDataSource(AbrechnungsHelper.TableAbrechnungsarten);
				this.Grid.DoubleClick += new System.EventHandler(this.Grid_DoubleClick);
				this.Grid.Click += new System.EventHandler(this.Grid_Click);

				this.AddHandCursorColumn("Aufteilung");
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Keys.LButton | Keys.Back combine to the value of Keys.Tab, so the second test
			// matches Shift+Tab.
			if (keyData == Keys.Tab || keyData == (Keys.LButton | Keys.Back | Keys.Shift))
			{
				// With an empty selection the key falls through to normal Tab navigation.
				// Otherwise it is consumed even if no row changes.
				DataRow[] selectedRows = Grid.SelectedRows;
				if (selectedRows.Length > 0)
				{
					bool changed = false;
					foreach (var dataRow in selectedRows)
					{
						// Tab raises Ebene by one; Shift+Tab lowers it but never below 0. At Ebene
						// 0, Shift+Tab keeps 0 yet still counts as a change and triggers the
						// rebuild.
						Abrechnungsart berechnung = dataRow["_AusgabeBerechnung"] as Abrechnungsart;
						if (berechnung != null)
						{
							if (keyData == (Keys.Tab))
							{
								berechnung.Ebene++;
							}
							else if (berechnung.Ebene > 0)
							{
								berechnung.Ebene--;
							}
							changed = true;
						}
					}
					if (changed)
					{
						// The helper recomputes from the new Ebene values before the list is
						// marked changed, the after-build event is raised and the control
						// repaints.
						AbrechnungsHelper.RebuildKapitel();
						this.SetChanged();
						AbrechnungsHelper.RaiseAfterBuild();
						this.Refresh();
					}
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Addnew()
		{
			// Adding a row here only marks the list changed; items are added through the helper.
			SetChanged();
		}

		public static string SelectBase
		{
			get { return selectBase; }
		}

		public override void SetSelect(SelectEventArgs e)
		{
			// Inactive controls keep their previous data.
			if (!this.Active)
			{
				return;
			}

			// The helper is reset and the job data tables are created before the fill, so
			// FillBerechnungsList starts from an empty state.
			AbrechnungsHelper.Reset();


			GBAbrechnungsmodule.Instance.CreateAuftragsDatenTables();

			string sql = @"
" + selectBase + @"
FROM GBRechnungsdatenArtikelstamm
INNER JOIN GBArtikelstamm ON GBArtikelstamm.ID=GBRechnungsdatenArtikelstamm.#Artikelstamm
WHERE #Rechnungsdaten=" + e.ElementId + @"
ORDER BY Sortierung;
";
			// Each call replaces the adapter and reuses the DataSet, clearing it instead of
			// creating a new one.
			if (da != null)
			{
				da.Dispose();
			}
			da = GBDB.Instance.CreateDataAdapter(sql);
			// AddWithKey brings in the primary key, so rows can be identified by ID.
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			if (this.ds == null)
			{
				this.ds = new DataSet();
			}
			else
			{
				this.ds.Clear();
			}

			da.Fill(ds);

			// The join is needed only for the fill. Afterwards the adapter's select text names the
			// base table alone.
			da.SelectCommand.CommandText = "SELECT * FROM GBRechnungsdatenArtikelstamm";

			DataTable table = ds.Tables[0];
			table.Columns["ID"].ReadOnly = false; // wird bei Save durch realen Wert aus der DB ersetzt
			// #Rechnungsmodul and GUID come from GBArtikelstamm through the join, so rows created
			// in the editor may leave them empty.
			table.Columns["#Rechnungsmodul"].AllowDBNull = true;
			table.Columns["GUID"].AllowDBNull = true;

			this._bm = this.BindingContext[table];

			// A false result means unlicensed items were dropped while filling. The user is told
			// that saving will remove them for good.
			if (!AbrechnungsHelper.FillBerechnungsList(table))
			{
				string message = ml.ml_string(12446, "Der Ansatz enthielt nicht lizenzierte Leistungen. Diese wurden nicht geladen und werden beim Speichern des Ansatzes entgültig entfernt.");
				this.ErrorMessage(message);
			}
			this.refreshDisplayTables();

			// Loading clears the flag that helper events may have set during the fill.
			this.abrechnungsartenChanged = false;
		}

		/// <summary>
		/// This is an iterator, so the query runs only when the result is enumerated, and again on
		/// every enumeration. It yields one new calculation per stored item of the given job and
		/// estimate, limited to licensed modules.
		/// </summary>
		public IEnumerable<AbrechnungsartBerechnung> LoadBerechnungenFromAnsatz(int auftrag, int ansatz)
		{
			// Joins the licensed class names for the IN list. For example, the names A and B give
			// in ('A','B').
			string hiddenGuids = string.Join("','", Abrechnungsmodul.GetLizensierteKlassennamen().ToArray());
            
			string sql = string.Format(@"
{0}
FROM GBRechnungsdatenArtikelstamm
INNER JOIN GBArtikelstamm 
  ON GBArtikelstamm.ID=GBRechnungsdatenArtikelstamm.#Artikelstamm 
INNER JOIN GBRechnungsmodul
	ON GBArtikelstamm.#Rechnungsmodul = GBRechnungsmodul.ID
INNER JOIN GBRechnungsdaten 
	on GBRechnungsdaten.ID = GBRechnungsdatenArtikelstamm.#Rechnungsdaten
where GBRechnungsdaten.Ansatznr = {1}
	AND GBRechnungsdaten.#Auftrag = {2}
	AND GBRechnungsmodul._Klassenname in ('{3}')
ORDER BY Sortierung;",
				AbrechnungsartenListe.selectBase,
				ansatz,
				auftrag, 
				hiddenGuids);

			DataTable table = new DataTable();

			using (var day = GBDB.Instance.CreateDataAdapter(sql))
			{
				day.Fill(table);
			}

			table.Columns["ID"].ReadOnly = false; // wird bei Save durch realen Wert aus der DB ersetzt
			table.Columns["#Rechnungsmodul"].AllowDBNull = true;
			table.Columns["GUID"].AllowDBNull = true;
			foreach (DataRow row in table.Rows)
			{
				yield return AbrechnungsHelper.CreateBerechnungBy(row);
			}
		}

		public override bool HasChanges()
		{
			// The base result is discarded; only this control's own flag counts.
			base.HasChanges();
			return this.abrechnungsartenChanged;
		}

		public override void SaveChanges()
		{
			// The parameterless override only clears the flag. Writing to the database happens in
			// SaveChanges(int).
			this.abrechnungsartenChanged = false;
		}

		public override void Reset()
		{
			this.abrechnungsartenChanged = false;
		}

		public override bool OnKopieren()
		{
			// Copying runs in the base and again in the parent module, and always reports true.
			base.OnKopieren();
			if (AbrechnungsmodulParent != null)
			{
				AbrechnungsmodulParent.OnKopieren();
			}
			return true;
		}

		public override bool OnEinfuegen()
		{
			// Pasting is handled only by the parent module; without a parent it returns false.
			return (AbrechnungsmodulParent != null && AbrechnungsmodulParent.OnEinfuegen());
		}

		protected override CommandBuilder createCommandBuilder(System.Data.OleDb.OleDbDataAdapter da)
		{
			CommandBuilder commandBuilder = base.createCommandBuilder(da);
			// XmlDaten is left out of the generated commands.
			commandBuilder.ColumnExceptions.Add("XmlDaten");
			return commandBuilder;
		}

		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
		{
			// Column styles are set up in three steps: special editors before the base style is
			// built, then read-only state and commit hooks, then formats and headers.
			switch (c.ColumnName)
			{
				case "Postentyp":
					cs = new DataGridEnumColumn(typeof(Postentyp), true);
					break;
				case "Aufteilung":
					// The Aufteilung column is painted blue, and a click on its editor opens the
					// split dialog.
					cs = new DataGridEnumColumn(typeof(BaseAufteilung.VERTEILUNG), true);
					cs.BeforePaint += new DataGridBeforePaintEventHandler(cs_BeforePaint);
					cs.Control.Click += new EventHandler(ÖffneAufteilung_Click);
					break;
			}

			cs = base.CreateColumnStyle(c, cs);
			if (cs != null)
			{
				switch (c.ColumnName)
				{
					case "#Artikelstamm":
						// The Leistung text is painted by AbrechnungsartenListe_PaintCellText,
						// which adds display names and the anteilig suffix.
						cs.ReadOnly = true;
						((GBDataGridComboBoxColumn)cs).PaintCellText += new EventHandler<CustomDataGridColumnStyle.CellArgs>(AbrechnungsartenListe_PaintCellText);
						break;
					case "Betrag":
					case "Listenpreis":
					case "Umsatzsteuer":
					case "Position":
					case "Aufteilung":
					case "Materialanteil":
					case "Rohertrag":
						cs.ReadOnly = true;
						break;
					case "#Abrechnungsmodul":
						{
							cs.ReadOnly = true;
							cs.Width = 20;
							break;
						}
					case "Warnung":
						cs.ReadOnly = true;
						cs.BeforePaint += new DataGridBeforePaintEventHandler(cs_TextRed_BeforePaint);
						break;
					case "Einkaufspreis":
					case "Rabattausgabe":
					case "Anzahl":
					case "Rabatt":
					case "Einzelpreis":
					case "Gesamtpreis":
					case "Postentyp":
					case "Paragraph":
						// Editable value columns push each committed value into the calculation
						// and rebuild through cs_AfterCommit.
						cs.ReadOnly = false;
						cs.AfterCommit += new DataGridAfterCommitEventHandler(cs_AfterCommit);
						break;
					default:
						cs.ReadOnly = false;
						break;
				}

				switch (c.ColumnName)
				{
					case "Betrag":
					case "Einzelpreis":
					case "Listenpreis":
					case "Einkaufspreis":
						// The decimal places come from the setting. For example, a precision of 2
						// gives the format "c2".
						cs.Format = string.Format("c{0}", MoneyNachkommastellenKommandoAttribute.PrecisionForMoney);
						break;
					case "Anzahl":
						cs.Format = string.Format("f{0}", AnzahlNachkommastellenKommandoAttribute.PrecisionForAnzahl);
						break;
					case "#Artikelstamm":
						cs.HeaderText = ml.ml_string(482, "Leistung");
						((DataGridComboBoxColumn)cs).ComboboxTypFormOpening += AbrechnungsartenListe_ComboboxTypFormOpening;
						break;
					case "#Abrechnungsmodul":
						((DataGridComboBoxColumn)cs).ComboboxTypFormOpening += AbrechnungsartenListe_ComboboxTypFormOpening;
						break;
					case "Rabattausgabe":
						((CheckBox)cs.Control).ThreeState = false;
						break;
					case "Umsatzsteuer":
						cs.TextAlignment = HorizontalAlignment.Right;
						break;
					case "Rabatt":
						cs.HeaderText = ml.ml_string(5752, "Rabatt %");
						break;
				}
			}
			return cs;
		}

		protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
		{
			// Button cells always stay clickable.
			if (cs.Control is Button)
			{
				return false;
			}

			bool readOnlyBase = base.isReadOnly(cs, row);
			// The helper decides whenever the base allows editing. For Gesamtpreis it always
			// decides, so it can unlock that column even when the base marks it read-only.
			if (!readOnlyBase || cs.MappingName == "Gesamtpreis")
			{
				readOnlyBase = this.AbrechnungsHelper.IsReadOnly(row, cs.MappingName);
			}
			return readOnlyBase;
		}

		private void cs_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
		{
			e.ForeBrush = Brushes.Blue;
		}

		private void cs_TextRed_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
		{
			e.ForeBrush = Brushes.Red;
		}

		/// <summary>
		/// A value typed into the list goes into the line item of its row, and the estimate is
		/// calculated again. The computed columns (Gesamtpreis, Rabattausgabe) are only recalculated.
		/// </summary>
		private void cs_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
		{
			// The committed row can arrive as a DataRowView or a DataRow; rows without a
			// calculation are ignored.
			DataRow row = e.Row is DataRowView view ? view.Row : e.Row as DataRow;
			if (!(row?["_AbrechnungsartBerechnung"] is AbrechnungsartBerechnung berechnung))
				return;

			object value = row[sender.MappingName];
			// A DBNull value leaves the calculation unchanged, but the rebuild below still runs.
			if (!(value is DBNull))
			{
				switch (sender.MappingName)
				{
					case "Anzahl":
						berechnung.Anzahl = Convert.ToSingle(value);
						break;
					case "Einzelpreis":
						berechnung.Einzelpreis = Convert.ToDecimal(value);
						break;
					case "Einkaufspreis":
						berechnung.Einkaufspreis = Convert.ToDecimal(value);
						break;
					case "Rabatt":
						berechnung.Rabatt = Convert.ToBoolean(value);
						break;
					case "Postentyp":
						berechnung.Posten = (Postentyp)Convert.ToInt32(value);
						break;
					case "Paragraph":
						berechnung.Paragraph = value.ToString();
						break;
				}
			}
			AbrechnungsHelper.Rebuild();
		}

		/// <summary>
		/// In Einzeln mode every item except sums, VAT and advance payments counts as anteilig. In
		/// Gesamtsumme mode only sums and VAT count. Any other mode counts nothing. In every case
		/// the item must also be a Normal or Gruppe post.
		/// </summary>
		private bool IsAnteilig(AbrechnungsartBerechnung berechnung)
		{
			bool anteilig = false;
			switch (AufteilungsManager.AufteilungsArt)
			{
				case AufteilungsManager.AUFTEILUNGSART.Einzeln:
					anteilig = !(berechnung is SummenBerechnung || berechnung is UmsatzsteuerBerechnung || berechnung is VorschussAbschlagBerechnung);
					break;
				case AufteilungsManager.AUFTEILUNGSART.Gesamtsumme:
					anteilig = berechnung is SummenBerechnung || berechnung is UmsatzsteuerBerechnung;
					break;
			}
			return anteilig && (berechnung.Posten == Postentyp.Normal || berechnung.Posten == Postentyp.Gruppe);
		}

		private void AbrechnungsartenListe_PaintCellText(object sender, CustomDataGridColumnStyle.CellArgs e)
		{
			DataRowView row = e.Row as DataRowView;
			if (row != null)
			{
				AbrechnungsartBerechnung berechnung = row["_AusgabeBerechnung"] as AbrechnungsartBerechnung;
				if (berechnung != null)
				{
					// Anteilig wins over the other cases: the display name replaces the default
					// name, and the suffix is appended.
					if (IsAnteilig(berechnung))
					{
						if (!string.IsNullOrEmpty(berechnung.AnzeigeName))
						{
							e.Text = e.Text.Replace(berechnung.DefaultName, berechnung.AnzeigeName);
						}
						e.Text += ml.ml_string(4375, " (anteilig)");
						return;
					}

					if (berechnung is GruppenSummenBerechnung)
					{
						GruppenSummenBerechnung gSumme = (GruppenSummenBerechnung)berechnung;
						// For example, a group sum named X with Betrag 12.5 appends ": X = "
						// followed by 12.5 in the current culture's currency format.
						e.Text += ": " + gSumme.GruppenName + " = " + String.Format("{0:C}", gSumme.Betrag);
						return;
					}

					if (!string.IsNullOrEmpty(berechnung.AnzeigeName))
					{
						// Without a default name the display name is appended; otherwise it
						// replaces the default name inside the cell text.
						e.Text = string.IsNullOrEmpty(berechnung.DefaultName) ?
									e.Text + berechnung.AnzeigeName :
									e.Text.Replace(berechnung.DefaultName, berechnung.AnzeigeName);
					}
				}
			}
		}

		private void AbrechnungsartenListe_ComboboxTypFormOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unless Ctrl is held, the dropdown form is cancelled. In the Leistung column the
			// item's details open instead, so only Ctrl+click reaches the normal selection form.
			if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
			{
				e.Cancel = true;
				DataGridComboBoxColumn cbColumn = (DataGridComboBoxColumn)sender;
				if (cbColumn.MappingName == "#Artikelstamm")
				{
					this.OnAbrechnungSelected(this.SelectedAbrechnung, false);
				}
			}
		}

		/// <summary>
		/// Time of the click that opened a double-click window for ÖffneAufteilung_Click.
		/// </summary>
		private DateTime firstClickTime = DateTime.MinValue;
		private void ÖffneAufteilung_Click(object sender, EventArgs e)
		{
			// With the double-click setting on, a click outside the window only records the time.
			// With a DoubleClickTime of 500 ms, a click at 0 ms records the time and a click at
			// 300 ms opens. A click at 800 ms starts a new window.
			if (GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick
				&& (firstClickTime.AddMilliseconds(SystemInformation.DoubleClickTime) < DateTime.Now))
			{
				firstClickTime = DateTime.Now;
				return;
			}

			// The split dialog opens only for rows whose split type is not Keine.
			if (((BaseAufteilung.VERTEILUNG)((DataView)DataGrid.CurrencyManager.List)[DataGrid.CurrentRowIndex].Row["Aufteilung"])
				!= BaseAufteilung.VERTEILUNG.Keine)
			{
				this.OnAufteilungSelected();
			}
		}

		private void Grid_MouseClick(object sender, MouseEventArgs e)
		{
			// A click into the Rabatt or Einzelpreis cell tells the row's discount calculation
			// whether the discount is defined as a percentage (Rabatt) or through the price.
			if (this.Grid.Hti != null && this.Grid.Hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell)
			{
				string mappingName = this.Grid.TableStyles[0].GridColumnStyles[this.Grid.Hti.Column].MappingName;
				if (mappingName == "Rabatt" || mappingName == "Einzelpreis")
				{
					DataView dataView = (DataView)DataGrid.CurrencyManager.List;

					AbrechnungsartBerechnung berechnung = (AbrechnungsartBerechnung)dataView[DataGrid.CurrentRowIndex]["_AbrechnungsartBerechnung"];
					IRabattBerechnung rabatt = this.AbrechnungsHelper.GetRabattBerechnung(berechnung);

					if (rabatt != null)
					{
						rabatt.ProzentDefinition = mappingName == "Rabatt";
					}
				}
			}
		}

		private void Grid_Click(object sender, EventArgs e)
		{
			// A single click on the row header raises RowSelected; a double click raises
			// AbrechnungSelected.
			if (this.Grid.Hti != null && this.Grid.Hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader)
			{
				this.OnRowSelected(this.SelectedAbrechnung);
			}
		}

		private void Grid_DoubleClick(object sender, EventArgs e)
		{
			if (this.Grid.Hti != null && this.Grid.Hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader)
			{
				this.OnAbrechnungSelected(this.SelectedAbrechnung, false);
			}
		}
	
		private void Grid_DeleteRows(object sender, RowsEventArg e)
		{
			// The loop stops at the first null or detached row, so later rows in the array are not
			// removed. Each removal skips its own rebuild (false), and one rebuild runs at the
			// end.
			foreach (DataRow row in e.Rows)
			{
				if (row == null || row.RowState == DataRowState.Detached)
				{
					break;
				}
				AbrechnungsartBerechnung berechnung = (AbrechnungsartBerechnung)row["_AbrechnungsartBerechnung"];
				AbrechnungsHelper.RemoveAbrechnungsartBerechnung(berechnung, false);
			}
			AbrechnungsHelper.Rebuild();
		}

		private void Grid_DeletingRow(object sender, RowEventArg e)
		{
			// An earlier cancel is kept; otherwise the helper can veto the delete.
			if (!e.Cancel && !this.AbrechnungsHelper.CanDeleteRow(e.Row))
			{
				e.Cancel = true;
			}
		}
		
		private void Grid_KeyUp(object sender, KeyEventArgs e)
		{
			// Space opens the item details, and Ctrl+Space opens the article master.
			if (e.KeyCode == Keys.Space)
			{
				if (e.Control)
				{
					artikelstammÖffnenToolStripMenuItem.PerformClick();
				}
				else
				{
					detailsToolStripMenuItem.PerformClick();
				}
			}
		}

		private void Grid_RowsMoving(object sender, RowsMovingEventArg e)
		{
			// The grid's own move is always cancelled; BerechnungsList is reordered instead and
			// then rebuilt.
			e.Cancel = true;
			AbrechnungsartBerechnung toRowBerechnung = (AbrechnungsartBerechnung)AbrechnungsHelper.TableAbrechnungsarten.DefaultView[e.ToRow].Row["_AbrechnungsartBerechnung"];

			List<AbrechnungsartBerechnung> triggerMovingList = new List<AbrechnungsartBerechnung>();
			bool idFound = false;
			// The moved rows are collected up to the target. If the target row is among them,
			// nothing moves.
			foreach (DataRow row in e.Rows)
			{
				AbrechnungsartBerechnung testBerechnung = (AbrechnungsartBerechnung)row["_AbrechnungsartBerechnung"];
				triggerMovingList.Add(testBerechnung);
				idFound = (testBerechnung == toRowBerechnung);
				if (idFound)
				{
					break;
				}
			}
			if (!idFound)
			{
				int newPosToInsert = 0;
				// Each movable item is removed and inserted just before the target, so the items
				// keep their order. Example: with [A,B,C,D], moving A and B onto C gives [B,A,C,D]
				// after A and [A,B,C,D] after B. If the target is missing from the list, the index
				// becomes -1, stays -1, and every remaining item is appended at the end.
				foreach (AbrechnungsartBerechnung triggerMovingItem in triggerMovingList)
				{
					if (!IsMoveableBerechnung(triggerMovingItem))
					{
						continue;
					}
					AbrechnungsHelper.BerechnungsList.Remove(triggerMovingItem);
					if (newPosToInsert != -1)
					{
						newPosToInsert = AbrechnungsHelper.BerechnungsList.IndexOf(toRowBerechnung);
					}
					if (newPosToInsert == -1)
					{
						AbrechnungsHelper.BerechnungsList.Add(triggerMovingItem);
					}
					else
					{
						AbrechnungsHelper.BerechnungsList.Insert(newPosToInsert, triggerMovingItem);
					}
				}
				// The flag is set directly, so this bypasses the Active check in SetChanged.
				this.abrechnungsartenChanged = true;
			}
			AbrechnungsHelper.Rebuild();
		}

		private DataRow GetSelectedRow()
		{
			if (DataGrid.CurrencyManager.Count == 0)
			{
				return null;
			}

			if (!(DataGrid.CurrencyManager.Current is DataRowView))
			{
				return null;
			}

			// Moves the current position to the row under the last hit test, so a right-click also
			// makes that row current. Returns null for an empty list, a non-DataRowView item or an
			// unresolved position.
			DataGrid.CurrencyManager.Position = DataGrid.GetTableRowNumber(DataGrid.Hti.Row);

			if (DataGrid.CurrencyManager.Position == -1)
			{
				return null;
			}

			DataRowView dataRowView = (DataRowView)DataGrid.CurrencyManager.Current;
			return dataRowView.Row;
		}

		private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RowsEventArg args;

			// Without a multi-selection only the menu's Tag row is removed, and CanDeleteRow is
			// not asked. With one, only the selected rows that the helper allows are removed.
			if (SelectedBerechnungen == null || SelectedBerechnungen.Length == 0)
			{
				DataRow row = (DataRow)contextMenuStrip1.Tag;
				args = new RowsEventArg(new DataRow[] { row });
			}
			else
			{
				var list = new List<DataRow>();
				foreach (var row in getSelectedRows())
				{
					if (AbrechnungsHelper.CanDeleteRow(row))
					{
						list.Add(row);
					}
				}
				args = new RowsEventArg(list.ToArray());
			}
			Grid_DeleteRows(this, args);
		}

		private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnAbrechnungSelected(this.SelectedAbrechnung, false);
		}

		private void artikelstammÖffnenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AbrechnungsartBerechnung berechnung = this.SelectedAbrechnung;
			if (berechnung != null)
			{
				// Asks the host to open the article master record of the current item by its ID.
				OnSelected(new SelectEventArgs("Artikelstamm", berechnung.ArtikelstammID));
			}
		}

		private void aufteilungToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnAufteilungSelected();
		}

		private void zwischensummeEinfügenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The subtotal is created from a fixed GUID through the standard module. It takes the
			// current item's VAT rate and booking type and is inserted right after that item. The
			// current item may be the right-clicked row set by GetSelectedRow.
			if (DataGrid.CurrencyManager.Count > 0)
			{
				AbrechnungsartBerechnung berech = (AbrechnungsartBerechnung)((DataRowView)DataGrid.CurrencyManager.Current).Row["_AbrechnungsartBerechnung"];
				ZwischensummenBerechnung zwsBerech = (ZwischensummenBerechnung)StandardAbrechnungsmodul.Instance.CreateBerechnung("4bc36b0b-7ddd-47f8-9b0c-17fd04986014");

				zwsBerech.ZwsUmsatzsteuer = berech.UstSatz;
				zwsBerech.ZwsBuchungsart = berech.Buchungsart;

				int currentIndex = this.AbrechnungsHelper.BerechnungsList.IndexOf(berech);
				this.AbrechnungsHelper.AddAbrechnung(zwsBerech, true, currentIndex + 1);
				this.AbrechnungsHelper.Rebuild();
			}
		}


		/// <summary>
		/// Fixed help anchor; the setter ignores its value.
		/// </summary>
		public string HelpAnchorName
		{
			get
			{
				return "Leistungsübersichtstabelle";
			}
			set { }
		}
		/// <summary>
		/// No help name is given; the setter ignores its value.
		/// </summary>
		public string HelpName
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Opens the discount details for listeners of RabattSelected.
		/// </summary>
		private void detailsRabattToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.OnRabattSelected();
		}

	}
}
