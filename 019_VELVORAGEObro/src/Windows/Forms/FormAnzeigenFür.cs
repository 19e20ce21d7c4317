/*
 * Lists the database tables that have a column named Kurzname or Farbe as checkable entries, so
 * the user can pick which combo boxes show that value. Each entry starts checked when its name
 * appears in the list passed to the constructor. When the form closes with OK, that list is
 * rebuilt from the checked entries, and ComboListe returns it; otherwise it returns the original
 * list.
 */
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System;
using System.Windows.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class FormAnzeigenFür : FormCheckedListBox
	{
        public enum AnzeigenFürEnum
        {
            Farbe, Kurzname
        }  

        #region member variables
        private string _aktListe;
		#endregion
		#region constructors, dispose and code generated regions
		public FormAnzeigenFür(AnzeigenFürEnum art, string aktListe)
		{
			_aktListe = aktListe;
			string st;
            // The enum only picks the column to look for and the wording inserted into the
            // description.
            if (art == AnzeigenFürEnum.Kurzname)
			{
				holeTabellen("Kurzname");
				st = ml.ml_string(2712, "der Kurzname");
			}
			else
			{
				holeTabellen("Farbe");
				st = ml.ml_string(2713, "die Farbe");
			}
			Description = string.Format(ml.ml_string(2011, "Geben Sie an, in welchen Comboboxen {0} mit angegeben werden soll:"), st);
		}
		#endregion
		#region properties
		public string ComboListe => _aktListe;
		#endregion
		#region methods
		private void holeTabellen(string colName)
		{
			foreach(DataRow row in this.CreateDataSet().Tables[0].Rows)
			{
				string tabName = row["Table_Name"].ToString();
				// These three tables are skipped even if they have the column.
				if (tabName == "GBAdresstyp" || tabName == "GBTermin" || tabName == "GBArtikelstamm")
					continue;
				
				// With both a table and a column name, sp_columns returns a row only if that
				// column exists, so a successful Read means the table qualifies.
				string st = "EXEC sp_columns @table_name = ?, @column_name = ?";
				OleDbCommand cmd = GBDB.Instance.CreateCommand(st);
				cmd.Parameters.AddWithValue("@table_name", tabName);
				cmd.Parameters.AddWithValue("@column_name", colName);
				using(OleDbDataReader dr = cmd.ExecuteReader())
				{
					if(dr.Read())
					{
						// Replace removes every "GB" in the name, so "GBKunde" is shown and
						// matched as "Kunde".
						string displayerName = tabName.Replace("GB", "");
						bool canDisplay = this.existsTableinListe(tabName.Replace("GB", ""));
						AddItem(displayerName, canDisplay);
					}
				}
			}
			// workaround: da Mitarbeiter einen Kurznamen und eine Farbe hat, aber das kein Adresstyp ist (wie bei allen anderen) 
			if (!Items.Contains("Mitarbeiter"))
			{
				var canDisplay = this.existsTableinListe("Mitarbeiter");
				AddItem("Mitarbeiter", canDisplay);
			}
			// Marks the items as sorted for the base list.
			this.ListIsSorted = true;
		}
		
		private DataSet CreateDataSet()
		{
			DataSet ds = new DataSet();
			string st = "EXEC sp_tables @table_type = \"'Table'\"";
			using(OleDbDataAdapter dataAdapter = GBDB.Instance.CreateDataAdapter(st))
			{
				dataAdapter.Fill(ds);
			}
			return ds;
		}

		private bool existsTableinListe(string tabName)
		{
			// Entries may be separated by commas, semicolons or spaces, and matching ignores case;
			// empty pieces from repeated separators never match a name.
			foreach(string subitem in this._aktListe.Split(",; ".ToCharArray()))
			{
				if(string.Compare(subitem, tabName, true) == 0)
					return true;
			}
			
			return false;
		}
		#endregion
		#region overwritten methods
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed (e);
			if(DialogResult == DialogResult.OK)
			{
				this._aktListe = string.Empty;
				foreach(object subItem in this.CheckedItems)
				{
					// The result is joined by spaces with a trailing one, such as "Kunde
					// Mitarbeiter ", which existsTableinListe can split again.
					this._aktListe += subItem.ToString() + " ";
				}
			}
		}
		#endregion
	}
}
