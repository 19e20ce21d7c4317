using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using NLog;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;

namespace VELVORA.Core.Forms.Controls
{
	/// <summary>
	/// Summary description for GEObüroComboBox.
	/// </summary>
	public class GEObüroComboBox : VirtualComboBox
	{
		private static Logger Logger = LogManager.GetCurrentClassLogger();
		#region Members

		/// <summary>
		/// When this properties value is true, control code is executed as normal on SelectedIndexChanged and SelectedValueChanged events.
		/// When this properties value is false, - control sets its internal selectedItem _selectedValue and does not execute code for this events.
		/// Normal execution of code for this events is resumed after SelectedValue is set through code. 
		/// </summary>
		private bool blockSelectEvents = false;
		/// <summary>
		/// value used to restore default value, when control gets the focus. 
		/// </summary>
		private object enterDefaultValue = null;

		protected string what = "ID, Name";
		/// <summary>
		/// SQL anweisung die für count(*) die Datenabfrage für den ComboBox einleitet
		/// </summary>
		protected string preSelectStatement;
		protected string displayName = "Name";
		protected string idname = "ID";
		protected string from;
		protected string join;
		protected string _order = "Name, ID";
		protected string where;
		/// <summary>
		/// to render the protected virtual filter we can just set this value
		/// </summary>
		private string filter;
		/// <summary>
		/// Additional filter for disabled items.
		/// Is used in SQL When Filter is defined
		/// </summary>
		protected string gesperrtfilter;
		/// <summary>
		/// When true, filter will be applied on all loaded entries e.g.: all entries with the IDs loaded from the database though complex filters
		/// When false, filter will be applied on all not to be loaded entries e.g: all entries where ID not in (with the IDs loaded from complex filters)
		/// </summary>
		public bool ApplyFilterOnIDs = false;

		/// <summary>
		/// how many rows shall be loaded into the joint from the database when first displaying the joint
		/// </summary>
		protected const int COUNT_START = 31;

		protected int COUNT = COUNT_START;
		/// <summary>
		/// speichert den Suchtext, der vom Benutzer eingegeben wurde
		/// </summary>
		protected string search = string.Empty;
		/// <summary>
		/// used to determine when all data for the combo has been fetched from the table
		/// </summary>
		private bool EOF = false;

		/// <summary>
		/// Die Displaytabelle enthält die aufgelösten Referenzen für das Datenmodell
		/// </summary>
		private readonly SortedList _displaytable = new SortedList();
		/// <summary>
		/// Flag to determine if the Combobox is a Reference to an Entry in another Table
		/// </summary>
		protected bool isReferenz = true; //Default is, its a reference

		/// <summary>
		/// needet for scrollbar. When false the text is not horizontal scrollable (default is false).
		/// </summary>
		protected bool autoHScroll = false;
		/// <summary>
		/// defines if they SQL is active. If true erfolgt die Anfrage mit SQL.
		/// </summary>
		protected bool sqlActive = true;
		/// <summary>
		/// enables/disables the Autocomplete behavior with inline autocomplete and shows/hides the autodropdowns. The dropdown can be used through Button besides.
		/// </summary>
		protected bool autocompleteEnabled = true;
		private bool allowNewValue = false;
		/// <summary>
		/// Current Index in the Displaylookup
		/// </summary>
		private int startRow = 0;

		private bool inpaint = false;

		# endregion

		#region Events
		/// <summary>
		/// Event that is triggert when the Mapping Table from Reference Value to Readable Name is Changed
		/// Which is when the Combobox is loaded from DB 
		/// </summary>
		public event EventHandler DisplayTableChanged;
		#endregion

