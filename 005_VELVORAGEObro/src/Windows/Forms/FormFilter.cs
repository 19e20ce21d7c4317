/*
 * Lets the user keep several named views of a data grid, each a FilterSet with a name,
 * description, filter statement and per-column settings (visibility, width, sort order and
 * priority, printability). The form lists the views in a sorted combo box. It edits the selected
 * one through a grid bound to a List<Spalte> and through a GBSQLBuilder for the filter. The
 * selected set is held in FSet. Edits are written back into it whenever the selection changes and
 * again on closing. The caller's view list is replaced with the combo box contents only when
 * closing after OK. FilterSet also turns its columns into a DataView sort string and into a
 * DataGridTableStyle, and can read the column order and widths back from one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class FormFilter : ModalForm
	{
		#region Datentypen

		/// <summary>
		/// Enum values are shown through GenericEnumConverter using the ml_Description texts;
		/// unsortiert (0) is also the default sort order of a new Spalte.
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(GenericEnumConverter))]
		public enum SortOrder : int
		{
			[ml_Description(4625, "unsortiert")]
			unsortiert = 0,

			[ml_Description(4626, "aufsteigend")]
			aufsteigend,

			[ml_Description(4627, "absteigend")]
			absteigend
		}

		/// <summary>
		/// Settings for one grid column: Wert is the column's mapping name and is used for every
		/// lookup, while Name is the header text shown to the user.
		/// </summary>
		[Serializable()]
		public class Spalte : IComparable
		{
			private string _name;
			private string _wert;
			private bool _visible = true;
			private bool? _printable = true;
			private int _breite;
			private SortOrder _sortOrder;
			private int _sortPriorität;
			public Spalte(string name, string wert, int breite)
			{
				_name = name;
				_wert = wert;
				_breite = breite;
			}
			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}
			public string Wert
			{
				get { return _wert; }
				set { _wert = value; }
			}
			public bool Visible
			{
				get { return _visible; }
				set { _visible = value; }
			}
			public bool Printable
			{
				// A null backing value reads as true and is stored as true on the first read.
				get { if (!_printable.HasValue) _printable = true; return _printable.Value; }
				set { _printable = value; }
			}
			public int Breite
			{
				get { return _breite; }
				set { _breite = value; }
			}
			public SortOrder SortOrder
			{
				get { return _sortOrder; }
				set { _sortOrder = value; }
			}
			public int SortPriorität
			{
				get { return _sortPriorität; }
				set { _sortPriorität = value; }
			}

			#region IComparable Members

			/// <summary>
			/// Orders columns by SortPriorität alone, ascending, which is what getSortString relies
			/// on.
			/// </summary>
			public int CompareTo(object o)
			{
				var s = o as Spalte;
				return _sortPriorität.CompareTo(s.SortPriorität);
			}

			#endregion

			/// <summary>
			/// Gibt die Eigenschaft Wert des Spalte-Objektes zurück.
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				return _wert;
			}
		}

		/// <summary>
		/// A named view: column settings in display order plus a free-text filter statement; Clone
		/// makes a copy whose Spalte objects are new instances.
		/// </summary>
		[Serializable]
		public class FilterSet : ICloneable
		{
			public string Name;

			public string Description;

			public Spalte[] Spalten;

			protected string filter;

			public FilterSet()
			{
			}

			/// <summary>
			/// Builds one Spalte per column style, in the same order, taking header text, mapping
			/// name and width.
			/// </summary>
			public FilterSet(ArrayList colStyles)
			{
				Name = "";
				Spalten = new Spalte[colStyles.Count];
				int i = 0;
				foreach (DataGridColumnStyle cs in colStyles)
					Spalten[i++] = new Spalte(cs.HeaderText, cs.MappingName, cs.Width);
			}

			public override string ToString()
			{
				return Name;
			}
			public string Filter
			{
				// A null filter reads as an empty string, so callers never get null.
				get { if (filter != null) { return filter; } else { return string.Empty; } }
				set { filter = value; }
			}

			/// <summary>
			/// Example: A (priority 2, aufsteigend), B (priority 1, absteigend) and C (unsortiert)
			/// give "B DESC,A". Columns missing from the view's table are skipped, and an empty
			/// string means no sort.
			/// </summary>
			public string getSortString(DataView dv)
			{
				var sb = new System.Text.StringBuilder();
				var list = new ArrayList(Spalten);
				// Sorts a copy so the display order in Spalten is left as it is; columns with
				// equal priority come out in no guaranteed order.
				list.Sort();
				foreach (Spalte s in list)
				{
					if (s.SortOrder != SortOrder.unsortiert && existsColumn(dv, s.Wert))
					{
						if (sb.Length > 0) sb.Append(',');
						sb.Append(s.Wert);
						if (s.SortOrder == SortOrder.absteigend) sb.Append(" DESC");
					}
				}
				return sb.ToString();
			}

			/// <summary>
			/// The name match ignores case, unlike the exact matches used against column styles
			/// elsewhere in this class.
			/// </summary>
			private bool existsColumn(DataView dv, string columnName)
			{
				foreach (DataColumn dc in dv.Table.Columns)
					if (string.Compare(columnName, dc.ColumnName, true) == 0) return true;
				return false;
			}

			public void ReleaseSpalten()
			{
				Spalten = new Spalte[0];
			}

			/// <summary>
			/// Appends a default Spalte for each column style whose mapping name is not present
			/// yet; existing entries keep their settings and position.
			/// </summary>
			public void UpdateSpalten(ArrayList colStyles)
			{
				foreach (DataGridColumnStyle cs in colStyles)
				{
					if (!existsSpalteforColStyle(cs.MappingName))
					{
						Spalte[] newSpalten = new Spalte[Spalten.Length + 1];
						for (int i = 0; i < Spalten.Length; i++) newSpalten[i] = Spalten[i];
						newSpalten[Spalten.Length] = new Spalte(cs.HeaderText, cs.MappingName, cs.Width);
						Spalten = newSpalten;
					}
				}
			}

			/// <summary>
			/// Keeps, in their order, only the columns whose Wert is a column of the given table.
			/// </summary>
			public void RemoveUnusedSpalten(DataTable t)
			{
				var spaltenList = new ArrayList();
				foreach (Spalte s in Spalten)
					if (t.Columns.Contains(s.Wert)) spaltenList.Add(s);
				Spalten = (Spalte[])spaltenList.ToArray(typeof(Spalte));
			}

			private bool existsSpalteforColStyle(string mappingName)
			{
				foreach (Spalte s in Spalten)
					if (s.Wert == mappingName) return true;
				return false;
			}
			/// <summary>
			/// Grid columns follow the order of Spalten, after any new column styles have been
			/// appended. Hidden columns, and those listed in hiddenSpaltenList, are left out.
			/// </summary>
			public DataGridTableStyle createTableStylefromFilterSet(ArrayList colStyles, List<string> hiddenSpaltenList)
			{
				UpdateSpalten(colStyles);
				DataGridTableStyle ts = new GBDataGridTableStyle();
				
				foreach (Spalte filterspalte in Spalten)
				{
					CustomDataGridColumnStyle customcs = (CustomDataGridColumnStyle)getColStylebyName(filterspalte.Wert, colStyles);
					if (customcs != null)
					{
						// Stops the same style from being added twice when two Spalte entries
						// share a mapping name.
						if (!ts.GridColumnStyles.Contains(customcs))
						{
							filterspalte.Name = customcs.HeaderText;
							if (filterspalte.Visible && !hiddenSpaltenList.Contains(filterspalte.Wert))
							{
								// A width of 0 or less keeps the style's own width and print flag.
								if (filterspalte.Breite > 0)
								{
									customcs.Width = filterspalte.Breite;
									customcs.PrintColumn = filterspalte.Printable;
								}
								ts.GridColumnStyles.Add(customcs);
							}
						}
					}
				}
				// With every column hidden, a placeholder column is added so the returned style is
				// never empty.
				if (ts.GridColumnStyles.Count == 0) ts.GridColumnStyles.Add(new CustomDataGridColumnStyle(new Control()));
				return ts;
			}
			private DataGridColumnStyle getColStylebyName(string mappingName, ArrayList colStyles)
			{
				foreach (DataGridColumnStyle dgcs in colStyles)
					if (dgcs.MappingName == mappingName) return dgcs;
				return null;
			}

			private Spalte getSpaltebyName(string name)
			{
				foreach (Spalte s in Spalten)
					if (s.Wert == name) return s;
				return null;
			}
			/// <summary>
			/// Refills the slots of the columns shown in ts in grid order, taking widths from the
			/// grid; other columns keep their slots. Example: Spalten [A,B,H,C] with the grid
			/// showing C,A,B gives [C,A,H,B].
			/// </summary>
			public void SaveFromTableStyle(DataGridTableStyle ts)
			{
				var spalten = new Spalte[Spalten.Length];
				int k = 0;
				for (int i = 0; i < Spalten.Length; i++)
				{
					bool existsRow = false;
					if (Spalten[i] != null)
					{
						foreach (DataGridColumnStyle cs in ts.GridColumnStyles)
						{
							if (cs.MappingName == Spalten[i].Wert)
							{
								Spalte s = null;
								// k walks the grid columns in display order; if the k-th grid
								// column has no Spalte, the loop breaks and slot i keeps its old
								// entry.
								if (k < ts.GridColumnStyles.Count)
									s = getSpaltebyName(ts.GridColumnStyles[k].MappingName);
								if (s == null)
									break;
								spalten[i] = s;
								spalten[i].Breite = ts.GridColumnStyles[k++].Width;
								existsRow = true;
								break;
							}
						}
						if (!existsRow)
							spalten[i] = Spalten[i];
					}
				}

				// Null entries are dropped, so the result may be shorter than before.
				var list = new ArrayList();
				for (int i = 0; i < spalten.Length; i++)
					if (spalten[i] != null)
						list.Add(spalten[i]);
				Spalten = (Spalte[])list.ToArray(typeof(Spalte));
			}

			#region ICloneable Members

			public object Clone()
			{
				var spalten = new Spalte[Spalten.Length];
				for (int i = 0; i < Spalten.Length; i++)
				{
					Spalte s = Spalten[i];
					spalten[i] = new Spalte(s.Name, s.Wert, s.Breite);
					spalten[i].Printable = s.Printable;
					spalten[i].SortOrder = s.SortOrder;
					spalten[i].SortPriorität = s.SortPriorität;
					spalten[i].Visible = s.Visible;
				}

				var fs = new FilterSet();
				fs.Spalten = spalten;
				fs.Name = Name;
				fs.Description = Description;
				fs.Filter = Filter;
				return fs;
			}

			#endregion
		}
		#endregion

		/// <summary>
		/// The view whose values are currently in the controls; null until the first selection and
		/// again while the selection is cleared.
		/// </summary>
		private FilterSet FSet;
		private System.Windows.Forms.TextBox txtFilterDescription;
		/// <summary>
		/// The caller's own list; its contents are replaced only after OK. The combo items are the
		/// same FilterSet instances, so saving into FSet changes them directly.
		/// </summary>
		private readonly ArrayList _filterSets;
		private readonly ArrayList _colStyles;
		private System.Windows.Forms.ToolTip toolTipFilter;
		private System.Windows.Forms.TabControl tabControl1;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBGrid dataGrid1;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBSQLBuilder sqlBuilder;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage tabAnzeige;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage tabFilter;
		private System.ComponentModel.IContainer components;
		private GBButton btnResetStandard;
		private GBLabel label1;
		protected System.Windows.Forms.ComboBox ansichtComboBox;
		private GBLabel label2;

		/// <summary>
		/// The index refers to the combo box's sorted order, not to the order of the list passed
		/// in.
		/// </summary>
		public int ActiveFilterSet { get { return ansichtComboBox.SelectedIndex; } }
		private System.Windows.Forms.TextBox txtFilterName;
		private GBLabel label3;
		private GBButton btnOK;
		private GBButton btnClose;
		private bool okclicked;
		private readonly DataTable table;

		/// <summary>
		/// aktFilter indexes the unsorted filter list. sqlBuilder must exist before the selection
		/// is set at the end, because that selection fires SelectedIndexChanged, which loads the
		/// view into the grid and the builder.
		/// </summary>
		public FormFilter(DataTable table, ArrayList filter, ArrayList colStyles, int aktFilter)
		{
			InitializeComponent();
			this.table = table;
			ansichtComboBox.Items.AddRange(filter.ToArray());

			var mnuNew = new System.Windows.Forms.MenuItem(ml.ml_string(204, "Neu"), ContextMenuNeu_Click);
			var mnuDelete = new System.Windows.Forms.MenuItem(ml.ml_string(108, "Löschen"), ContextMenuDelete_Click);
			var cm = new System.Windows.Forms.ContextMenu(new[] { mnuNew, mnuDelete });
			cm.Popup += mnu_Popup;
			ansichtComboBox.ContextMenu = cm;

			_colStyles = colStyles;
			_filterSets = filter;
			makeGridStyle();
			sqlBuilder = new GBSQLBuilder((FilterSet)filter[aktFilter], table);
			sqlBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			sqlBuilder.Name = "sqlBuilder";
			tabFilter.Controls.Add(sqlBuilder);
			okclicked = false;
			ansichtComboBox.SelectedItem = filter[aktFilter];
		}

		private void mnu_Popup(object sender, EventArgs e)
		{
			// Delete is offered only while more than one view exists, so at least one always
			// remains.
			ansichtComboBox.ContextMenu.MenuItems[1].Enabled = (ansichtComboBox.Items.Count > 1);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFilter));
			toolTipFilter = new System.Windows.Forms.ToolTip(components);
			tabControl1 = new System.Windows.Forms.TabControl();
			tabAnzeige = new GBTabPage();
			dataGrid1 = new GBGrid();
			tabFilter = new GBTabPage();
			btnResetStandard = new GBButton();
			txtFilterDescription = new System.Windows.Forms.TextBox();
			label1 = new GBLabel();
			ansichtComboBox = new System.Windows.Forms.ComboBox();
			label2 = new GBLabel();
			txtFilterName = new System.Windows.Forms.TextBox();
			label3 = new GBLabel();
			btnOK = new GBButton();
			btnClose = new GBButton();
			tabControl1.SuspendLayout();
			tabAnzeige.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(dataGrid1)).BeginInit();
			SuspendLayout();
			// 
			// tabControl1
			// 
			resources.ApplyResources(tabControl1, "tabControl1");
			tabControl1.Controls.Add(tabAnzeige);
			tabControl1.Controls.Add(tabFilter);
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;
			// 
			// tabAnzeige
			// 
			tabAnzeige.Controls.Add(dataGrid1);
			resources.ApplyResources(tabAnzeige, "tabAnzeige");
			tabAnzeige.Name = "tabAnzeige";
			// 
			// dataGrid1
			// 
			dataGrid1.AllowRowMoving = true;
			resources.ApplyResources(dataGrid1, "dataGrid1");
			dataGrid1.CaptionVisible = false;
			dataGrid1.DataMember = "";
			dataGrid1.HeaderForeColor = SystemColors.ControlText;
			dataGrid1.Name = "dataGrid1";
			dataGrid1.ParentRowsVisible = false;
			// 
			// tabFilter
			// 
			resources.ApplyResources(tabFilter, "tabFilter");
			tabFilter.Name = "tabFilter";
			// 
			// btnResetStandard
			// 
			resources.ApplyResources(btnResetStandard, "btnResetStandard");
			btnResetStandard.Name = "btnResetStandard";
			btnResetStandard.TextAlign = ContentAlignment.MiddleCenter;
			btnResetStandard.UseVisualStyleBackColor = false;
			btnResetStandard.Click += btnResetStandard_Click;
			// 
			// txtFilterDescription
			// 
			resources.ApplyResources(txtFilterDescription, "txtFilterDescription");
			txtFilterDescription.Name = "txtFilterDescription";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// ansichtComboBox
			// 
			ansichtComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			ansichtComboBox.FormattingEnabled = true;
			resources.ApplyResources(ansichtComboBox, "ansichtComboBox");
			ansichtComboBox.Name = "ansichtComboBox";
			ansichtComboBox.Sorted = true;
			ansichtComboBox.TabStop = false;
			ansichtComboBox.SelectedIndexChanged += ansichtComboBox_SelectedIndexChanged;
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// txtFilterName
			// 
			resources.ApplyResources(txtFilterName, "txtFilterName");
			txtFilterName.Name = "txtFilterName";
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// btnOK
			// 
			resources.ApplyResources(btnOK, "btnOK");
			btnOK.Name = "btnOK";
			btnOK.TextAlign = ContentAlignment.MiddleCenter;
			btnOK.UseVisualStyleBackColor = false;
			btnOK.Click += btnOK_Click;
			// 
			// btnClose
			// 
			resources.ApplyResources(btnClose, "btnClose");
			btnClose.Name = "btnClose";
			btnClose.TextAlign = ContentAlignment.MiddleCenter;
			btnClose.UseVisualStyleBackColor = false;
			btnClose.Click += btnClose_Click;
			// 
			// FormFilter
			// 
			resources.ApplyResources(this, "$this");
			Controls.Add(btnClose);
			Controls.Add(btnOK);
			Controls.Add(label3);
			Controls.Add(txtFilterName);
			Controls.Add(ansichtComboBox);
			Controls.Add(label1);
			Controls.Add(txtFilterDescription);
			Controls.Add(btnResetStandard);
			Controls.Add(tabControl1);
			Controls.Add(label2);
			Name = "FormFilter";
			Closing += FormFilter_Closing;
			tabControl1.ResumeLayout(false);
			tabAnzeige.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(dataGrid1)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		/// <summary>
		/// Builds the one table style for the settings grid; each column's mapping name is a Spalte
		/// property.
		/// </summary>
		private void makeGridStyle()
		{
			var cs = new GBDataGridTableStyle();
			DataGridColumnStyle curColStyle;

			cs.GridColumnStyles.Add(curColStyle = new VELVORA.Core.Forms.Components.DataGridTextBoxColumn());
			curColStyle.HeaderText = ml.ml_string(1118, "Name");
			curColStyle.MappingName = "Name";
			curColStyle.ReadOnly = true;

			cs.GridColumnStyles.Add(curColStyle = new GBDataGridBoolColumn());
			curColStyle.HeaderText = ml.ml_string(2788, "Anzeigen");
			curColStyle.MappingName = "Visible";

			cs.GridColumnStyles.Add(curColStyle = new DataGridEnumColumn(typeof(SortOrder)));
			curColStyle.HeaderText = ml.ml_string(1495, "Sortierung");
			curColStyle.MappingName = "SortOrder";

			cs.GridColumnStyles.Add(curColStyle = new DataGridIntegerColumn());
			curColStyle.HeaderText = ml.ml_string(1673, "Priorität");
			curColStyle.MappingName = "SortPriorität";

			cs.GridColumnStyles.Add(curColStyle = new GBDataGridBoolColumn());
			curColStyle.HeaderText = ml.ml_string(2021, "Druckbar");
			curColStyle.MappingName = "Printable";

			// For a list data source the DataGrid matches a table style by the list type's name,
			// which for List<Spalte> is "List`1".
			cs.MappingName = "List`1";
			cs.AllowSorting = dataGrid1.AllowSorting;

			dataGrid1.TableStyles.Add(cs);
			dataGrid1.AutoSizeColumns();
		}

		/// <summary>
		/// Creates a new view with default columns and an empty filter. It is named after the text
		/// in the name box, or after the default new-view name with " (n)" appended when that name
		/// is taken.
		/// </summary>
		private void ContextMenuNeu_Click(Object sender, EventArgs e)
		{
			// The current view's own name goes back into the box before the selection is cleared,
			// because clearing fires SelectedIndexChanged, which saves the box text into FSet. The
			// typed text is then restored to name the new view.
			string aktName = txtFilterName.Text;
			txtFilterName.Text = ((FilterSet)ansichtComboBox.SelectedItem).Name;
			ansichtComboBox.SelectedItem = null;
			txtFilterName.Text = aktName;

			var fs = new FilterSet(_colStyles);
			if (existsFilter(txtFilterName.Text))
			{
				string newName = ml.ml_string(4624, "Neue Ansicht");
				if (existsFilter(newName))
				{
					int count = 1;
					newName = newName + " (" + count.ToString() + ")";
					while (existsFilter(newName))
					{
						// Cuts the old " (n)" suffix off before appending the next number, e.g.
						// "Neue Ansicht (1)" becomes "Neue Ansicht (2)".
						string searchName = newName.Substring(0, newName.IndexOf('(') - 1);
						newName = searchName + " (" + (++count).ToString() + ")";
					}
				}
				fs.Name = newName;
			}
			else
				fs.Name = txtFilterName.Text;

			fs.Description = "";
			txtFilterDescription.Text = "";
			if (sqlBuilder != null)
				sqlBuilder.setStatement(string.Empty);

			fs.Filter = "";
			fs.Spalten = (new FilterSet(_colStyles)).Spalten;
			ansichtComboBox.Items.Add(fs);
			ansichtComboBox.SelectedItem = fs;
		}

		/// <summary>
		/// Only the grid's column list and the filter and description controls are reset to the
		/// defaults from the column styles; FSet itself is written when the selection changes or
		/// the form closes.
		/// </summary>
		private void btnResetStandard_Click(object sender, EventArgs e)
		{
			if (ansichtComboBox.SelectedItem != null && FSet != null)
			{
				txtFilterDescription.Text = "";
				if (sqlBuilder != null)
					sqlBuilder.setStatement(string.Empty);

				var fs = new FilterSet(_colStyles);
				var spaltenList = new List<Spalte>();
				foreach (Spalte s in fs.Spalten)
					spaltenList.Add(s);
				dataGrid1.DataSource = spaltenList;
			}
			else
				MessageBox.Show(ml.ml_string(2017, "Bitte wählen sie zunächst einen Filter aus."));
		}

		/// <summary>
		/// Returns the first view with exactly this name, or null.
		/// </summary>
		public FilterSet getFilterSet(string name)
		{
			foreach (FilterSet fset in ansichtComboBox.Items)
				if (fset.Name == name) return fset;
			return null;
		}

		private void ContextMenuDelete_Click(Object sender, EventArgs e)
		{
			int index = ansichtComboBox.SelectedIndex;
			ansichtComboBox.Items.Remove(ansichtComboBox.SelectedItem);
			// Selects the item that moved into the removed position, or the first item when the
			// last one was deleted.
			ansichtComboBox.SelectedIndex = index < ansichtComboBox.Items.Count ? index : 0;
		}

		private bool existsFilter(string name)
		{
			foreach (FilterSet fset in ansichtComboBox.Items)
				if (fset.Name == name) return true;
			return false;
		}

		/// <summary>
		/// Refuses to close when the name box, or the name of any view, is empty.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			bool hasError = false;
			if (txtFilterName.Text == "")
				hasError = true;
			foreach (FilterSet fset in ansichtComboBox.Items)
				if (fset.Name == "")
					hasError = true;
			if (hasError)
			{
				MessageBox.Show(ml.ml_string(2022, "Bitte geben sie für jede Ansicht einen Namen an!"));
				return;
			}
			okclicked = true;
			Close();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FormFilter_Closing(object sender, CancelEventArgs e)
		{
			// With nothing selected, closing neither validates nor saves, and DialogResult is left
			// unchanged.
			if (ansichtComboBox.SelectedIndex < 0)
				return;

			// Ends the edit in the current grid cell so its pending value is committed to the
			// bound Spalte before the list is read below.
			dataGrid1.EndEdit(dataGrid1.TableStyles[0].GridColumnStyles[dataGrid1.CurrentCell.ColumnNumber], dataGrid1.CurrentCell.RowNumber, false);
			for (int i = 0; i < ansichtComboBox.Items.Count; i++)
			{
				var fs = ansichtComboBox.Items[i] as FilterSet;
				// Each view needs at least one visible column; otherwise closing is cancelled and
				// OK is withdrawn.
				bool existsVisible = false;
				if (fs != null)
				{
					foreach (Spalte s in fs.Spalten)
					{
						existsVisible = s.Visible;
						if (existsVisible) break;
					}
				}
				if (!existsVisible)
				{
					MessageBox.Show(String.Format(ml.ml_string(1700, "In der Filterdefinition '{0}' muss mindestens eine Spalte sichtbar sein."), fs.Name), ml.ml_string(2210, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					e.Cancel = true;
					okclicked = false;
				}
			}
			// The selected view is saved on every close that gets this far, whether OK or cancel.
			FSet.Name = txtFilterName.Text;
			FSet.Description = txtFilterDescription.Text;
			FSet.Spalten = ((List<Spalte>)dataGrid1.DataSource).ToArray();
			if (sqlBuilder != null)
				FSet.Filter = sqlBuilder.getStatement();

			// The caller's list receives the views in the combo box's sorted order.
			if (okclicked && !e.Cancel)
			{
				_filterSets.Clear();
				_filterSets.AddRange(ansichtComboBox.Items);
				DialogResult = DialogResult.OK;
			}
			else
				DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Saves the controls into the previously selected view, then loads the newly selected one.
		/// The grid gets a fresh List&lt;Spalte&gt;, so edits reach FSet only through these saves.
		/// </summary>
		private void ansichtComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (FSet != null)
			{
				FSet.Name = txtFilterName.Text;
				FSet.Description = txtFilterDescription.Text;
				if (sqlBuilder != null)
					FSet.Filter = sqlBuilder.getStatement();
				FSet.Spalten = ((List<Spalte>)dataGrid1.DataSource).ToArray();
			}

			FSet = ansichtComboBox.SelectedItem as FilterSet;
			if (FSet != null)
			{
				txtFilterName.Text = FSet.Name;
				txtFilterDescription.Text = FSet.Description;
				var spaltenList = new List<Spalte>();
				foreach (Spalte s in FSet.Spalten)
					spaltenList.Add(s);
				dataGrid1.DataSource = spaltenList;
				if (FSet.Filter != null && sqlBuilder != null)
					sqlBuilder.setStatement(FSet.Filter);
			}
		}
	}
}
