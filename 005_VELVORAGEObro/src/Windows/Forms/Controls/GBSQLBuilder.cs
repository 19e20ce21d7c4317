/*
 * Lets the user build a filter condition one comparison at a time. A column is picked from those
 * the filter set shares with the given table, the operator list follows the column's data type,
 * and value editors for that operator are created below the operator box. Pressing the append
 * button turns the editors' contents into SQL literals, validates them through CheckAll, and adds
 * rows of column, operator, criterion and link to an in-memory table shown in the nested
 * StatementListe grid. getStatement joins those rows into one text, setStatement splits such a
 * text back into rows, and the context menu moves that text through the clipboard. The fields
 * _spalte, _operator, _kriterien and _verknüpfung hold the pending condition and are kept current
 * by the combo box handlers.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	#region using directives
	using System;
	using System.Collections;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using VELVORA.Core.Data;
	using VELVORA.Core.Forms;
	using VELVORA.Core.Forms.Components;
	using VELVORA.Core.Forms.Controls;
	using VELVORA.GEObüro.Data.OleDb;
	using VELVORA.GEObüro.ML;

	#endregion

	/// <summary>
	/// Zusammenfassung für GBSQLBuilder.
	/// </summary>
	public class GBSQLBuilder : GBControl
	{
		#region Instanzvariablen
		/// <summary>
		/// Comma-separated German operator tokens per column type; createOperatorComboItems maps
		/// each token to its SQL keyword and the number of values it needs, so a token added here
		/// must also be handled there.
		/// </summary>
		private string boolOperators = "=";
		private string stringOperators = "=,<>,WIE,IN,NICHT IN,LEER,NICHT LEER";
		private string dateOperators = "=,>,<,>=,<=,<>,ZWISCHEN,LEER,NICHT LEER";
		private string numberOperators = "=,>,<,>=,<=,<>,IN,NICHT IN,ZWISCHEN,LEER,NICHT LEER";
		/// <summary>
		/// Operators for foreign key columns, whose bracketed name starts with "[#". Their order
		/// matters, because fillOperatorCombo removes IN and NICHT IN by position.
		/// </summary>
		private string fremdOperators = "=,<>,IN,NICHT IN,LEER,NICHT LEER";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Bracketed column name of the pending condition, as written into the statement row.
		/// </summary>
		private string _spalte;
		/// <summary>
		/// SQL operator of the pending condition; "IS" for operators that take no value.
		/// </summary>
		private string _operator;
		/// <summary>
		/// Two criterion strings built by createKriterien; the second is non-empty only when the
		/// condition is written as a &gt;= / &lt;= pair.
		/// </summary>
		private string[] _kriterien;
		/// <summary>
		/// Link to the next condition: "AND", "OR", or empty for the final condition.
		/// </summary>
		private string _verknüpfung;

		private Windows.Forms.FormFilter.FilterSet filter;
		/// <summary>
		/// Rows of Spalte, Operator, Kriterium and Verknüpfung; this table is the whole statement
		/// and the source of getStatement.
		/// </summary>
		private DataTable _listTable;

		#endregion

        /// <summary>
        /// Editors for the first and second value of the pending condition, replaced whenever the
        /// operator changes; both are null when the operator needs no value.
        /// </summary>
        private System.Windows.Forms.Control c1=null;
        private System.Windows.Forms.Control c2=null;
		private VELVORA.Core.Forms.GBPanel panel1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem kopieren;
		private System.Windows.Forms.MenuItem einfügen;
		private GBSQLBuilder.StatementListe Liste;
		private GBLabel gbLabel5;
		private VELVORA.Core.Forms.GBPanel panel2;
		private VELVORA.Core.Forms.Controls.GBButton anhängen;
		private GBLabel gbLabel4;
		private System.Windows.Forms.ComboBox Operator;
		private GBLabel gbLabel3;
		private GBLabel gbLabel2;
		private GBLabel gbLabel1;
		private System.Windows.Forms.ComboBox andOrCombo;
		private System.Windows.Forms.ComboBox Spalte;
		private VELVORA.Core.Forms.Controls.GBSplitter splitter1;

        #region Konstruktoren & Destruktoren
		/// <summary>
		/// Order matters. The statement table must exist before anything is bound, and the filter
		/// must be stored before fillSpaltenCombo reads its columns. The column handlers are
		/// attached only after filling. The link combo's handler is already attached by
		/// InitializeComponent, so filling it sets _verknüpfung to "AND".
		/// </summary>
		public GBSQLBuilder(Windows.Forms.FormFilter.FilterSet Filter, DataTable table)
		{
			// Pflichtaufruf für Windows Form-Designer-Unterstützung
			InitializeComponent();

			this.filter = Filter;

			// init
			this.createStatementListe();
			this.fillSpaltenCombo( table);
			this.fillVerknüpfungsCombo();

			// events
			this.Spalte.VisibleChanged +=new EventHandler(Spalte_Visible);
			this.Spalte.SelectedIndexChanged +=new EventHandler(Spalte_SelectedIndexChanged);
		}
        /// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base class is called
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBSQLBuilder));
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.kopieren = new System.Windows.Forms.MenuItem();
			this.einfügen = new System.Windows.Forms.MenuItem();
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.Liste = new GEObüro.Windows.Forms.Controls.GBSQLBuilder.StatementListe();
			this.gbLabel5 = new GEObüro.Windows.Forms.Controls.GBLabel();
			this.panel2 = new VELVORA.Core.Forms.GBPanel();
			this.anhängen = new VELVORA.Core.Forms.Controls.GBButton();
			this.gbLabel4 = new GEObüro.Windows.Forms.Controls.GBLabel();
			this.Operator = new System.Windows.Forms.ComboBox();
			this.gbLabel3 = new GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbLabel2 = new GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbLabel1 = new GEObüro.Windows.Forms.Controls.GBLabel();
			this.andOrCombo = new System.Windows.Forms.ComboBox();
			this.Spalte = new System.Windows.Forms.ComboBox();
			this.splitter1 = new VELVORA.Core.Forms.Controls.GBSplitter();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.kopieren,
            this.einfügen});
			// 
			// kopieren
			// 
			this.kopieren.Index = 0;
			resources.ApplyResources(this.kopieren, "kopieren");
			this.kopieren.Click += new System.EventHandler(this.kopieren_Click);
			// 
			// einfügen
			// 
			this.einfügen.Index = 1;
			resources.ApplyResources(this.einfügen, "einfügen");
			this.einfügen.Click += new System.EventHandler(this.einfügen_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Liste);
			this.panel1.Controls.Add(this.gbLabel5);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// Liste
			// 
			resources.ApplyResources(this.Liste, "Liste");
			this.Liste.EnableAnsichten = false;
			this.Liste.Name = "Liste";
			this.Liste.TabStop = false;
			// 
			// gbLabel5
			// 
			resources.ApplyResources(this.gbLabel5, "gbLabel5");
			this.gbLabel5.Name = "gbLabel5";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.anhängen);
			this.panel2.Controls.Add(this.gbLabel4);
			this.panel2.Controls.Add(this.Operator);
			this.panel2.Controls.Add(this.gbLabel3);
			this.panel2.Controls.Add(this.gbLabel2);
			this.panel2.Controls.Add(this.gbLabel1);
			this.panel2.Controls.Add(this.andOrCombo);
			this.panel2.Controls.Add(this.Spalte);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// anhängen
			// 
			resources.ApplyResources(this.anhängen, "anhängen");
			this.anhängen.Name = "anhängen";
			this.anhängen.Click += new System.EventHandler(this.anhängen_Click);
			// 
			// gbLabel4
			// 
			resources.ApplyResources(this.gbLabel4, "gbLabel4");
			this.gbLabel4.Name = "gbLabel4";
			// 
			// Operator
			// 
			this.Operator.Items.AddRange(new object[] {
            resources.GetString("Operator.Items")});
			resources.ApplyResources(this.Operator, "Operator");
			this.Operator.Name = "Operator";
			this.Operator.SelectedIndexChanged += new System.EventHandler(this.Operator_SelectedIndexChanged);
			// 
			// gbLabel3
			// 
			resources.ApplyResources(this.gbLabel3, "gbLabel3");
			this.gbLabel3.Name = "gbLabel3";
			// 
			// gbLabel2
			// 
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// gbLabel1
			// 
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// andOrCombo
			// 
			resources.ApplyResources(this.andOrCombo, "andOrCombo");
			this.andOrCombo.Name = "andOrCombo";
			this.andOrCombo.SelectedIndexChanged += new System.EventHandler(this.andOrCombo_SelectedIndexChanged);
			// 
			// Spalte
			// 
			this.Spalte.Items.AddRange(new object[] {
            resources.GetString("Spalte.Items")});
			resources.ApplyResources(this.Spalte, "Spalte");
			this.Spalte.Name = "Spalte";
			// 
			// splitter1
			// 
			this.splitter1.ControlToHide = this.panel1;
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// GBSQLBuilder
			// 
			this.ContextMenu = this.contextMenu1;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "GBSQLBuilder";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region private Funktionen
		/// <summary>
		/// Offers every filter column except "Abschnitt" whose Wert is set and exists in the table.
		/// The shown text is the filter name, and the stored value is Wert in square brackets
		/// together with the column's data type, which later selects operators and editors.
		/// </summary>
		private void fillSpaltenCombo(DataTable table)
        {
            Spalte.DataSource = null;
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            foreach(Windows.Forms.FormFilter.Spalte s in filter.Spalten)
            {
                //AbschnittSpalte rausfiltern
                if(s.Name!="Abschnitt"&&s.Wert!=null)
                {
                    if(table.Columns.Contains(s.Wert))
                    {
                        items.Add ( new SpaltenComboItem ( "[" + s.Wert + "]", s.Name, table.Columns[s.Wert].DataType));
                    }
                }
            }
            Spalte.DataSource = items;
			Spalte.DisplayMember = "DisplayName";
			Spalte.ValueMember = "ValueName";
        }

		/// <summary>
		/// The third entry has an empty SQL value: choosing it marks the condition as the last one,
		/// after which CheckAll refuses further appends.
		/// </summary>
		private void fillVerknüpfungsCombo()
		{
			VerknüpfungComboItem item;

			System.Collections.ArrayList items = new System.Collections.ArrayList();

			item = new VerknüpfungComboItem("AND", ml.ml_string(4823,"UND"));
			items.Add ( item );

			item = new VerknüpfungComboItem("OR", ml.ml_string(4824,"ODER"));
			items.Add ( item );

			item = new VerknüpfungComboItem("", ml.ml_string(314,"Fertig"));
			items.Add ( item );

			andOrCombo.DataSource = items;
			andOrCombo.DisplayMember = this.GetDisplayMember();
			andOrCombo.ValueMember = "Englisch";
			// Selecting the first entry raises the change handler, so _verknüpfung starts as
			// "AND".
			andOrCombo.SelectedIndex = 0;
		}
		/// <summary>
		/// Picks the operator token list by the column's data type name. Integer columns whose
		/// stored name begins with "[#" are foreign keys and get the reduced list. An unrecognized
		/// type yields a list built from the error text alone.
		/// </summary>
		private void fillOperatorCombo(SpaltenComboItem sp)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			switch(sp.Datentyp)
			{
				case "System.String":
					items = this.createOperatorComboItems ( stringOperators.Split(','));
					break;
				case "System.Double":
					items = this.createOperatorComboItems (  numberOperators.Split(','));
					break;
				case "System.Single":
					items = this.createOperatorComboItems (  numberOperators.Split(','));
					break;
				case "System.Decimal":
					items = this.createOperatorComboItems (  numberOperators.Split(','));
					break;

				case "System.Float":
					items = this.createOperatorComboItems (  numberOperators.Split(','));
					break;

				case "System.DateTime":
					items = this.createOperatorComboItems (  dateOperators.Split(','));
					break;

				case "System.Boolean":
					items = this.createOperatorComboItems (  boolOperators.Split(','));
					break;

				case "System.Int32":
					//prüfen ob Fremdschlüssel, dann nur bestimmte Operatoren...
					if( sp.ValueName.StartsWith("[#") )
					{
						items = this.createOperatorComboItems ( fremdOperators.Split(','));
						//Anzahl der Einträge in Fremdtabelle prüfen...
						// wenn 'viele', kein 'IN'
						int anzahl = Int32.MaxValue;
						//liegt auch in rIDs [...] String drin
						string tableName =  getTableName ( sp );
						// Counts the rows of the referenced table GB<name>. A failing query or
						// cast leaves anzahl at Int32.MaxValue, so the list operators are dropped
						// as well.
						try
						{
						anzahl = (int)GBDB.Instance.CreateCommand ( "select count(*) from GB"+tableName ) .ExecuteScalar();
						}
						catch{}

						// In the foreign list "=,<>,IN,NICHT IN,LEER,NICHT LEER", the first
						// removal at index 2 drops IN, and the second drops NICHT IN, which has
						// moved up into index 2.
						if(anzahl>1000)
						{
							items.RemoveAt(2);
							items.RemoveAt(2);
						}
					}
					else
						items = this.createOperatorComboItems (  numberOperators.Split(','));

					break;
				default:
					items = this.createOperatorComboItems ( new string[] { ml.ml_string(2455,"ungültiger Datentyp")} );
					break;
			}

			Operator.DataSource = items;
			Operator.DisplayMember = this.GetDisplayMember();
			Operator.ValueMember = "Englisch";
		}
		/// <summary>
		/// German UIs show the Deutsch text and all others the Englisch value, which for operators
		/// is the SQL keyword itself.
		/// </summary>
		private string GetDisplayMember()
		{
			if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
			{
				return "Deutsch";
			}
			else
			{
				return "Englisch";
			}
		}

		/// <summary>
		/// Maps each German token to an item of SQL keyword, shown token and value count. The count
		/// is 1 for comparisons and WIE (LIKE), 2 for ZWISCHEN (BETWEEN), and 0 for LEER and NICHT
		/// LEER (NULL, NOT NULL). It is 999 for IN and NICHT IN, which createValueControls treats
		/// as one list editor.
		/// </summary>
		private System.Collections.ArrayList createOperatorComboItems ( string [] items)
		{
			// The start value is never null, so a token matched by no case adds the item built
			// before it, or this empty one if it comes first.
			OperatorComboItem item = new OperatorComboItem("","",0);
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			foreach(string s in items)
			{
				switch(s)
				{
					case ">=": case "<=": case "<>": case "<": case "=": case ">":
						item = new OperatorComboItem ( s, s, 1);
						break;
					case "WIE":
						item = new OperatorComboItem("LIKE", s, 1);
						break;
					case "IN":
						item = new OperatorComboItem(s, s, 999);
						break;
					case "NICHT IN":
						item = new OperatorComboItem("NOT IN",s,999);
						break;
					case "ZWISCHEN":
						item = new OperatorComboItem("BETWEEN", s, 2);
						break;
					case "LEER":
						item = new OperatorComboItem("NULL", s, 0);
						break;
					case "NICHT LEER":
						item = new OperatorComboItem("NOT NULL", s,0);
						break;
				}
				if(item!=null) result.Add(item);
			}

			return result;
		}

		/// <summary>
		/// Builds the four-column statement table and binds it to the grid. New grid rows and
		/// sorting are disabled, so rows appear only through appendSingleStatement and in statement
		/// order.
		/// </summary>
		private void createStatementListe()
		{
			_listTable = new DataTable();
			_listTable.Columns.Add("Spalte", typeof(string));
			_listTable.Columns.Add("Operator", typeof(string));
			_listTable.Columns.Add("Kriterium", typeof(string));
			_listTable.Columns.Add("Verknüpfung", typeof(string));

			Liste.setDataSource(_listTable);
			((CustomDataGrid)Liste.DataGrid).AllowNew = false;
			Liste.DataGrid.AllowSorting = false;
			Liste.ReadOnly = true;
		}

		/// <summary>
		/// Removes the value editors and clears both combos after an append; with nothing selected,
		/// the combo handlers leave the stored pending values unchanged.
		/// </summary>
		private void clearFields()
		{
			if(c1!=null)  panel2.Controls.Remove(c1);
			if(c2!=null)  panel2.Controls.Remove(c2);

			Spalte.SelectedIndex = -1;
			Operator.SelectedIndex = -1;
			Spalte.Focus();
		}

		#region überschriebene Funktionen
		/// <summary>
		/// Returns true when validation fails, which is why anhängen_Click appends only on false.
		/// It checks column, operator and first criterion in that order and reports the first gap
		/// at its control. It then refuses to append when the last row already has an empty link,
		/// meaning the statement was closed with "Fertig".
		/// </summary>
		public override bool CheckAll()
		{
			if(_spalte == null ||_spalte == string.Empty)
			{
				this.ErrorMessage(Spalte, ml.ml_string(2456,"Nicht alle notwendigen Eingaben getätigt!"));
				return true;
			}
			if(_operator==null||_operator == string.Empty)
			{
				this.ErrorMessage(Operator, ml.ml_string(2456,"Nicht alle notwendigen Eingaben getätigt!"));
				return true;
			}
			// _kriterien[0] is null when an IN list had no entries, because manyKriterien returns
			// null then.
			if(_kriterien==null||_kriterien[0]==null||_kriterien[0] == string.Empty)
			{
				this.ErrorMessage(Liste, ml.ml_string(2456,"Nicht alle notwendigen Eingaben getätigt!"));
				return true;
			}

			if(_listTable.Rows.Count>0)
			{
				DataRow r = _listTable.Rows[_listTable.Rows.Count-1];
				if(r["Verknüpfung"] is DBNull ||r["Verknüpfung"].ToString()==string.Empty)
				{
					this.ErrorMessage(Liste, ml.ml_string(2457,"Statement bereits abgeschlossen! Die letzte Bedingung ist bereits als 'fertig' gekennzeichnet."));
					return true;
				}
			}

			return base.CheckAll();
		}
		#endregion
		#endregion

		#region Ereignishandler-Funktionen
		/// <summary>
		/// Setting -1 before 0 forces a change event even if the first column was already selected,
		/// so the operator list and editors are rebuilt each time the control becomes visible.
		/// </summary>
		private void Spalte_Visible (object sender, EventArgs e)
		{
			if(Spalte.Visible)
			{
				Spalte.SelectedIndex = -1;
				Spalte.SelectedIndex = 0;
			}
		}
		private void Spalte_SelectedIndexChanged(object sender, EventArgs e)
		{
			SpaltenComboItem item = (SpaltenComboItem)Spalte.SelectedItem;
			if(item!=null)
			{
				_spalte = item.ValueName;
				this.fillOperatorCombo (item);
			}
		}
		/// <summary>
		/// Operators without values are stored as "IS", so with the criterion from createKriterien
		/// a row reads e.g. "[col] IS NOT NULL".
		/// </summary>
		private void Operator_SelectedIndexChanged(object sender, EventArgs e)
		{
			OperatorComboItem item = (OperatorComboItem)Operator.SelectedItem;
			SpaltenComboItem spalteItem = (SpaltenComboItem)Spalte.SelectedItem;
			if(item!=null && spalteItem !=null)
			{
				if(item.AnzahlKriterien>0)
					_operator = item.Englisch;
				else
					_operator = "IS";
				this.createValueControls ( spalteItem, item );
			}
		}
		private void andOrCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			VerknüpfungComboItem item = (VerknüpfungComboItem)andOrCombo.SelectedItem;
			_verknüpfung = item.Englisch;
		}

		/// <summary>
		/// Criteria are read first because CheckAll validates them. A non-empty second criterion is
		/// written as two rows: column &gt;= first with AND, then column &lt;= second with the
		/// chosen link. For example, ZWISCHEN 5 and 10 gives "[col] &gt;= 5 AND [col] &lt;= 10".
		/// </summary>
		private void anhängen_Click(object sender, EventArgs e)
		{
			this._kriterien = this.createKriterien();
			if(!this.CheckAll ( ))
			{
				if(_kriterien[1]!=string.Empty)
				{
					this.appendSingleStatement ( _spalte, ">=", _kriterien[0], "AND");
					this.appendSingleStatement ( _spalte, "<=", _kriterien[1], _verknüpfung);
				}
				else
				{
					appendSingleStatement ( _spalte, _operator, _kriterien[0], _verknüpfung);
				}
				this.clearFields();
			}
		}
		/// <summary>
		/// Copies the text from getStatement, which also clears the last row's link in the table.
		/// </summary>
		private void kopieren_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetDataObject ( getStatement() );
		}
		private void einfügen_Click(object sender, System.EventArgs e)
		{
			// With no text on the clipboard, filterDef is null, and the exception this raises
			// inside setStatement is caught below and reported.
			string filterDef = (string)Clipboard.GetDataObject().GetData(typeof(string));
			try
			{
				this.setStatement ( filterDef );
			}
			catch
			{
				this.ErrorMessage (this, ml.ml_string(2458, "Konnte Statement aus Zwischenablage nicht lesen!" ));
			}
		}
		#endregion

		#region Funktionen zum Erstellen von Controls
		/// <summary>
		/// Replaces the value editors to match the operator's value count: one for 1, two for 2,
		/// none for 0. For 999 (IN lists) it creates a foreign key editor or a plain text box
		/// holding a comma-separated list.
		/// </summary>
		private void createValueControls ( SpaltenComboItem s, OperatorComboItem o)
		{
			if(c1!=null)  panel2.Controls.Remove(c1);
			if(c2!=null)  panel2.Controls.Remove(c2);
            

			c1 = null;
			c2 = null;
			switch(o.AnzahlKriterien)
			{
				case 1:
					c1 = this.createSingleControl ( s, o);
					break;
				case 2:
					c1 = this.createSingleControl ( s, o);
					c2 = this.createSingleControl ( s, o);
					break;
				case 0:
					break;
				default:
					if(s.ValueName.StartsWith("#")||s.ValueName.StartsWith("[#"))
						c1 = this.createFremdschüsselControl(s, o) ;
					else
						c1 = new GBTextBox();
					break;
			}

			if(c1!=null)
			{
				// A checkbox list stretches to the panel's right edge and down to just above the
				// link combo; other editors take the operator box's size. All are placed 24 pixels
				// below the operator box.
				if(c1 is ListView)
				{
					c1.Width = panel2.Width - Operator.Left - 4;
					c1.Height = andOrCombo.Top - Operator.Top - Operator.Height - 6;
				}
				else
				{
					c1.Size = Operator.Size;
				}
				c1.Left = Operator.Left;
				c1.Top = Operator.Top + 24;
				c1.TabIndex = 4;
				panel2.Controls.Add(c1);
			}

			if(c2!=null)
			{
				c2.Size = c1.Size;
				c2.Location = c1.Location;
				// Places the second editor right of the first with a 40-pixel gap; e.g. left 100
				// and width 120 give 260.
				c2.Left = c2.Width + c2.Left + 40;
				c2.TabIndex = 5;
				panel2.Controls.Add(c2);
			}
			this.panel2.Refresh();
		}
		/// <summary>
		/// Chooses an editor by column type name: integer columns whose stored name starts with "#"
		/// or "[#" become foreign key editors, and unknown types get a plain text box.
		/// </summary>
		private Control createSingleControl ( SpaltenComboItem s, OperatorComboItem o)
		{
			Control c;

			switch(s.Datentyp)
			{
				case "System.Int32":
					if(s.ValueName.StartsWith("#")||s.ValueName.StartsWith("[#"))
						c = this.createFremdschüsselControl(s, o) ;
					else
						c = new GBIntegerTextBox();
					break;
				case "System.String":
					c = new GBTextBox();
					break;
				case "System.Boolean":
					c = new GBCheckBox();
					break;
				case "System.Double":
					c = new GBDoubleTextBox();
					break;
				case "System.Single":
					c = new GBFloatTextBox();
					break;
				case "System.Decimal":
					c = new GBCurrencyTextBox();
					break;
				case "System.DateTime":
					c = new GBDateTimePicker();
					break;
				default:
					c = new GBTextBox();
					break;
			}
			return c;
		}


		/// <summary>
		/// Drops the first two characters, then cuts at the next "#" or otherwise drops the last
		/// character. So "[#Auftrag]" gives "Auftrag" and "[#Adresse#x]" gives "Adresse".
		/// </summary>
		private string getTableName ( SpaltenComboItem sp )
		{
			string tableName = sp.ValueName.Substring(2);
			int fremdIndex = tableName.IndexOf("#");
			if(fremdIndex>=0)
			{
				tableName = tableName.Substring(0,fremdIndex);
			}
			else
			{
				tableName = tableName.Remove(tableName.Length-1,1);
			}
			return tableName;
		}

		/// <summary>
		/// For = and &lt;&gt; it returns a single-choice combo for the table. For other operators
		/// it returns a checkbox list of the table's rows, each showing the name field and tagged
		/// with the integer ID that later becomes the criterion.
		/// </summary>
		private Control createFremdschüsselControl ( SpaltenComboItem sp, OperatorComboItem op)
		{
			if(op.Englisch=="="||op.Englisch=="<>")
			{
				return GBComboBox.CreateComboBox( getTableName ( sp ) );
			}
			else
			{
				string tableName = getTableName ( sp );
				ListView result = new ListView();
				result.Activation = ItemActivation.OneClick;
				result.Alignment = ListViewAlignment.Top;
				result.Anchor = AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top;
				result.View = View.List;
				result.AutoArrange = false;
				result.CheckBoxes = true;
				result.FullRowSelect = false;
				// The display field is "Name" by default, or "Kurzname" when the setting asks for
				// it and the table is not Mitarbeiter. "Nummer" is used for Auftrag and an
				// AdressDataManager expression for Adresse; these later rules override the earlier
				// ones.
				string nameField = "Name";
				string typName = string.Format("GB{0}", tableName);
				bool showKurzname = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor(typName);
				if(tableName!="Mitarbeiter"&&showKurzname) nameField = "Kurzname";
				if(tableName=="Auftrag") nameField = "Nummer";
                else if(tableName == "Adresse") {
                    var dataManager = new VELVORA.GEObüro.Data.AdressDataManager();
                    nameField = dataManager.FirmaOderPersonOhneLF;
                }

				string command="select ID," + nameField + " from GB"+tableName + " order by " + nameField;
				try
				{
					using(System.Data.OleDb.OleDbDataReader reader = GBDB.Instance.CreateCommand(command).ExecuteReader())
					{
						while(reader.Read())
						{
							//wenn Name null, dann Eintrag auslassen
							if(!(reader.GetValue(1) is DBNull))
							{
								ListViewItem item = new ListViewItem(reader.GetString(1));
								item.Tag = reader.GetInt32(0);
								result.Items.Add(item);
							}
						}
					}
				}
				catch
				{
					// On any read error the message names the table, and the list is still
					// returned with the rows read before the error.
					this.ErrorMessage (string.Format(ml.ml_string(1691, "Tabelle GB{0} konnte nicht gefunden werden!"), tableName ) );
				}
				
                return result;
			}
		}

		#endregion

		#region Funktionen zum Auslesen der Kriterien und Erstellen der SQL-Statements
		/// <summary>
		/// Selects by the German operator token, or by the combo text when no item is bound. Slot 1
		/// stays empty except for ZWISCHEN and for = / WIE on a DateEdit. In that case the day is
		/// widened to a range from 12:00:00AM to 11:59:59PM, which anhängen_Click writes as a &gt;=
		/// / &lt;= pair.
		/// </summary>
		private string[] createKriterien()
		{
			string[] result= new string[2];
			string opText = (Operator.SelectedItem is OperatorComboItem) ? ((OperatorComboItem)Operator.SelectedItem).Deutsch : Operator.Text;
			switch(opText)
			{
				case ">=" : case "<=" : case "<>" : case "WIE": case ">" : case "<" : case "=":
					if(c1 is DateEdit)
					{
						if(opText=="=" ||opText=="WIE")
						{
							// Dates are written month first with the invariant culture inside #
							// delimiters, independent of the user's locale.
							result[0]="#"+Convert.ToDateTime(c1.Text).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)+" 12:00:00AM#";
							result[1]="#"+Convert.ToDateTime(c1.Text).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)+" 11:59:59PM#";
						}
						else
						{
							result[0]=oneKriterium(c1);
							result[1]=string.Empty;
						}
					}
					else
					{
						result[0] = oneKriterium(c1);
						result[1] = string.Empty;
					}
					break;
				case "IN":
				case "NICHT IN":
					result[0] = manyKriterien (c1);
					result[1] = string.Empty;
					break;
				case "ZWISCHEN":
					result[0] = oneKriterium (c1);
					result[1] = oneKriterium (c2);
					break;
				// LEER and NICHT LEER need no editor; their criterion completes the "IS" operator
				// set in Operator_SelectedIndexChanged.
				case "LEER":
					result[0] = "NULL";
					result[1] = string.Empty;
					break;
				case "NICHT LEER":
					result[0]="NOT NULL";
					result[1]=string.Empty;
					break;
				default:
					result[0] = string.Empty;
					result[1] = string.Empty;
					break;
			}

			return result;
		}  

		/// <summary>
		/// Converts one editor to an SQL literal. Missing or empty input gives an empty string,
		/// which CheckAll rejects when it is the first criterion. Combo, checkbox and list editors
		/// are checked first because their value is not taken from Text.
		/// </summary>
		private string oneKriterium ( Control c )
		{
			if(c==null) return string.Empty;

			if(c is GEObüroComboBox)
			{
				return ((GEObüroComboBox)c).SelectedValue ?. ToString ( ) ?? "";
			}
			if( c is CheckBox )
			{
				// bool.ToString, so the criterion is "True" or "False".
				return ((CheckBox)c).Checked.ToString();
			}
			if( c is GBCheckBox)
			{
				return ( (((GBCheckBox)c).CheckState == CheckState.Checked) ? true : false ).ToString();
			}
			if(c is ListView)
			{
				ListView lv = c as ListView;

				// Only the first checked or selected item counts; its tag is the row ID.
				if(lv.CheckBoxes)
				{
					if(lv.CheckedItems.Count > 0) return lv.CheckedItems[0].Tag.ToString();
					return string.Empty;
				}
				else
				{
					if(lv.SelectedItems.Count>0) return lv.SelectedItems[0].Tag.ToString();
					return string.Empty;
				}
			}
			if(c.Text==null|| c.Text.Length == 0) return string.Empty;

			// Remaining editors are formatted by the selected column's type name.
			switch(((SpaltenComboItem)Spalte.SelectedItem).Datentyp)
			{
				case "System.String":
					if(this._operator == "LIKE")
					{
						// Single quotes are doubled so the text stays one literal; e.g. it's
						// becomes 'it''s'. With LIKE the text is wrapped in % on both sides, so it
						// matches anywhere in the value.
						return ( "'%" + c.Text.Replace("'", "''") + "%'" );
					}
					return ( "'" + c.Text.Replace("'", "''") + "'" );
				case "System.DateTime":
					return ( "#" + Convert.ToDateTime(c.Text).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#" );
				case "System.Double":
					// Invariant formatting gives a point as decimal separator whatever the
					// culture, so 1,5 typed on a German system becomes 1.5.
					return ( ((GBDoubleTextBox)c).Value.ToString(CultureInfo.InvariantCulture) );
				case "System.Single":
					return ( ((GBFloatTextBox)c).Value.ToString(CultureInfo.InvariantCulture) );
				case "System.Decimal":
					return ( ((GBCurrencyTextBox)c).Value.ToString(CultureInfo.InvariantCulture) );
				case "System.Int32":
					return ( c.Text );
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Builds a parenthesised, comma-separated list of quoted values for IN and NOT IN. From a
		/// checkbox list, every checked item's ID is quoted. From a text editor, the text is split
		/// at commas, empty pieces are skipped, and the rest are trimmed with quotes doubled, so
		/// "a, b,,c" gives ('a','b','c'). With no entries it returns null.
		/// </summary>
		private string manyKriterien ( Control c )
		{
			//im Grunde sind hier nur drei Typen als Eingabe denkbar:
			//EditText mit Ganzzahl, Liste oder Combo mit Fremdwert

			StringBuilder sb = new StringBuilder();
			SpaltenComboItem sp = (SpaltenComboItem)Spalte.SelectedItem;

			if(c!=null)
			{
                if(c is ListView)
                {
                    foreach(ListViewItem item in ((ListView)c).Items)
                    {
                        if(item.Checked)
                        {
                            sb.Append("'" + item.Tag?.ToString() + "',");
                        }
                    }
                }
                else
                {
                    string[] splits = c.Text.Split(",".ToCharArray());
                    foreach(string s in splits)
                    {
                        if(s.Length>0)
                        {
                            sb.Append("'" + s.Trim().Replace("'", "''") + "',");
                        }
                    }
                }
			}

			if(sb.Length==0) return null;
			// Drops the trailing comma left by the last entry.
			sb.Length--;

			return "("+sb+")";

		}

		/// <summary>
		/// Any link other than AND or OR, including the empty one from "Fertig", is stored as
		/// empty, marking the row as the last condition. The new row is then selected in the grid.
		/// </summary>
		private void appendSingleStatement(string _spalte, string vergleichsOp, string kriterien, string verknüpfung )
		{
			if(verknüpfung!="AND" && verknüpfung!="OR"){
				verknüpfung = string.Empty;
			}
			_listTable.Rows.Add( new object[]{_spalte, vergleichsOp, kriterien, verknüpfung} );
			Liste.DataGrid.Select(_listTable.Rows.Count-1);
		}

		/// <exclude/>
		public string getStatement()
		{
			// Joins every cell of every row, each followed by a space, after clearing the last
			// row's link in the table itself. Rows ([a], =, 1, AND) and ([b], IS, NULL, "") give
			// "[a] = 1 AND [b] IS NULL" followed by two spaces.
			StringBuilder sb = new StringBuilder();
			if(_listTable.Rows.Count>0)
			{
				DataRow r = _listTable.Rows[_listTable.Rows.Count-1];
				if(!(r["Verknüpfung"] is DBNull)&&!(r["Verknüpfung"].ToString() == string.Empty))
				{
					r["Verknüpfung"]=string.Empty;
				}
			}
			foreach(DataRow r in _listTable.Rows)
			{
				foreach(object o in r.ItemArray)
				{
					sb.Append(o.ToString() + " ");
				}
			}
			return sb.ToString();
		}

		/// <exclude/>
		public void setStatement ( string filterDef)
		{
			// Replaces the current rows. The text is split at single spaces and cut after each
			// word that is exactly AND or OR, and the remaining words form the last group.
			_listTable.Rows.Clear();
			//in einzelne Statements zerlegen und einSstringarray
			ArrayList statements = new ArrayList();
			StringBuilder sb = new StringBuilder();
			string[] words = filterDef.Split(" ".ToCharArray());
			for(int i=0;i<words.Length;i++)
			{
				sb.Append(words[i]+" ");
				if(words[i]=="AND"||words[i]=="OR"||i==words.Length-1)
				{
					statements.Add(sb.ToString());
					sb.Remove(0,sb.Length);
				}
			}

			// Each group but the last ends in its link, while the last is parsed with last=true so
			// its final word stays in the criterion. Groups lacking a column, operator or
			// criterion are skipped.
			string[] condition = new string[4];
			for(int i=0;i<statements.Count;i++)
			{
				words = statements[i].ToString().Split(" ".ToCharArray());
				if(i<statements.Count-1)
					condition = this.extractStatement ( words, false );
				else
					condition = this.extractStatement ( words, true );
				if(condition[0]!=string.Empty&&condition[1]!=string.Empty&&condition[2]!=string.Empty)
				{
					appendSingleStatement ( condition[0], condition[1], condition[2], condition[3] );
				}
			}
		}

		/// <summary>
		/// The first non-empty word is the column, the second the operator, and the last non-empty
		/// word the link; the words between form the criterion, each followed by a space. "[a] = 1
		/// AND " gives [a], =, "1 " and AND. With last set, the final word joins the criterion
		/// instead, so "[b] IS NOT NULL" gives criterion "NOT NULL" and an empty link.
		/// </summary>
		private string[] extractStatement( string[] words, bool last )
		{
			string[] result = new string[4];
			string spalte=string.Empty;
			string op=string.Empty;
			string k1=string.Empty;
			string k2=string.Empty;
			int k1i=-1;
			int k2i=-1;
			for(int i=0;i<words.Length;i++)
			{
				if(words[i].Length>0)
				{
					if(spalte==string.Empty) spalte=words[i];
					else if(op==string.Empty)
					{
						op=words[i];
						k1i = i+1;
					}
				}
			}
			// Stops above index 0, which holds the column.
			for(int i=words.Length-1; i>0;i--)
			{
				if(words[i].Length>0)
				{
					k2 = words[i];
					k2i = i;
					break;
				}
			}
			StringBuilder sb = new StringBuilder();
			for(int i=k1i; i<k2i; i++)
			{
				sb.Append(words[i]+" ");
			}
			if(last) 
			{
				sb.Append(k2);
				k2=string.Empty;
			}
			k1=sb.ToString();
			result[0]=spalte;
			result[1]=op;
			result[2]=k1;
			result[3]=k2;
			return result;
		}
		#endregion

        #region Unter-Klassen

        /// <summary>
        /// Grid for the statement rows with localized headers. Only the link column gets an
        /// editable combo of AND and OR; all other columns are read-only.
        /// </summary>
        public class StatementListe : GBBasisListe
        {
            private ComboBox cbo;

            public StatementListe() : base()
            {
                MappingHeaderTextHash.Add("OPERATOR", ml.ml_string(1829, "Operator"));
                MappingHeaderTextHash.Add("KRITERIUM", ml.ml_string(1699, "Kriterium"));
                MappingHeaderTextHash.Add("VERKNÜPFUNG", ml.ml_string(1830, "Verknüpfung"));
            }

            private string GetDisplayMember()
            {
                if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName ==
                   "de")
                {
                    return "Deutsch";
                }
                else
                {
                    return "Englisch";
                }
            }

            protected override CustomDataGridColumnStyle
                CreateColumnStyle(DataColumn c,
                                  CustomDataGridColumnStyle cs)
            {
                // The link column is edited through a combo whose Englisch value is written
                // straight into the row by cbo_SelectedIndexChanged.
                if(c.ColumnName == "Verknüpfung")
                {
                    cbo = new ComboBox();
                    ArrayList cbDatasource = new ArrayList();
                    cbDatasource.Add(new VerknüpfungComboItem("AND", "AND"));
                    cbDatasource.Add(new VerknüpfungComboItem("OR", "OR"));
                    cbo.DataSource = cbDatasource;
                    cbo.DisplayMember = this.GetDisplayMember();
                    cbo.ValueMember = "Englisch";
                    cbo.SelectedIndexChanged +=
                        new EventHandler(this.cbo_SelectedIndexChanged);

                    cs = new CustomDataGridColumnStyle(this.cbo);

                    cs.MappingName = c.ColumnName;
                    cs.ReadOnly = false;
                }
                else
                {
                    cs = base.CreateColumnStyle(c, cs);

                    if(cs != null)
                    {
                        cs.ReadOnly = true;
                    }
                }
                return cs;
            }

            /// <summary>
            /// Moves the currency manager to the table row for the grid's Hti row before writing,
            /// so the chosen AND or OR lands in that row. A position of -1 leaves the table
            /// unchanged.
            /// </summary>
            private void cbo_SelectedIndexChanged(object sender, EventArgs e)
            {
                VerknüpfungComboItem item =
                    (VerknüpfungComboItem)cbo.SelectedItem;
                //wichtig, da direkt an der Tabelle operiert wird!

                this.DataGrid.CurrencyManager.Position =
                    this.DataGrid.GetTableRowNumber(this.DataGrid.Hti.Row);

                if(this.DataGrid.CurrencyManager.Position != -1)
                {
                    ((DataRowView)this.DataGrid.CurrencyManager.Current).Row[
                        "Verknüpfung"] = item.Englisch;
                }
            }
        }
        #endregion
    }
}
