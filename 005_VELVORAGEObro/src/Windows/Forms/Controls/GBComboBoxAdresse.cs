/*
 * Provides an address combo box whose list is filled from GBAdresse rows. Each entry's text
 * combines the short name, the persons, the firm and the postal address. The constructor sets the
 * select column list through ShowAnschrift, the sort order and the ID name, and ComboItemAdresse
 * reads those columns by position and by name to build each entry. Typed search text goes through
 * ProcessSearch, which either stores a join in the shared join field or returns a plain clause,
 * and setwhere appends fixed filters. Cut and paste exchange an address DataSet through the
 * clipboard, so another instance can select the same address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Data.Tooltip;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata.Compilers;
using SqlKata;
using System.Runtime.CompilerServices;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxAdresse : AdressToolTipComboBox, ISettings
	{
		[Serializable]
		public class ComboItemAdresse : ItemTextColorComboBox.TextColorComboItem
		{
			/// <summary>
			/// Builds the text in this order: column 1 (the short name or null), then persons and
			/// firm from addNamen, then columns 3 to 5, which the what string fills with Strasse,
			/// PLZ and Ort or with nulls. Example: short name "K", surname "N", first name "V",
			/// street "S 1", PLZ "P" and Ort "O" give "K, N, V, S 1, P O".
			/// </summary>
			public ComboItemAdresse(OleDbDataReader dr) : base(dr)
			{
				StringBuilder stringBuilder = new StringBuilder(100);
				stringBuilder.Append(dr[1].ToString());
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append(", ");
				}
				if (!IsAnonymisiert(dr))
				{
					addNamen(stringBuilder, dr);
					// Columns whose name ends in "name" are skipped. Every other value gets a
					// comma and a space, except PLZ, which gets only a space so that postcode and
					// town stay together.
					for (int i = 3; i < 6; i++)
					{
						if (!dr.IsDBNull(i))
						{
							string name = dr.GetName(i).ToLower();
							if (name.EndsWith("name"))
							{
								continue;
							}
							string @string = dr.GetString(i);
							if (@string.Length > 0)
							{
								stringBuilder.Append(@string);
								if (name != "plz")
								{
									stringBuilder.Append(',');
								}
								stringBuilder.Append(' ');
							}
						}
					}
					// Drops the final ", " left by the last address part or, when there is no
					// address, by addNamen. The Trim below strips leading separators, such as the
					// lone ", " written for a row with no name at all.
					if (stringBuilder.Length > 2)
					{
						stringBuilder.Length -= 2;
					}
				}
				else
				{
					stringBuilder.Append("anonymisiert");
				}
				name = stringBuilder.ToString().Trim(' ', ',');
			}

			/// <summary>
			/// Appends firm and persons, each part followed by ", ". A missing first name is
			/// replaced by the ANREDE name of the salutation column, and an empty first surname is
			/// replaced by the second. With AdressenComboboxPersonZuerst off, firm and department
			/// come first; with it on, the person comes first, then firm and department. Example:
			/// surname N, first name V, second surname N and second first name W give "N, V", the
			/// joiner, then "W, ", because an equal second surname is not repeated.
			/// </summary>
			private void addNamen(StringBuilder s, OleDbDataReader dr)
			{
				string vorname = dr["Vorname"].ToString();
				if (vorname.Length == 0 && dr["#PAnrede"] is int)
				{
					vorname = ((ANREDE)(int)dr["#PAnrede"]).ToString();
				}
				string nachname = dr["Nachname"].ToString();

				string vorname2 = dr["Vorname2"].ToString();
				if (vorname2.Length == 0 && dr["#PAnrede#PAnrede2"] is int)
				{
					vorname2 = ((ANREDE)(int)dr["#PAnrede#PAnrede2"]).ToString();
				}
				string nachname2 = dr["Nachname2"].ToString();

				if (string.IsNullOrWhiteSpace(nachname))
				{
					nachname = nachname2;
				}

				// Line breaks inside the firm name become ", " so that the entry stays on one
				// line.
				string firma = dr["firma"].ToString().Replace(Environment.NewLine, ", ");
				string abteilung = dr["Abteilung"].ToString();
				bool hatFirma = firma.Length > 0;
				if (hatFirma && !GEObüroMain.GBEinstellungen.AdressenComboboxPersonZuerst)
				{
					s.Append(firma);
					s.Append(", ");
					if (abteilung.Length > 0)
					{
						s.Append(abteilung);
						s.Append(", ");
					}
				}
				// Without a surname only the first name or salutation is written; if that is empty
				// too, the lone ", " is trimmed later.
				if (nachname.Length == 0)
				{
					s.Append(vorname + ", ");
				}
				else
				{
					s.Append(nachname);
					s.Append(", ");
					if (vorname.Length > 0)
					{
						s.Append(vorname);
					}
					if (nachname2.Length > 0)
					{
						s.Append(ml.ml_string(2013, " und "));
						if (nachname != nachname2)
						{
							s.Append(nachname2);
							s.Append(", ");
						}
					}
					if (vorname2.Length > 0)
					{
						s.Append(vorname2);
					}
					s.Append(", ");
				}
				if (hatFirma && GEObüroMain.GBEinstellungen.AdressenComboboxPersonZuerst)
				{
					s.Append(firma);
					s.Append(", ");
				}
				// The department is written here only when the firm-first branch above has not
				// already written it.
				if (!hatFirma || GEObüroMain.GBEinstellungen.AdressenComboboxPersonZuerst)
				{
					if (abteilung.Length > 0)
					{
						s.Append(abteilung);
						s.Append(", ");
					}
				}
			}

			/// <summary>
			/// A null or non-boolean anonym value counts as not anonymised.
			/// </summary>
			private bool IsAnonymisiert(OleDbDataReader dr)
			{
				return (dr["anonym"] as bool?).GetValueOrDefault();
			}
		}

		private bool showAnschrift = true;

		private bool showKurzname;

		private bool isCreateControl;

		[DefaultValue(true)]
		public bool ShowAnschrift
		{
			get
			{
				return showAnschrift;
			}
			set
			{
				// Rebuilds the select column list. The column positions must match
				// ComboItemAdresse, which reads column 1 and columns 3 to 5 by index. The Kurzname
				// part uses showKurzname, so that field has to be set before this setter runs, as
				// the constructor does.
				if (!Designer.DesignMode)
				{
					showAnschrift = value;
					what = "GBAdresse.ID," + (showKurzname ? "Kurzname" : "null as Kurzname") + ",'' as Name," + (showAnschrift ? new VELVORA.GEObüro.Data.AdressDataManager().Strasse + " as Strasse,PLZ,Ort," : "null,null,null,") + "#Adresse#übergeordnet as übergeordneteID, archiviert,Anrede, Anrede as _Anrede,#PAnrede, Vorname, Nachname,#PAnrede#Panrede2, Vorname2, Nachname2, Firma, Abteilung, anonym";
				}
			}
		}

		[DefaultValue(true)]
		public bool SearchOnLeave { get; set; } = true;


		public GBComboBoxAdresse()
		{
			base.DynamicSearchActive = true;
			Name = "GBComboBoxAdresse";
			if (!Designer.DesignMode)
			{
				base.comboItemClass = typeof(ComboItemAdresse);
				AddToContextMenu_ShowArchiviert();
				showKurzname = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBAdresse");
				ShowAnschrift = true;
				// With short names shown, rows with an empty short name sort under 'zzz', behind
				// most named rows. In the firm-first order, isnull falls back to the surname when
				// Firma is null. GBAdresse.ID at the end gives ties a fixed order.
				_order = (showKurzname ? "case when Kurzname is null or Kurzname='' then 'zzz' else Kurzname end," : string.Empty);
				if (GEObüroMain.GBEinstellungen.AdressenComboboxPersonZuerst)
				{
					_order += "Nachname, Vorname, cast(Firma as varchar(40)),GBAdresse.ID";
				}
				else
				{
					_order += "isnull(cast(Firma as varchar(40)),Nachname),Nachname, Vorname,GBAdresse.ID";
				}
				idname = "GBAdresse.ID";
				AllowNewValue = true;
				// Sorted stays false so the list keeps the order from the SQL.
				base.Sorted = false;
				// Literal "\n" sequences in the tooltip format setting become real line breaks.
				toolTipText = new AdresseToolTipText(GBDB.Instance, (Func<DataRow, string>)((DataRow row) => Data.RTF.Symbols.Adresse.AdresseFormat(row, GEObüroMain.GBEinstellungen.Adressentipformat.Replace("\\n", Environment.NewLine))));
			}
		}

		protected override string GetIdauswahl(string where)
		{
			// An ID filter is qualified with GBAdresse, so the column stays unambiguous when a
			// search join brings in other tables.
			string iDAuswahl = base.GetIdauswahl(where);
			if (where != null && where.StartsWith("ID"))
			{
				iDAuswahl = "GBAdresse." + where;
			}
			return iDAuswahl;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// isCreateControl makes Monitor_Auftragsfilter run only once, even if OnCreateControl
			// is called again.
			if (Designer.DesignMode || isCreateControl)
			{
				return;
			}
			isCreateControl = true;
			Monitor_Auftragsfilter();
		}

		protected override void setwhere()
		{
			// Each condition is joined with " and " only when something precedes it. Example: with
			// an empty base where and Mitarbeiteradressen_sperren set, the result is "GBAdresse.ID
			// not in (select #Adresse from gbmitarbeiter) and GBAdresse.Anonym = 0".
			base.setwhere();
			if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)
			{
				if (this.@where.Length > 0)
				{
					this.@where += " and ";
				}
				this.@where += "GBAdresse.ID not in (select #Adresse from gbmitarbeiter)";
			}
			if (this.@where.Length > 0)
			{
				this.@where += " and ";
			}
			this.@where += "GBAdresse.Anonym = 0";
		}

		protected override void OnPaste()
		{
			IDataObject dataObject = Clipboard.GetDataObject();
			// Only a focused control handles the paste itself. For an address DataSet it keeps the
			// old text as search, clears the text, calls GetNextItems and selects the first row's
			// ID. Any other content is taken as search text.
			if (Focused)
			{
				DataSet adressDataSetFromClipboard = GetAdressDataSetFromClipboard(dataObject);
				if (adressDataSetFromClipboard != null)
				{
					base.search = Text;
					base.Text = "";
					GetNextItems();
					base.SelectedValue = adressDataSetFromClipboard.Tables[0].Rows[0]["ID"];
				}
				else
				{
					base.search = Text;
					DoSearch();
				}
			}
			else
			{
				base.OnPaste();
			}
		}

		protected override void OnCut()
		{
			// After the base cut, an int selection is put on the clipboard as a full address.
			base.OnCut();
			if (base.SelectedValue is int)
			{
				SetClipboardAdresse((int)base.SelectedValue);
			}
		}

		/// <summary>
		/// Returns null unless the data holds a DataSet whose first table is named "Adresse" and
		/// has at least one row, which is the shape SetClipboardAdresse writes.
		/// </summary>
		public DataSet GetAdressDataSetFromClipboard(IDataObject data)
		{
			DataSet dataSetFromClipboard = GetDataSetFromClipboard(data);
			if (dataSetFromClipboard == null)
			{
				return null;
			}
			if (dataSetFromClipboard.Tables.Count <= 0)
			{
				return null;
			}
			if (dataSetFromClipboard.Tables[0].TableName != "Adresse")
			{
				return null;
			}
			if (dataSetFromClipboard.Tables[0].Rows.Count <= 0)
			{
				return null;
			}
			return dataSetFromClipboard;
		}

		private DataSet GetDataSetFromClipboard(IDataObject data)
		{
			return data.GetData(typeof(DataSet)) as DataSet;
		}

		public void SetClipboardAdresse(int id)
		{
			// A two-statement batch fills the address row as the first table and its communication
			// rows as the second, and only the first table is renamed to "Adresse". With no
			// address row the clipboard is left unchanged. Otherwise the clipboard gets both a
			// formatted text and the DataSet, and copy: true keeps them after the application
			// exits.
			LoadComboList(id);
			DataSet dataSet = new DataSet();
			using (OleDbDataAdapter oleDbDataAdapter = VELVORA.Core.Data.DbConnectorExtension.CreateDataAdapter(GBDB.Instance, "select * from GBAdresse where ID=" + id + "; select * from GBAdressekommunikation where #Adresse=" + id))
			{
				oleDbDataAdapter.Fill(dataSet);
			}
			if (dataSet.Tables[0].Rows.Count > 0)
			{
				dataSet.Tables[0].TableName = "Adresse";
				DataRow dataRow = dataSet.Tables[0].Rows[0];
				DataObject dataObject = new DataObject();
				dataObject.SetData(typeof(string), VELVORA.GEObüro.Data.RTF.Symbols.Adresse.AdresseFormat(dataRow, GEObüroMain.GBEinstellungen.Adressenclipboardformat.Replace("\\n", Environment.NewLine)));
				dataObject.SetData(dataSet.GetType(), dataSet);
				Clipboard.SetDataObject(dataObject, copy: true);
			}
		}

		public override object SelectedValue
		{
			get
			{
				return base.SelectedValue;
			}
			set
			{
				base.SelectedValue = value;
				// A cleared selection also drops the search join, so later loads are not filtered
				// by old search text.
				if (value == null)
				{
					ClearUserInputFilter();
				}
			}
		}

		public void ClearUserInputFilter()
		{
			join = null;
		}

		protected override string ProcessSearch(string search)
		{
			// The clause is either a join, which is stored in join while no where clause is
			// returned, or a where clause, in which case a join left from an earlier search is
			// cleared.
			string klausel = GBAdresse.createAdressJoinKlausel(search);
			if (klausel.StartsWith("join"))
			{
				join = klausel;
				return null;
			}
			join = null;
			return klausel;
		}

		public override string buildSelect(string idauswahl)
		{
			// When existString accepts the ID selection, the search join is dropped before the
			// base select is built.
			if (existString(idauswahl))
			{
				join = null;
			}
			return base.buildSelect(idauswahl);
		}
	}
}