		#region Properties

		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Browsable(false)]
		public string SearchText
		{
			get { return search; }
			set { search = value; }
		}
		[System.ComponentModel.DefaultValue(true)]
		public bool AutoCompleteEnabled
		{
			get { return autocompleteEnabled; }
			set { autocompleteEnabled = value; }
		}
		[System.ComponentModel.DefaultValue(null)]
		[System.ComponentModel.DesignerSerializationVisibility(
				System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string Filter
		{
			get { return filter; }
			set
			{
				if (filter != value)
				{
					filter = value;
					ClearItems();
					search = string.Empty;
				}
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility(
				System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public SortedList Displaytable
		{
			get { return _displaytable; }
		}
		protected override CreateParams CreateParams
		{
			get
			{
				// you need to override CreateParams.
				CreateParams createObject = base.CreateParams;
				if (!autoHScroll)
				{
					// Remove CBS_AUTOHSCROLL (don't use auto HSCROLL).
					createObject.Style -= 0x40;
				}
				return createObject;
			}
		}
		[System.ComponentModel.DefaultValue(false)]
		public bool AllowNewValue
		{
			get { return allowNewValue; }
			set { allowNewValue = value; }
		}

		#endregion Properties

		[System.Serializable()]
		public class SQLComboItem : BaseComboBox.ComboItem
		{
			public SQLComboItem(OleDbDataReader dr)
			{
				name = dr.GetValue(1)?.ToString() ?? string.Empty;
				wert = dr.GetValue(0);
			}
			public SQLComboItem(string name, object wert) : base(name, wert) {}


			// Aufteilung in Kurz- und Langname für die Anzeige in einem Ausgewählten Feld, wenn Tab im Text enthalten ist
			public virtual string Kurzname
			{
				get
				{
					string n = Name;
					int i;
					if ((i = n.IndexOf('\t')) > 0)
						n = n.Substring(0, i);
					return n;
				}
			}
			public virtual string Langname
			{
				get
				{
					string n = Name;
					int i;
					if ((i = n.IndexOf('\t')) > 0)
						n = n.Substring(i + 1);
					return n;
				}
			}
		}
		/// <summary>
		/// Creates an instance of GEObüroComboBox
		/// </summary>
		public GEObüroComboBox()
		{
			this.comboItemClass = typeof (SQLComboItem);
			if (!Designer.DesignMode)
			{
				DisplayMember = "Name";
				ValueMember = "Wert";
			}
		}
		/// <summary>
		/// Method for setting the default value when entering the ComboBox.
		/// </summary>
		public void SetEnterDefaultValue(object value)
		{
			enterDefaultValue = value;
		}

		public bool IsReferenz()
		{
			//Determin if the Combox is a reference
			return isReferenz;
		}
		/// <summary>
		/// Wert des ausgewählten Eintrags
		/// </summary>
		public override object SelectedValue
		{
			get { return base.SelectedValue; }
			set
			{
				if (sqlActive && !this.Focused && search.Length > 0 && !object.Equals(value, SelectedValue))
				{
					if (value == null)
					{
						this.SelectedIndex = -1;
					}
					search = string.Empty;
					ClearItems();
				}
				base.SelectedValue = value;
			}
		}

		/// <summary>
		/// Die Ermittlung des Textes zum Referenzwert kann mit dieser methode erfolgen
		/// Sie wird in der Basisklasse im Griff-Objekt gebraucht 
		/// </summary>
		public object Value2Text(object val)
		{
			// default-Text?
			if (defaultItems != null)
				foreach (ComboItem item in defaultItems)
					if (item.Wert.Equals(val))
						return item.Name;
			if (_displaytable == null || val == null || val is DBNull)
				return null;
			// Displaytabelle nach Wert durchsuchen 
			ComboItem citem = _displaytable[val] as ComboItem;
			if (citem != null)
				return citem.Name;
			return null;
		}
		/// <summary>
		/// Die Rückgabe des Referenzwertes, anhand des Textes kann mit dieser
		/// Methode durchgeführt werden.
		/// </summary>
		public object Text2Value(object val)
		{
			// den Text in der Itemsliste überprüfen
			foreach (object o in Items)
			{
				ComboItem item = o as ComboItem;
				if (item.Name.Equals(val))
					return item.Wert;
			}
			// Displaytabelle nach Name durchsuchen
			if (_displaytable != null)
			{
				foreach (DictionaryEntry e in _displaytable)
				{
					if (e.Value is ComboItem comboItem)
					{
						if (comboItem.Name.Equals(val))
							return comboItem.Wert;
					}
				}
			}
			// nix gefunden
			return System.DBNull.Value;
		}
		/// <summary>
		/// lädt alle (zulässigen) Einträge in die Combobox
		/// </summary>
		public void LoadAll()
		{
			if (COUNT != int.MaxValue)
			{
				COUNT = int.MaxValue;
				ClearItems();
				GetNextItems();
			}
		}

		public void LoadAllSearchedItems()
		{
			search = Text;
			COUNT = int.MaxValue;
			ClearItems();
			GetNextItems();
			COUNT = COUNT_START;
		}

		/// <summary>
		/// Erstellt einen einfachen Where-Ausdruck für alle Werte
		/// der übergebenen Liste.
		/// </summary>
		private string GetWhere(SortedList list)
		{
			StringBuilder strBuild = new StringBuilder();
			strBuild.Append($" {idname} in (");
			foreach (object wert in list.Keys)
			{
				if (wert is Guid)
				{
					strBuild.Append("'");
				}
				strBuild.Append(wert.ToString());
				if (wert is Guid)
				{
					strBuild.Append("'");
				}
				strBuild.Append(',');
			}
			strBuild[strBuild.Length - 1] = ')';
			return strBuild.ToString();

		}

		/// <summary>
		/// Workhorse hinter MergeDisplayTable.
		/// Führt einen SQl-Befehl anhand des übergebene Where-Filters aus und listet das Ergebnis auf
		/// </summary>
		private void ExecuteSqlWith(string where)
		{
			string sql = $"{preSelectStatement} {buildSelect(where)}";
			LogWriter.Trace(Logger, this, sql, null, "ExecuteSqlWith");

			using (var cmd = DataBase.CreateCommand(sql))
			{
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						addDisplaytableValue(reader);
					}
				}
			}
		}
		/// <summary>
		/// merge mit vorhandenem Displaytable
		/// </summary>
		public virtual void MergeDisplayTable(SortedList list)
		{
			if (sqlActive && list.Count > 0)
			{
				Cursor old = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				string where = GetWhere(list);
				ExecuteSqlWith(where);

				Cursor.Current = old;
			}
			OnDisplayTableChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Fügt den gelesenen Eintrag der Displaytabelle hinzu oder ersetzt einen vorhandenen Eintrag.
		/// </summary>
		protected virtual void addDisplaytableValue(OleDbDataReader r)
		{
			ComboItem item = (ComboItem)this.comboItemClass.GetConstructor(new Type[] { typeof(OleDbDataReader) }).Invoke(new object[] { r });
			if (_displaytable.Contains(item.Wert))
			{
				_displaytable[item.Wert] = item;
				return;
			}
			_displaytable.Add(item.Wert, item);
		}
		/// <summary>
		/// lädt die Combodaten auf
		/// </summary>
		public void LoadComboList(object id)
		{

			// nur IDName ohne Tabellennamen
			string name = idname;
			int cutPos = name.LastIndexOf('.');
			if (cutPos > 0)
			{
				name = name.Substring(cutPos + 1);
			}

			if (id is string && int.TryParse(id as string, out int parsedInt))
			{
				id = parsedInt;
			}
			if (id is int && (int)id >= 0)
			{
				GetNextItems(name + "=" + id.ToString());
			}
			else if (id is Guid)
			{
				GetNextItems(name + "='" + id.ToString() + "'");
			}
			else
			{
				if (defaultItems != null && (Items.Count == 0))
					Items.AddRange(defaultItems);
			}
		}

		/// <summary>
		/// Whether the mouse wheel moves through the items; a derived box can switch it off.
		/// </summary>
		protected virtual bool IsWheelActive()
		{
			return true;
		}

		public virtual void Requery()
		{
			if (sqlActive)
			{
				ClearItems();
				GetNextItems();
			}
		}

		/// <summary>
		/// Shows the text in the edit part of the box.
		/// </summary>
		public virtual void SetEditText(string text)
		{
			Text = text;
		}

		/// <summary>
		/// The brush the text of an item is drawn with; by default the fore color of the box.
		/// </summary>
		public virtual System.Drawing.Brush getItemBrush(object item)
		{
			return new System.Drawing.SolidBrush(ForeColor);
		}

		/// <summary>
		/// wählt den vorherigen oder nächsten Eintrag aus
		/// </summary>
		public virtual void PrevNextItem(bool previous)
		{
			int selected = this.SelectedIndex;
			if (sqlActive && (startRow == 0 || Items.Count == 0))
			{
				ComboItem selItem = null;
				if (this.SelectedIndex >= 0)
				{
					selItem = SelectedItem as ComboItem;
				}

				search = string.Empty;

				object idText = null;
				if (selItem != null)
				{
					if (selItem.Wert is Guid || (selItem.Wert is int wertInt && wertInt > 0))
					{
						idText = DataBase.CreateCommand(preSelectStatement + " select row from (" + buildSelect(null) +
												") idx" +
												" where ID=" + (selItem.Wert is Guid ? "'" + selItem.Wert.ToString() + "'" : selItem.Wert.ToString())).ExecuteScalar();
						startRow = idText == null ? 0 : (int)(Int64)idText;
					}
				}
				ClearItems();
				GetNextItems(null, startRow, COUNT);
				if (Items.Count > 0)
				{
					selected = 0;
				}
			}
			ComboItem nextItem;
			ComboItem currentItem;
			do
			{
				if (selected < 0)
				{
					return;
				}
				currentItem = GetItemFromIndex(selected);
				goPrevNextItem(ref selected, previous);
				if (selected < 0)
				{
					return;
				}

				nextItem = GetItemFromIndex(selected);
			} while (skipItem(nextItem, currentItem));
			this.SelectedIndex = selected;
		}

		private ComboItem GetItemFromIndex(int selected)
		{
			return selected >= Items.Count ? null : Items[selected] as ComboItem;
		}

		protected virtual bool skipItem(ComboItem nextItem, ComboItem currentItem)
		{
			return false;
		}

		protected void goPrevNextItem(ref int selected, bool previous)
		{
			if (previous)
			{
				if (selected-- <= 0)
				{
					int count = COUNT;
					if (count >= startRow)
					{
						count = startRow - 1;
					}
					ClearItems();
					GetNextItems(null, startRow - count, count);
					if (Items.Count == 0)
					{
						var n = DataBase.CreateCommand(preSelectStatement + " select max(row) from (" + buildSelect(null) + ") idx").ExecuteScalar();
						startRow = (int)(Int64)n;
						GetNextItems(null, startRow, 1);
					}
					selected = Items.Count - 1;
				}
			}
			else
			{
				if (selected < Items.Count - 1)
				{
					selected++;
				}
				else
				{
					int newStartRow = startRow + Items.Count;
					ClearItems();
					GetNextItems(null, newStartRow, COUNT);
					//-- already last item selected
					if (Items.Count == 0)
					{
						GetNextItems(null, 1, COUNT);
					}
					selected = Items.Count == 0 ? -1 : 0;
				}
			}
		}

		protected override void GetNextItems()
		{
			if (!sqlActive)
				return;

			// normal methode call
			GetNextItems(null);

			base.GetNextItems();
		}

		private void GetNextItems(string where)
		{
			if (Items.Count == 0 || existString(search))
				startRow = 0;
			if (COUNT <= MaxDropDownItems)
				COUNT = MaxDropDownItems + 1;
			int count = 0;
			if (empty || where != null)
				ClearItems();
			if (where != null)
			{
				empty = true;
			}
			else
			{
				if (Items.Count == 0)
					EOF = false;
				if (EOF)
					return;
				count = Items.Count == 0 ? COUNT : Items.Count * 2;
			}
			if (Items.Count == 0 && defaultItems != null)
				Items.AddRange(defaultItems);
			int startrow = startRow + Items.Count;
			if (startRow == 0)
				startrow += 1;
			if (defaultItems != null)
				startrow -= this.defaultItems.Length;
			GetNextItems(where, startrow, count);
		}

		/// <summary>
		/// Virtual method for finalizing the SQL statement before executing it
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		protected virtual string FinalizeSelect(string sql)
		{
			return sql;
		}

		/// <summary>
		/// liest SQL-Daten ein und stellt sie in Liste zur Verfügung
		/// DropDownList's sind langsam beim Verwalten von Daten (Performancetuning!!)
		/// </summary>
		/// <param name="count">Anzahl der Datensätze die maximal zurückgegeben werden, Beginnend mit dem übergebenen Zählstand</param>
		/// <param name="startrow">Zählstand bei dem die Datensätze zurückgegeben werden</param>
		private void GetNextItems(string where, int startrow, int count)
		{
			if (!sqlActive)
				return;
			this.SuspendLayout();
			BeginUpdate();
			var idauswahl = GetIdauswahl(where);

			var selectSql = buildSelect(idauswahl);
			var sql = $"{preSelectStatement} select * from ({selectSql}) idx where ";
			int endrow = (count == int.MaxValue ? int.MaxValue : startrow + count - 1);
			sql += where ?? $"row between {startrow} and {endrow}";
			sql = FinalizeSelect(sql);
			LogWriter.Trace(Logger, this, sql, null, "GetNextItems");
			try
			{
				using (var cnn = DataBase.CreateAndOpenNewConnection(DataBase.Connection.ConnectionString))
				{
					cnn.SetIsolationLevelToReadWithNoLock();
					using (var cmd = new OleDbCommand(sql, cnn))
					{
						using (var r = cmd.ExecuteReader())
						{
							var comboItemCtor = this.comboItemClass.GetConstructor(new Type[] { typeof(OleDbDataReader) });
							EOF = true;
							do
							{
								while (r.Read())
								{
									var item = (ComboItem)comboItemCtor.Invoke(new object[] { r });
									this.initItem(item);
									if (!string.IsNullOrWhiteSpace(item.Name))
									{
										Items.Add(item);
									}

									int row = (Int32)r.GetInt64(r.GetOrdinal("row"));
									if (Items.Count == 1)
										startRow = (existString(search) || where != null) ? 0 : row;
									if (row >= startrow + count - 1)
										EOF = false;
								}
							} while (r.NextResult());
						}
					}
				}
			}
			catch (OleDbException ex)
			{
				if (RootComboBox.ShowErrorMessages)
				{
					this.CreateUserCommunicator().Error($"GBComboBox({Typ}): Fehler beim Datenbankzugriff", $"{sql}\n{ex.Message}");
					return;
				}
				else
					throw ex;
			}
			finally
			{
				EndUpdate();
				this.ResumeLayout();
			}
			if (where == null)
				empty = false;
			LogWriter.Trace(Logger, this, Items?.Count.ToString(), null, "GetNextItems");
		}

		/// <summary>
		/// Method to allow combo derivatives to set idauswahl without overriding the buildSql method
		/// </summary>
		/// <returns></returns>
		protected virtual string GetIdauswahl(string where)
		{
			if (where == null)
				return null;
			return "1=1";
		}

		public virtual void initItem(ComboItem item)
		{
		}

		/// <summary>
		/// Überarbeitete GB-Combobox
		/// 
		/// Mehrspaltige Ansicht kann mit feste Tabs <TAB> realisiert werden
		/// 
		/// SELECT ID,Name+'<TAB>'+<Langname> as Name, row from(
		/// SELECT ID, Name, ROW_NUMBER() over(order by Name) row from GBBilanzgruppe) GB where
		/// row between 1 and 31
		/// 
		/// In der anzeige wird nur der Kurzname ab dem Trennzeichnen angezeigt
		/// Wird in einem Eintrag ein Tabzeichen genutzt kann der Langname die Anzeige erweitern
		/// </summary>
		/// <param name="idauswahl"></param>
		/// <returns></returns>
		public virtual string buildSelect(string idauswahl)
		{
			string searchUpper = search.Replace("'", "");
			if (!existString(idauswahl) && existString(searchUpper))
				searchUpper = ProcessSearch(searchUpper);

			//Den geänderten SQL_Code für die Filterung verwenden

			// mit einer Ordnungsnummer (ROW_NUMBER) versehen
			// ORDER BY wird dabei vorm where "hingeparkt" (order)
			// wird kein order angegeben, greift displayName als Sortierung
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT ");
			AddWhat(sql);
			sql.Append(", ROW_NUMBER() OVER (ORDER BY ");
			sql.Append(existString(_order) ? _order : displayName);
			sql.Append(") row ");
			// ab hier where-Part
			sql.Append(" FROM ");
			if (existString(from))
				sql.Append(from);
			else
			{
				sql.Append("GB");
				sql.Append(Typ);
				sql.Append(" WITH (NOLOCK)");
			}
			if (existString(join))
			{
				sql.Append(" ");
				sql.Append(join);
			}

			bool needWhere = true;
			if (existString(idauswahl))
			{
				if (ApplyFilterOnIDs)
				{
					addwhere(filter, ref needWhere, sql);
					addwhere(gesperrtfilter, ref needWhere, sql);
				}
				addwhere(idauswahl, ref needWhere, sql);
			}
			else
			{
				addwhere(where, ref needWhere, sql);
				addwhere(searchUpper, ref needWhere, sql);
				addwhere(filter, ref needWhere, sql);
				addwhere(gesperrtfilter, ref needWhere, sql);
			}
			return sql.ToString();
		}

		protected virtual void AddWhat(StringBuilder builder)
		{
			if (existString(what))
			{
				builder.Append(what);
			}
			else
			{
				builder.Append(idname);
				builder.Append(", ");
				builder.Append(displayName);
				builder.Append(" as Name ");
			}
		}

		private void addwhere(string where, ref bool needWhere, StringBuilder builder)
		{
			if (existString(where))
			{
				builder.Append(needWhere ? " where " : " and ");
				needWhere = false;
				builder.Append('(');
				builder.Append(where);
				builder.Append(')');
			}
		}

		protected bool existString(string str)
		{
			return str != null && str.Length > 0;
		}
		protected virtual string ProcessSearch(string search)
		{
			if (search.Length == 0)
				return string.Empty;
			return $"{displayName} like '{search.Replace("_", "__")}%' escape '_'";
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (enterDefaultValue != null)
			{
				//Prevent the _defaultValue from being set immediately.
				blockSelectEvents = true;
				SelectedValue = enterDefaultValue;
				blockSelectEvents = false;
				//Remove the defaultvalue. It has to be set before OnEnter will next be called.
				enterDefaultValue = null;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F5)
			{
				// some scripts don't use LoadComboList
				// to get the LoadComboList back just call the combobox again
				object item = SelectedItem;
				Requery();
				SelectedItem = item;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0xf && !inpaint)
			{
				inpaint = true;

				if (_selectedValue != null && (DataBase.Connection.State == ConnectionState.Open))
				{
					object wert = _selectedValue;
					LoadComboList(wert);
					if (Items.Count > 0)
					{
						for (int i = 0; i < Items.Count; i++)
						{
							ComboItem item = (ComboItem)Items[i];
							if (item.Wert != null && item.Wert.Equals(wert))
							{
								SelectedIndex = i;
								break;
							}
						}
						if (this.Focused)
							this.SelectAll();
					}
					_selectedValue = null;
				}
				inpaint = false;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// wird anlässlich des dropDowns aufgerufen, markiert den aktuellen Wert
		/// </summary>

		private object dropDownSelectedValue = null;
		protected override void OnDropDown(EventArgs e)
		{
			dropDownSelectedValue = SelectedValue;
			if (!autocompleteEnabled && search.Length > 0)
			{
				ClearItems();
				DoSearch();
			}
			base.OnDropDown(e);
		}
		/// <summary>
		/// Ruft das Event für die Mapping Tabelle auf
		/// </summary>
		/// <param name="e"></param>
		protected void OnDisplayTableChanged(EventArgs e)
		{
			if (DisplayTableChanged != null)
				DisplayTableChanged.Invoke(this, e);
		}

		protected override void OnCloseUp(EventArgs e)
		{
			base.OnCloseUp(e);
			if (SelectedValue == null && dropDownSelectedValue != null)
			{
				LoadComboList(dropDownSelectedValue);
				SelectedValue = dropDownSelectedValue;
			}
		}

		private bool canFireSelectEvent() => _selectedValue == null && !blockSelectEvents;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (canFireSelectEvent())
			{
				base.OnSelectedIndexChanged(e);
			}
		}

		protected override void OnSelectedValueChanged(EventArgs e)
		{
			if (canFireSelectEvent())
			{
				base.OnSelectedValueChanged(e);
			}
		}

		private bool pressedControlV = false; // Some programs use Ctrl+Insert for Copy, and Shift+Insert for Paste
		private bool pressedControlC = false;
		protected override void OnKeyDown(KeyEventArgs e)
		{
			pressedControlV = e.KeyData == (Keys.V | Keys.Control); // can not dectect ctrl+v in OnKeyUp
			pressedControlC = e.KeyData == (Keys.C | Keys.Control);
			if (e.KeyData == Keys.Delete && AutoCompleteMode == AutoCompleteMode.None)
			{
				DroppedDown = false;
				if (defaultItems == null && sqlActive)
				{
					SelectedValue = System.DBNull.Value;
					ClearItems();
					Text = " ";
					Text = string.Empty;
					search = ProcessSearch(string.Empty);
				}
				else
				{
					SelectedIndex = defaultItems != null && Items.Count > 0 ? 0 : -1;
				}
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (readOnly || (e.KeyChar < ' ' && e.KeyChar != '\b'))
			{
				base.OnKeyPress(e);
				return;
			}
			setSearchText(e.KeyChar);
			if (autocompleteEnabled)
			{
				DoSearch();
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected virtual void setSearchText(char nextZeichen)
		{
			string searchText = getSearchText();

			// did the non-editable combobox-item change?
			int tabPosition = searchText.IndexOf("\t");
			if (tabPosition != -1 && SelectionStart > tabPosition)
			{
				SelectionStart = tabPosition;
				SelectionLength = replaceTabulators(searchText).Length - SelectionStart;
				return;
			}
			// search.length und selectionstart sind synchron
			int ss = SelectionStart;
			int searchTextLen = searchText.Length;
			if ((ss < 0) || (ss > searchTextLen))
				ss = searchTextLen;
			search = replaceTabulators(searchText).Substring(0, ss);

			if (nextZeichen == '\b')
			{
				// Backspace
				int searchLen = search.Length;
				if (searchLen > 0)
					search = search.Substring(0, searchLen - 1);
			}
			else
				// append Character
				search += nextZeichen.ToString();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ((readOnly == false) && ((e.KeyData == (Keys.V | Keys.Control)) | pressedControlV)) // Some programs use Ctrl+Insert for Copy, and Shift+Insert for Paste
				OnPaste();
			if ((e.KeyData == (Keys.C | Keys.Control)) | pressedControlC) // Some programs use Ctrl+Insert for Copy, and Shift+Insert for Paste
				OnCut();
			pressedControlV = false;
			pressedControlC = false;
			base.OnKeyUp(e);
		}

		protected virtual void OnCut()
		{

		}

		protected virtual void OnPaste()
		{
			if (autocompleteEnabled)
			{
				// erst mal den Suchtext setzen. Im nachfolgenden OnPaste-Event kann er weiter definiert werden.
				// den Rest abschneiden
				search = getSearchText().Split(" ".ToCharArray(), 2)[0];
				this.SelectedIndex = -1;
				DoSearch();
			}
		}

		protected virtual string getSearchText()
		{
			return Text;
		}

		protected void DoSearch()
		{
			// dont allow initial searching before getting all items from previous selected item
			if (sqlActive)
			{
				ClearItems();
				EOF = false;
				GetNextItems();

				//Search Failed and AllowNewValue == false -> Go back to last item
				if (Items.Count == 0 && !allowNewValue)
				{
					Win32.Beep();
					if (search.Length > 0)
					{
						search = search.Substring(0, search.Length - 1);
						GetNextItems();
					}
				}

				//Search wasn't successful and AllowNewValue == true -> Use what the user entered as new value for comparison
				if (Items.Count == 0)
				{
					if (DroppedDown)
					{
						Items.Add(new ComboItem("", -1));
					}
					Text = search;
					Select(search.Length, 0);
					return;
				}

				//Search was successful 
				if (defaultItems != null)
				{
					if (Items.Count - 1 < defaultItems.Length)
					{
						while (this.SelectedIndex == -1 && search.Length > 0)
						{
							//Select first element that matches the beginning of the search term
							for (int i = 0; i < defaultItems.Length; i++)
							{
								if (defaultItems[i].Name.StartsWith(search))
								{
									this.SelectedIndex = i;
									break;
								}
							}

							//if no element found 
							if (this.SelectedIndex == -1)
							{
								// use it again but let user change the Text
								if (!allowNewValue)
								{
									Win32.Beep();
									search = search.Substring(0, search.Length - 1);
								}
								else
								{
									Text = search;
									Select(search.Length, 0);
									return;
								}
							}
						}
					}
					else
						this.SelectedIndex = defaultItems.Length;
				}
				else
					this.SelectedIndex = 0;

				//Select the part of the name that was not entered by the user
				if (this.SelectedIndex > -1)
					Select(search.Length, Math.Max(0, Text.Length - search.Length));
				return;
			}
			else
			{
				int index;
				bool wasSearchInvalidBefore = false;
				do
				{
					index = FindString(search);
					if (index > -1)
					{
						this.SelectedIndex = index;
						Select(search.Length, Math.Max(0, Text.Length - search.Length));
						return;
					}
					// fast matching fails.
					if (!allowNewValue)
					{
						search = search.Substring(0, search.Length - 1);
						if (!wasSearchInvalidBefore)
							Win32.Beep();
					}
					else
					{
						this.SelectedIndex = -1;
						Text = search;
						Select(search.Length, 0);
					}

				} while ((index == -1) && (!allowNewValue && search.Length > 0));
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			int p = Math.Min(search.Length, Text.Length);
			int n = Text.Length - p;
			Select(p, n);
			base.OnGotFocus(e);
		}
	}
}
