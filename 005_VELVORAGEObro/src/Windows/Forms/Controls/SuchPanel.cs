using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Panel, der zum Suchen eines Wertes in einer bestimmten Tabellenspalte dient.
	/// </summary>
	public class SuchPanel : GBPanel
	{
        private GBCheckBox einfacheSucheCheckbox;

        public SuchPanel(GBCheckBox einfacheSucheCheckbox)
        {
            this.einfacheSucheCheckbox = einfacheSucheCheckbox;
        }

        #region Felder und Eigenschaften
        private string columnName;

        internal VergleichsOperatorCombobox Combobox
        {
            get
            {
                return this.Controls[0] as VergleichsOperatorCombobox;
            }
        }

        /// <summary>
        /// Gibt den Namen der Spalte zurück, in der nach dem Suchbegriff gesucht wird.
        /// </summary>
        public string ColumnName
        {
            get
            {
                string columnName = GetColumnName();
                return AddTableNameTo(columnName);
            }
            set
            {
                this.columnName = value;
            }
        }

        /// <summary>
        /// Ändert den Spaltennamen columnName in #Tabelle.columnName um, falls der Tabellenname mit # beginnt.
        /// </summary>
        /// <param name="columnName">Zu ändernder Spaltenname.</param>
        /// <returns>Geänderter Spaltenname.</returns>
        private string AddTableNameTo(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return null;
            }
            if (columnName.Contains("."))
            {
                return columnName;
            }
            SuchInfo info = GetSuchInfo();
            return AddTableNameToColumnName(columnName, info);
        }

        private string AddTableNameToColumnName(string columnName, SuchInfo info)
        {
            if (info == null)
            {
                return columnName;
            }
            if (string.IsNullOrEmpty(info.TableName))
            {
                return columnName;
            }
            else
            {
                return info.TableName + "." + columnName;
            }
        }

        private SuchInfo GetSuchInfo()
        {
            if (!(Tag is SuchInfo info))
            {
                return null;
            }
            return info;
        }

        private string GetColumnName()
        {
            if (!string.IsNullOrEmpty(columnName))
            {
                return columnName;
            }
            Control control = Controls[1];
            if (!control.Name.StartsWith("_") && control.DataBindings.Count > 0)
            {
                return GetColumnNameFrom(control);
            }
            return null;
        }

        private string GetColumnNameFrom(Control control)
        {
            if (control.DataBindings.Count > 0)
            {
                var binding = control.DataBindings[0];
                string bindingColumnName = binding.BindingMemberInfo.BindingField;
                return ((DataTable)binding.DataSource).TableName + "." + bindingColumnName; 
            }
            return null;
        }
        #endregion

        #region Einfachsuche
        /// <summary>
        /// Gibt true zurück, wenn eine einfache Suche stattfinden soll, d.h. vor und nach dem Suchbegriff kann eine
        /// beliebige Folge von Zeichen stehen. Andernfalls wird false zurückgegeben.
        /// </summary>
        public bool EinfacheSuche
        {
            get
            {
                return true.Equals(einfacheSucheCheckbox.Checked);
            }
        }
        #endregion

        #region Erweiterte Abfrage
        /// <summary>
        /// Legt fest, ob die erweiterten Suchfilter-Optionen sichtbar sind (true) oder verborgen (false).
        /// </summary>
        public bool ErweiterteSuche 
		{
			get 
			{
				return Controls[0].Visible;
			}
			set
			{
				Controls[0].Visible = value;
						
				if(value)
				{
					// Button hat genau die Breite der Combobox + 10
                    int multiplikator = Controls[0].Width + 10;
					for(int i = 1; i < Controls.Count; i++)
                    {
                        Controls[i].Left = Controls[i].Left + multiplikator;
                    }
                    Width = Width + multiplikator;
				}
				else
				{
					// Button hat genau die Breite der Combobox + 10
					int multiplikator = -(Controls[0].Width + 10);
					for(int i = 1; i < Controls.Count; i++)
						Controls[i].Left = Controls[i].Left + multiplikator;
					Width = Width + multiplikator;
				}
			}
        }
        #endregion

        #region Bedingung/ToString
        public override string ToString()
		{
			string bedingung = null;
			
			// Wenn ein Satz von Controls zur Eingabe eines Wertes vorhanden ist, Bedingung erstellen.
			if(Controls.Count >= 2 && ColumnName != null)
			{
				VergleichsOperatorCombobox.VergleichsItem item = Combobox.SelectedItem as VergleichsOperatorCombobox.VergleichsItem;
				// Wenn ein Vergleichsoperator angegeben soll die Bedingung ermittelt werden.
				if (item != null && (VergleichsOperatorCombobox.VergleichsOperator)item.Wert != VergleichsOperatorCombobox.VergleichsOperator.NONE)
				{
                    object[] parameters = new object[item.RequiredParameters];
                    if (parameters.Length > 0)
                    {
                        /* Der vom Benutzter eingegebene Vergleichswert, der eine Spalte (z.B. Korrespondenz.CorrDatum) mit dem Vergleichsoperator
                         * verknüpft.
                         * Wenn keine Eingaben gemacht wurden, wird null zurückgegeben und getParameterString liefert bei konvertieren
                         * des nulls den Ausdruck "NULL" zurück, die später in der Bedingung verwendet wird.
                         */
                        var controlNumber1 = Controls[1];
                        var value = controlNumber1.Text;
                        var controlToUseForValue = Controls.Count >= 3 && (value == null || value.ToString().Length == 0) ? Controls[2] : Controls[1];

                        parameters[0] = getValue(controlToUseForValue);
                        if(parameters.Length == 2)
                        {
                            parameters[1] = getValue(Controls[2]);
						}
					}

                    // Komplette Bedingung (Spalte vergleichsoperator Wert
                    bedingung = getBedingung(ColumnName, parameters);
				}
                if(ColumnName == "#Auftrag" && bedingung != "#Auftrag IS NULL")
                {
                    if(bedingung != null)
                    {
                        bedingung += " and ";
                    }
                    //Spezialbehandlung zur Auftragsuche
                    var bldr = new ConditionBuilder(GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression(ColumnName, true, false));
                    if (item == null || item.RequiredParameters == 0) bldr.AddBedingung("#Auftrag is NULL");
                    bedingung += bldr.ToConditionWithOR(true);
                }
            }

			return bedingung;
		}

		private bool withAbfrageUnterObjekte()
		{
			VergleichsOperatorCombobox.VergleichsOperator wert = 
                (VergleichsOperatorCombobox.VergleichsOperator)(this.Combobox.SelectedItem as VergleichsOperatorCombobox.VergleichsItem).Wert;
            if (wert == VergleichsOperatorCombobox.VergleichsOperator.GLEICH
                || wert == VergleichsOperatorCombobox.VergleichsOperator.UNGLEICH)
            {
                if (Controls.Count >= 3)
                {
                    if (Controls[2] is GBCheckBox check)
                    {
                        return check.CheckState == CheckState.Checked;
                    }
                }
            }
			return false;
		}

		/// <summary>
		/// Gibt die Bedingung zurück, die sich zusammen setzt aus dem Tabellenbezeichner
		/// columnName, der Angabe des Vergleichsoperators aus der ersten Combobox und 
		/// parameter für Bedingungsstrings der Art "Feldname Vergleichsoperator Wert"
		/// Differenziere über die Anzahl und Struktur der Parameter
		/// 0 Parameter - Wert wird als null interpretiert (z.B. für IST NULL)
		/// 1 Parameter - der finale String setzt sich aus Feldname Vergleichsoperator Parameter0 zusammen
		/// 2 Parameter - der finale String setzt sich aus Feldname Vergleichsoperator BETWEEN Parameter0 AND Parameter1 zusammen
		/// </summary>
		/// <param name="columnName"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
        private string getBedingung(string columnName, object[] parameter)
        {
            var item = this.Combobox.SelectedItem as VergleichsOperatorCombobox.VergleichsItem;
            VergleichsOperatorCombobox.VergleichsOperator comboWert = (VergleichsOperatorCombobox.VergleichsOperator)item.Wert;

            string op;
            if (withAbfrageUnterObjekte())
            {
				op = comboWert == VergleichsOperatorCombobox.VergleichsOperator.KLEINER_GLEICH
                     || comboWert == VergleichsOperatorCombobox.VergleichsOperator.KLEINER_ALS
                     || comboWert == VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_GLEICH
                     || comboWert == VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_ALS ? "IN" : "NOT IN";
            }
            else
            {
                op = item.GetOperatorName(false);
            }

            System.Text.StringBuilder bedingung = new System.Text.StringBuilder();
            
            // Besonderheit bei Time-Textbox
            if (Controls[1] is GBTimeTextBox)
            {
                columnName = string.Format("left(convert(varchar, {0}, 8),5)", columnName);
            }
            
            // Der Spaltenbezeichner (z.B. Korrespondenz.CorrDatum)
            bedingung.Append(columnName);
            bedingung.Append(" ");

            if (comboWert == VergleichsOperatorCombobox.VergleichsOperator.BETWEEN)
            {
                // der Operator und die Parameter (1 oder mehr)
                bedingung.Append(op);
                bedingung.Append(" ");
                bedingung.Append(getParameterString(parameter[0]));
                bedingung.Append(" and ");
                bedingung.Append(getParameterString(parameter[1]));
            }
            else if (comboWert == VergleichsOperatorCombobox.VergleichsOperator.ISNULL
                     || comboWert == VergleichsOperatorCombobox.VergleichsOperator.ISNOTNULL)
            {
                // Operatoren ohne Vergleichswert
                bedingung.Append(op);
            }
            else
            {
                // Wenn nur ein Parameter vorhanden ist, ist das der andere Teil der Bedingung
                string bedingungsTeil = getParameterString(parameter[0]);

                if (op == "=")
                {
                    // Der "Gleich"-Vergleich wird ersetzt, sobald in dem Vergleichswert ein Joker (*, ?, %, _, [)
                    // vorkommt durch den LIKE-Operator. (sowohl in der Einfach- als auch in der erweiterten Suche)
                    if (Controls[1] is GBMultiLineTextBox || (bedingungsTeil.IndexOfAny("_%[".ToCharArray()) > 0))
                        op = "LIKE";
                }
                if (op == "<>")
                {
                    if (Controls[1] is GBMultiLineTextBox || (bedingungsTeil.IndexOfAny("_%[".ToCharArray()) > 0))
                        op = "NOT LIKE";
                }

                // der Operator und der eine Parameter 
                bedingung.Append(op);
                bedingung.Append(" ");

                if (withAbfrageUnterObjekte())
                {
                    bedingung.Append("(");
                    string tableName = columnName.ToLower();
                    string prefix;
                    string parentColumn;
                    if (tableName == "#auftrag" || tableName.StartsWith("#auftrag#"))
                    {
                        prefix = "Auftrag";
                        parentColumn = "#Auftrag#Hauptauftrag";
                    }
                    else
                    {
                        prefix = "Adresse";
                        parentColumn = "#Adresse#übergeordnet";
                    }
                    string s = ";WITH M{0}(#{0}) AS (SELECT ID as #{0} FROM GB{0} WHERE ID = " + bedingungsTeil + " UNION ALL SELECT e.ID FROM GB{0} e INNER JOIN M{0} d ON e." + parentColumn + "= d.#{0} )SELECT #{0} FROM M{0};";
                    s = string.Format(s, prefix);
                    using (OleDbDataReader r = GBDB.Instance.CreateCommand(s).ExecuteReader())
                    {
                        while (r.Read())
                        {
                            bedingung.Append(r[0]);
                            bedingung.Append(",");
                        }
                    }
                    bedingung.Append("-1)");
                }
                else
                {
                    bedingung.Append(bedingungsTeil);
                }
            }

            return bedingung.ToString();
        }

        /// <summary>
        /// Gibt den Aufrufparameter so zurück, dass er an einen SQL-String angehängt werden kann.
        /// - wird er als null angegeben wird das als "NULL" umgesetzt
        /// </summary>
        /// <param name="o">Der erhaltene Parameter aus der Suche ...</param>
        /// <returns></returns>
        protected string getParameterString(object o)
        {
            string s = string.Empty;
            if ((o == null) || (o is System.DBNull))
                s = "NULL";
            else
                s += o.ToString();

            return s;
        }

        /// <summary>
        /// Sucht zur Konvertierung des ControlElementes den korrekten Parameterwert 
        /// Besonderheit GB-Combobox: hier wird durch den Aufruf des SelectedValue die 
        /// Datenbank abgefragt um den Wert des hier angezeigten Objektes abzufragen-> Auftrag
        /// Errechnet den Verglvalue basierend auf dem Objekt und ggf. dem enthaltenen Wert des Textfeldes.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private object getValue(Control control)
        {
            object value = null;

            if (control is GEObüroComboBox comboBox)
            {
                value = comboBox.SelectedValue;
            }
            else if (control is CheckBox)
            {
                value = ((CheckBox)control).CheckState == CheckState.Checked ? 1 : 0 ;
            }
            else if (control is GBCheckBox)    
            {
                value = ((GBCheckBox)control).CheckState == CheckState.Checked ? 1 : 0;
            }
            else if (control is GBDateTimePicker)
            {      
                //Datümsbasierte Textboxen müssen bei der Numentlichen Suche beachtet werden
                var date = ((GBDateTimePicker)control).DateTime;
                if (control.Name.EndsWith("BIS"))
                {
                    date = date.AddDays(1).AddMinutes(-1);
                }
                value = string.Format("'{0:s}'", date);                
            }
            else if (control is GBTimeTextBox)
            {
                value = "'" + control.Text?.Replace("'", "''") + "'";
            }
            else if (control is GBTextBox)
            {
                //Hier können auch Integer-Parameter enthalten sein
                if (((GBTextBox)control).Text is string)
                {
                    var suchText = control.Text.ToString();
                    //Wenn in der Suche ein * oder ? gesetzt ist, werden diese automatisch umgewandelt in %+_ für den SQL-Teil
                    suchText = suchText.Replace('?', '_').Replace('*', '%');

                    //wenn EinfacheSuche gewählt ist und noch kein % am Anfang steht, wird dies noch gesetzt
                    if (EinfacheSuche)
                    {
                        if (!suchText.StartsWith("%"))
                        {
                            suchText = "%" + suchText;
                        }
                        if (!suchText.EndsWith("%"))
                        {
                            suchText = suchText + "%";
                        }
                    }

                    value = "'" + suchText.Replace("'", "''") + "'";
                }
                else
                {
                    value = Convert.ToString(((GBTextBox)control).Text, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            else
            {
                value = "'" + control.Text?.Replace("'", "''") + "'";
            }
            return value;
        }
        #endregion

        #region Eingaben prüfen
        /// <summary>
        /// Prüft die Eingaben (delegiert das Prüfen an die Combobox).
        /// </summary>
        /// <returns>true, wenn die Eingaben korrekt sind, andernfalls false.</returns>
        public bool EingabenPrüfen()
		{
            int anzahlParameter = 0;

            if (Combobox == null)
			{
				return true;
			}

			VergleichsOperatorCombobox.VergleichsItem item = Combobox.SelectedItem as VergleichsOperatorCombobox.VergleichsItem;
            if (item != null)
			{
                anzahlParameter = item.RequiredParameters;
			}

			if (anzahlParameter == 0)
			{
				return true;
			}

			int anzahlWerte = 0;
			Control control = Controls[1];
			if(control is GBCheckBox)
			{
				if(((GBCheckBox)control).CheckState != CheckState.Indeterminate)
				{
					anzahlWerte += 1;
				}
			}
			else if(control is CheckBox)
			{
				if (((CheckBox)control).CheckState != CheckState.Indeterminate)
				{
					anzahlWerte += 1;
				}
			}
			else if(control.Text != null && control.Text.Length > 0)
			{
                anzahlWerte += 1;
			}
            if (Controls.Count > 2 && Controls[2].GetType() == Controls[1].GetType() && Controls[2].Text != null && Controls[2].Text.Length > 0)
            {
                anzahlWerte += 1;
            }

			return anzahlWerte >= anzahlParameter;
        }
        #endregion
    }
}
