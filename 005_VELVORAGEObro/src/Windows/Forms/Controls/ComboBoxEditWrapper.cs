/*
 * Wraps a DevExpress image combo box in a bar item and fills it from the database page by page.
 * Init takes the repository editor and hooks events, and init() runs the first Requery. Each time
 * the dropdown draws its last loaded row, GetNextItems sends a larger TOP query and appends only
 * the rows not yet shown. buildSelect assembles that SQL from the what, from, join, where, filter
 * and search fields, and one item of comboItemClass is built per row through reflection.
 * SelectedIndex, SelectedItem and Text are all derived from the bar item's EditValue, and
 * SelectedIndexChanged follows changes to it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Text;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Rechtegruppe.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public abstract class ComboBoxEditWrapper : BarEditItemWrapper
	{
		protected RepositoryItemImageComboBox editRepos;


		/// <summary>
		/// Must name a ComboItem subclass with a public constructor taking an OleDbDataReader.
		/// GetNextItems finds that constructor by reflection; without it GetConstructor returns
		/// null and the Invoke call fails.
		/// </summary>
		protected System.Type comboItemClass = typeof(SQLComboItem);
		#region members
		/// <summary>
		/// Select list used when non-empty. The first column becomes the item value and the second
		/// its text, as SQLComboItem reads them.
		/// </summary>
		protected string what = "ID, Name";
		protected string displayName = "Name";
		protected string idname = "ID";
		protected string _order = "Name, ID";
		/// <summary>
		/// Size of the first page. GetNextItems raises it to DropDownRows + 1 when it is not larger
		/// (for example 41 for 40 dropdown rows), so the first page holds more rows than the
		/// dropdown shows at once. PrevNextItem and LoadAllSearchedItems set it to int.MaxValue to
		/// fetch every row.
		/// </summary>
		protected int COUNT = 31;
		/// <summary>
		/// True after LoadComboList loaded a single ID; the next paging call then clears the list
		/// and starts from the top instead of appending.
		/// </summary>
		protected bool empty = false;
		/// <summary>
		/// Set when the last paged query returned fewer rows than it asked for, which stops further
		/// paging until the list is empty again.
		/// </summary>
		private bool EOF;   //End Of File

		/// <summary>object, where sql acess is needed</summary>
		protected bool sqlActive = true;

		/// <summary>Defaultwerte</summary>
		protected ComboItem[] defaultItems = null;

		/// <summary>
		/// Prefix text for the search condition. buildSelect strips single quotes from it, and it
		/// is ignored when a single ID is loaded.
		/// </summary>
		protected string search = string.Empty;

		/// <summary>Schluesselreferenz zur Hauptdateil?</summary>
		protected bool isReferenz = true;

		#region filter
		/// <summary>
		/// Optional SELECT parts set by subclasses. An empty from falls back to "GB" + Typ, and a
		/// non-empty where is ANDed into every query except single-ID loads.
		/// </summary>
		protected string from;
		protected string join;
		protected string where;
		private string filter;
		/// <summary>
		/// When true, the Filter condition is also applied to single-ID loads; otherwise those
		/// ignore it.
		/// </summary>
		public bool ApplyFilterOnIDs = false;
		#endregion
		#endregion

		#region properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract string Typ { get; set; }

		public RepositoryItemImageComboBox EditRepos { get { return editRepos; } }

		public virtual int SelectedIndex
		{
			// Linear scan comparing the edit value with each item value through Equals. A null
			// edit value matches the first item whose value is null, and no match gives -1.
			get
			{
				object oldValue = SelectedValue;

				//try to find number
				for (int i = 0; i < editRepos.Items.Count; i++)
				{
					ImageComboBoxItem item = editRepos.Items[i];
					if (oldValue != null)
					{
						if (oldValue.Equals(item.Value))
							return i;
					}
					else
					{
						if (item.Value == null)
							return i;
					}
				}
				return -1;
			}
			set
			{
				// An index inside 0..Count-1 is selected through SelectedItem, that is, by setting
				// the edit value to that item's value.
				if (value > -1 && editRepos.Items.Count > value)
				{
					ImageComboBoxItem item = editRepos.Items[value];
					this.SelectedItem = item;
				}
				else
				{
					this.SelectedItem = null;
				}
			}
		}

		/// <summary>
		/// Raised from the bar item's EditValueChanged through editValueChanged, and by
		/// RaiseSelectedIndexChanged and OnSelectedIndexChanged.
		/// </summary>
		public event System.EventHandler SelectedIndexChanged;

		public virtual object SelectedValue
		{
			get { return this.BarEditItem.EditValue; }
			set { this.BarEditItem.EditValue = value; }
		}

		public virtual object SelectedItem
		{
			get
			{
				int selectedIndex = SelectedIndex;
				if (selectedIndex > -1)
				{
					return editRepos.Items[selectedIndex];
				}
				else
					return null;
			}
			set
			{
				// Only ImageComboBoxItem values change the edit value; null and any other object
				// are ignored.
				if (value is ImageComboBoxItem)
				{
					this.BarEditItem.EditValue = ((ImageComboBoxItem)value).Value;
				}
			}
		}

		public virtual string Text
		{
			get
			{
				object value = SelectedItem;
				if (value != null)
				{
					return ((ImageComboBoxItem)value).Description;
				}
				return "";
			}
		}

		/// <summary>
		/// Die Variable speichert einen Filter für die einzelnen Boxen 
		/// Sonderfall MedienTyp
		/// </summary>
		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				// An equal filter returns early so the loaded list is kept. A new filter empties
				// the list and the search text, so the next GetNextItems or Requery queries from
				// the start with it; this setter does not query by itself.
				if (filter == value) return;
				filter = value;
				editRepos.Items.Clear();
				search = string.Empty;
			}
		}

		/// <summary>
		/// Get item class
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Type ComboItemClass { get { return comboItemClass; } }
		#endregion

		#region public const static

		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		#endregion

		#region constructor
		public ComboBoxEditWrapper(BarEditItem barEditItem)
			: base(barEditItem, 5)
		{
		}

		public override void Init()
		{
            // editRepos is taken from the bar item's editor before base.Init() runs and before
            // init() uses it. The cast throws if the editor is not a RepositoryItemImageComboBox.
            editRepos = (RepositoryItemImageComboBox)BarEditItem.Edit;
            base.Init();
            BarEditItem.EditValueChanged += editValueChanged;
		}

        public bool ShouldRaiseSelectedIndexChanged(Rechtekonfiguration rechteAlt, Rechtekonfiguration rechteNeu)
        {
            // True when there was no previous configuration or AuftragsRechte changed. rechteNeu
            // must be non-null whenever rechteAlt is.
            return rechteAlt == null || rechteAlt.AuftragsRechte != rechteNeu.AuftragsRechte;
        }

        public void RaiseSelectedIndexChanged()
        {
            editValueChanged(this, EventArgs.Empty);
        }

		void editValueChanged(object sender, System.EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
				this.SelectedIndexChanged(this, e);
		}

		protected void OnSelectedIndexChanged()
		{
			editValueChanged(this, EventArgs.Empty);
		}

		protected override void init()
		{
			base.init();
			// In the designer no handlers are attached and no query runs.
			if (System.Windows.Forms.Designer.DesignMode) return;
			editRepos.KeyUp += editRepos_KeyUp;
			editRepos.DrawItem += edit_DrawItem;
			// Loads the first page once the handlers are in place.
			this.Requery();
		}

		private void editRepos_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F5)
			{
				this.Requery();
			}
		}

		private void edit_DrawItem(object sender, ListBoxDrawItemEventArgs e)
		{

			if (e.Index == -1) return;
			// When the last loaded row is drawn, the next page is fetched. GetNextItems stops by
			// itself once EOF is set.
			if (e.Index >= (editRepos.Items.Count - 1))
				GetNextItems();
		}
		#endregion

		public void SetStartItems(ComboItem[] items)
		{
			defaultItems = items;
		}

		/// <summary>
		/// Virtual entry point for paging; it does nothing while sqlActive is false.
		/// </summary>
		protected virtual void GetNextItems()
		{
			if (!sqlActive) return;
			GetNextItems(null);
		}

		/// <summary>
		/// A non-null where is an ID condition: the list is rebuilt with only the matching rows,
		/// and empty is set. With null the method pages. An empty list asks for COUNT rows,
		/// otherwise twice the current count: 31 loaded items give TOP 62, of which the first 31
		/// rows are skipped and up to 31 new ones are appended.
		/// </summary>
		private void GetNextItems(string where)
		{
			//Proterty festlegen
			if (COUNT <= editRepos.DropDownRows) COUNT = editRepos.DropDownRows + 1;
			int itemCount = 0;

			//allaes loeschen?
			if (empty || where != null)
				editRepos.Items.Clear();

			//empty             where
			//					!=null always			
			//true          	Abfrage since begin
			//false         	-1 
			//				    0..1 Abfrage since begin
			//				    2.. do nothing
			if (where != null)//die bestimmte ID wird gewaehlt
			{
				empty = true;
			}
			else
			{
				//Lade mehr
				if (editRepos.Items.Count == 0) //Abfrage from the beginning
				{
					// A fresh list starts with EOF cleared, so an earlier end-of-data state cannot
					// block the first page.
					EOF = false; //Vorsichtsmassnahme
				}
				if (EOF) return;
				if (editRepos.Items.Count == 0)
					itemCount = COUNT;
				else
                    itemCount = editRepos.Items.Count * 2;
			}

			//default Values
			if (editRepos.Items.Count == 0 && defaultItems != null)
			{
				// Default items go first whenever the list starts empty. They are not query rows,
				// which is why start subtracts their count below.
				editRepos.Items.AddRange(defaultItems);
			}

			//sqlSache
			if (sqlActive)
			{
				editRepos.BeginUpdate();
				string SQLString = buildSelect(where).Trim();
				if (where == null) //TOP Comanda hat andere Synthax
				{
					int pos = SQLString.IndexOf("distinct", System.StringComparison.OrdinalIgnoreCase);
					int startindex = pos > 0 ? pos + "distinct".Length : "SELECT".Length;
					// Puts TOP after SELECT, or after DISTINCT when present, since TOP must follow
					// DISTINCT. "SELECT ID, Name FROM ..." becomes "SELECT top 31 ID, Name FROM
					// ...". Single-ID queries get no TOP.
					SQLString = SQLString.Insert(startindex, " top " + itemCount.ToString());
				}
				LogWriter.Trace(Logger, this, SQLString);
				try
				{
					using (OleDbDataReader rd = GBDB.Instance.CreateCommand(SQLString).ExecuteReader())
					{
						// Each page re-runs the query from the first row, so rows already in the
						// list (defaults excluded) are read again and skipped.
						int start = editRepos.Items.Count;
						if (defaultItems != null) start -= defaultItems.Length;

						ConstructorInfo itemConstructor = comboItemClass.GetConstructor(new Type[] { typeof(OleDbDataReader) });
						do
						{
							object lastID = null;
							while (rd.Read())
							{
								// Every row read counts against the requested TOP, including
								// skipped duplicates, so itemCount > 0 after the loop means the
								// database had no more rows.
								itemCount--;
								//jeder Join wiederholt die ID (MedienTypname...)
								if (rd.GetName(0) == "ID" && rd[0].Equals(lastID)) continue;
								lastID = rd[0];

								if (start > 0) //noch nicht zu inserendes beim vorhandenem item machen
								{
									start--;
								}
								else
								{
									ComboItem item = (ComboItem)itemConstructor.Invoke(new object[] { rd });
									initItem(item);
									this.editRepos.Items.Add(item);
								}
							}
						} while (rd.NextResult());
						rd.Close();
					}
				}
				catch (OleDbException e)
				{
                    // On a database error the update is ended and the SQL and message are shown;
                    // EOF and empty keep their old values.
                    editRepos.EndUpdate();
                    System.Windows.Forms.MessageBox.Show(SQLString + "\n" + e.Message, string.Format(ml.ml_string(2795, "GBComboBox({0}): Fehler beim Datenbankzugriff"), Typ));
					return;
				}
				editRepos.EndUpdate();

				if (where == null)//die bestimmte ID wird gewaehlt
				{
					// EOF and empty change only after a paged load. A single-ID load leaves empty
					// set, so the next page starts over.
					EOF = itemCount > 0;
					empty = false;
				}
				LogWriter.Trace(Logger, this, "Count=" + editRepos.Items.Count.ToString());
			}
		}

		/// <summary>
		/// item mit bestimmten wert suchen
		/// </summary>
		/// <param name="wert"></param>
		/// <returns></returns>
		public ComboItem GetItem(object wert)
		{
			// Returns the first ComboItem whose Wert equals wert through object.Equals, so null
			// finds an item with a null value. Entries that are not ComboItem are skipped, and
			// null is returned when none matches.
			foreach (object item in editRepos.Items)
			{
				var cbItem = item as ComboItem;
				if (cbItem != null && object.Equals(cbItem.Wert, wert))
				{
					return item as ComboItem;
				}

			}
			return null;
		}

		/// <summary>
		/// Hook called for each item built from a row, before it is added; the base does nothing.
		/// </summary>
		public virtual void initItem(ComboItem item)
		{
		}

		/// <summary>
		/// baut Select-Statement
		/// </summary>
		/// <param name="idauswahl"></param>
		/// <returns></returns>
		public virtual string buildSelect(string idauswahl)
		{
			// A non-empty idauswahl builds the single-ID query: only the optional filter and the
			// ID condition, with no search, no where field and no ORDER BY. Otherwise the where
			// field, the search condition and Filter are ANDed in that order and _order is
			// appended. With the defaults, a Typ of "Ort" and search "Ha", the result is "SELECT
			// ID, Name FROM GBOrt where (Name like 'Ha%' escape '_') ORDER BY Name, ID".
			string st_search = search.Replace("'", "");

			//where bestimmte ID dann kein search
			if (!existString(idauswahl) && existString(st_search))
			{
				st_search = ProcessSearch(st_search);
			}

			StringBuilder builder = new StringBuilder();

			// SELECT ID, Name ..
			builder.Append("SELECT ");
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

			// FROM Rasterart ...
			builder.Append(" FROM ");
			if (existString(from))
			{
				builder.Append(from);
			}
			else
			{
				builder.Append("GB");
				builder.Append(this.Typ);
			}
			//join
			if (existString(join))
			{
				builder.Append(" ");
				builder.Append(join);
			}

			// WHERE ..
			bool setWhereWord = true;

			if (existString(idauswahl))
			{
				if (this.ApplyFilterOnIDs) 
					addwhere(filter, ref setWhereWord, builder);
				addwhere(idauswahl, ref setWhereWord, builder);
			}
			else
			{
				//WHERE-Teil vom programmierer
				addwhere(where, ref setWhereWord, builder);

				//search
				addwhere(st_search, ref setWhereWord, builder);
				//weniger Filter anhaengen
				addwhere(filter, ref setWhereWord, builder);
				//ORDER BY ..
				if (existString(this._order))
				{
					builder.Append(" ORDER BY ");
					builder.Append(_order);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Baut sql-String mit WHERE
		/// Wenn WHERE noch nicht vorhanden wird WHERE noch eingefuegt...
		/// Wenn WHERE schon einmal vorhanden ist wird mit AND angefuegt...
		/// </summary>
		/// <param name="where"></param>
		/// <param name="needWhere"></param>
		/// <param name="builder"></param>
		private void addwhere(string where, ref bool needWhere, StringBuilder builder)
		{

			if (existString(where))
			{
				// Each condition is wrapped in parentheses so an OR inside one condition cannot
				// bind to its neighbours.
				builder.Append(needWhere ? " where " : " and ");
				needWhere = false;
				builder.Append('(');
				builder.Append(where);
				builder.Append(')');
			}
		}

		protected bool existString(string str)
		{
			return (str != null && str.Length > 0);
		}
		#region searchMethoden
		protected virtual string ProcessSearch(string search)
		{
			if (search.Length == 0)
				return string.Empty;
			// Prefix match on the display column with '_' as the escape character, so a literal
			// underscore is doubled: "A_B" becomes "Name like 'A__B%' escape '_'".
			return displayName + " like '" + search.Replace("_", "__") + "%' escape '_'";
		}
		#endregion

		#region Abwaerstszustand
		protected virtual void goPrevNextItem(bool previous)
		{
			// Steps with wrap-around. Previous from the first item, or from no selection, goes to
			// the last item. Next from the last item goes to the first, and next from no selection
			// goes to index 0.
			if (previous)
			{
				if (this.SelectedIndex > 0)
					this.SelectedIndex--;
				else
					this.SelectedIndex = this.editRepos.Items.Count - 1;
			}
			else
			{
				if (this.SelectedIndex < this.editRepos.Items.Count - 1)
					this.SelectedIndex++;
				else
					this.SelectedIndex = 0;
			}
		}

		protected virtual bool existNextItemForPrevNext(bool previous)
		{
			// False when stepping back from index 0 or -1, or forward from the last item, which
			// are exactly the cases where goPrevNextItem would wrap.
			return ((!previous || this.SelectedIndex > 0) &&
				(previous || this.SelectedIndex != this.editRepos.Items.Count - 1));
		}

		public void PrevNextItem(bool previous)
		{
			ComboItem itemBackup = this.SelectedItem as ComboItem;
			object wertBackup = itemBackup != null ? itemBackup.Wert : null;
			// Before a wrap, or after a single-ID load, the whole list is reloaded with no search
			// and COUNT at int.MaxValue, so the wrap reaches the real last or first row rather
			// than the end of a page. COUNT is then restored, and the previous value is reselected
			// by Wert before stepping.
			if (empty || !existNextItemForPrevNext(previous))
			{
                search = string.Empty;
				editRepos.Items.Clear();
                int oldCount = COUNT;
				COUNT = Int32.MaxValue; //komplette abfrage
				GetNextItems();
                COUNT = oldCount;

                if (wertBackup != null)
                {
                    itemBackup = GetItem(wertBackup);
                    SelectedItem = itemBackup;
                }
			}
			// An empty list leaves nothing to step through.
			if (editRepos.Items.Count > 0)
				goPrevNextItem(previous);
		}
		#endregion

		public virtual void Requery()
		{
			// Clears the list and loads the first page; does nothing while sqlActive is false.
			if (sqlActive)
			{
				editRepos.Items.Clear();
				GetNextItems();
			}
		}

		public void LoadComboList(object id)
		{
			// A non-negative int loads only the row with that ID: id 7 gives the condition "ID=7"
			// with the default idname. Null, negative or non-int ids only put the default items
			// into an empty list.
			if (id is int && (int)id >= 0)
			{
				search = string.Empty;
				GetNextItems(idname + "=" + id.ToString());
			}
			else
				if (defaultItems != null && editRepos.Items.Count == 0)
				editRepos.Items.AddRange(defaultItems);
		}

		public void LoadAllSearchedItems()
		{
			// Uses the displayed text of the current item as the search prefix and loads every
			// matching row. COUNT is set to int.MaxValue for this load and for later first pages.
			this.search = this.Text;
			this.COUNT = int.MaxValue;
			editRepos.Items.Clear();
			GetNextItems();
		}

		public bool IsReferenz()
		{
			return this.isReferenz;
		}
		#region inner class ComboItem
		/// <summary>
		/// Item whose Name and Wert map onto Description and Value. Tag and ComboBox are runtime
		/// references marked NonSerialized.
		/// </summary>
		[Serializable]
		public class ComboItem : ImageComboBoxItem
		{
			[NonSerialized]
			private object tag;
			[NonSerialized]
			private ComboBoxEdit combobox;

			[System.Xml.Serialization.XmlIgnore]
			[Browsable(false)]
			public ComboBoxEdit ComboBox
			{
				get { return this.combobox; }
				set { this.combobox = value; }
			}

			public virtual string Name { get { return base.Description; } }
			public object Wert { get { return base.Value; } }

			[Browsable(false)]
			[System.Xml.Serialization.XmlIgnore]
			public object Tag
			{
				get { return tag; }
				set { tag = value; }
			}

			protected ComboItem() { }

			/// <summary>
			/// The copy takes name, value and image index only; Tag and ComboBox are not copied.
			/// </summary>
			public ComboItem(ComboItem it) : this(it.Name, it.Wert, it.ImageIndex) { }
			public ComboItem(string name, object wert)
				: this(name, wert, -1)
			{
			}

			public ComboItem(string name, object wert, int imageIndex)
				: base(name, wert, imageIndex)
			{
			}

			public override bool Equals(object obj)
			{
				var item = obj as ComboItem;
				// Two items are equal when both name and value match through object.Equals.
				// GetHashCode combines the same two fields, with null counting as 0, so it stays
				// consistent with this.
				return (item != null) && (object.Equals(item.Name, this.Name) && object.Equals(item.Wert, this.Wert));
			}

			public override int GetHashCode()
			{
				int a = 0, b = 0;
				if (this.Name != null)
					a = this.Name.GetHashCode();
				if (this.Wert != null)
					b = this.Wert.GetHashCode();
				return a ^ b;
			}

		}

		[Serializable]
		public class SQLComboItem : ComboItem
		{
			/// <summary>
			/// Column 0 becomes the value and column 1 the text, with a DBNull text read as empty;
			/// GetString expects column 1 to hold a string. GetNextItems looks up this constructor
			/// by reflection.
			/// </summary>
			public SQLComboItem(OleDbDataReader dr)
			{
				if (!(dr.GetValue(1) is System.DBNull))
					base.Description = dr.GetString(1);
				else
					base.Description = string.Empty;

				base.Value = dr.GetValue(0);
			}

			public SQLComboItem(string name, object wert, int imageIndex) : base(name, wert, imageIndex)
			{ }

			public virtual string Kurzname
			{
				get
				{
					string n = this.Name;
					int pos;
					// Text before the first tab. A tab at position 0, or no tab, returns the whole
					// name; "AB\tAlpha Beta" gives "AB".
					if ((pos = n.IndexOf('\t')) > 0)
						n = n.Substring(0, pos);
					return n;
				}
			}
			public virtual string Langname
			{
				get
				{
					string n = this.Name;
					int pos;
					// Text after the first tab, "Alpha Beta" for the same name. A missing or
					// leading tab returns the whole name.
					if ((pos = n.IndexOf('\t')) > 0)
						n = n.Substring(pos + 1);
					return n;
				}
			}

		}
		#endregion
	}
}
