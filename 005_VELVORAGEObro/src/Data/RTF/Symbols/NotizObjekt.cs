/*
 * Base class for letter objects that adds symbol handlers for the current record dr: embedding
 * stored RTF notes, and reading or writing per-record user data columns. Reads fall back to the
 * column's database default when the record has no user data row yet. Writes go through one SQL
 * batch that updates an existing row or inserts a new one. Before writing, the value is converted
 * to the column's type, which is read from the database schema.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
    /// <summary>
    /// Zusammenfassung für NotizObjekt.
    /// </summary>
    public abstract class NotizObjekt : Objekt
    {
        private const string adressUserDatenTableName = "GBAdresseUserdaten";
        private const string adressUserDatenFkColumnName = "_#Adresse";

        /// <summary>
        /// Methode zum ersetzen des Symbols $Notiz$ i.d. Datentabelle
        /// </summary>
        public string Notizen(Objekt.ObjektSymbol s)
        {
            // Non-string contents such as DBNull yield null and are skipped.
            string ret = dr["Notizen"] as string;
            
            if (ret!=null && ret.Length>0)
                s.Schrift.IncludeRTF(ret);

            // The note is inserted as RTF into the letter itself, so the symbol prints no text.
            return "";
        }

        /// <summary>
        /// Methode zum ersetzen des Symbols $EINRICHTUNG:myUserControl.Value
        /// </summary>
        protected string Userdaten(Objekt.ObjektSymbol s, string tableName, string fkColumnName)
        {
            string ret = string.Empty;

            // Parameter 0 names the column, parameter 1 (when present) is a value to write, and
            // parameter 2 optionally selects another address by ID.
            bool isColumnNameParam1Defined = s.ParameterDefined(0);
            bool set = s.ParameterDefined(1);
            int? adressId = s.ParameterDefined(2) ? (int?)s.GetParameter(2) : null;
            if (isColumnNameParam1Defined)
            {
                string fieldName = s.GetParameter(0).ToString();

                if (!set)
                {
                    // Without an address ID, the current record's row and the given table are
                    // read. With one, the address's own row and the address user data table are
                    // read.
                    ret = adressId.HasValue == false ? GetFieldValue(tableName, fieldName, fkColumnName) : GetAdressFieldValue(adressId.Value, fieldName);
                } 
                else if (!s.Schrift.Voransicht) 
                {
                    object updateValue = s.GetParameter(1);

                    // Falls back to the current record's ID as the foreign key value.
                    int otherId = adressId ?? (int)dr["ID"];

                    Update(tableName, fkColumnName, otherId, fieldName, updateValue);
                }
            }

            return ret;
        }
        #region Userdaten-Helper
        private string GetAdressFieldValue(int fkId, string fieldName)
        {
            // Builds an address by ID only to reach its DataRow.
            var adresse = new Adresse() { ID = fkId };
            string value = GetFieldOrDefault(adresse.DataRow, fieldName, adressUserDatenTableName, adressUserDatenFkColumnName); // wenn adresse keine userdaten hat muss DefaultValues abrufbar sein.
            return value;
        }
        private string GetFieldOrDefault(DataRow row, string fieldName, string tableName, string fkColumnName)
        {
            DataTable t = row.Table;
            string value = ConvertToString(row[fieldName], fieldName); // Hier wird der Value des Users gesetzt.
            var dbColConnector = new DataTableDefaultValues(t, GBDB.Instance);
            // Loads the database defaults into the row's table columns so the DefaultValue read
            // next is filled.
            dbColConnector.SetDefaultValuesForColumnsOf(tableName);
            string defaultValue = ConvertToString(t.Columns[fieldName].DefaultValue, fieldName);

            // A non-empty value wins. An empty value is also kept when a user data row already
            // exists, so only records without one show the default.
            if (!string.IsNullOrEmpty(value) || AnyDatenFor(tableName, fkColumnName, (int)row["ID"]))
                return value;
            else 
            {
                return defaultValue;
            }
        }
        private string GetFieldValue(string tableName, string fieldName, string fkColumnName)
        {
		    // so ist die Spalte "Samstag" vorhanden (2x)
            // wenn die Spaltenbezeichnung mit "1" hinten anhängt is der echte Wert sonst der Default
            if (dr.Table.Columns.Contains(fieldName) && dr.Table.Columns.Contains(fieldName+"1"))
            {
                fieldName+="1";
            }

            return GetFieldOrDefault(dr, fieldName, tableName, fkColumnName);
        }
        private bool AnyDatenFor(string tableName, string idColumn, int id)
        {
            string sel = string.Format("select {0} from {1} where {2}={3}", idColumn, tableName, idColumn, id);
            // A null scalar means no row in the table has this foreign key.
            bool isNull = GBDB.Instance.ExecuteScalar<int?>(sel) == null;
            return !isNull;
        }
        private void Update(string tableName, string fkColumnName, int id, string fieldName, object updateValue)
        {
            // Doubling ']' keeps a column name containing it valid inside the brackets.
            string quotedFieldName = fieldName.Replace("]", "]]");
            string fk_column = string.Format("where [{0}]={1}",fkColumnName, id);
            string curvalue = "select [" + quotedFieldName + "] from [" + tableName + "] " + fk_column;
            // One batch updates the existing row, or inserts one keyed by id. It has two
            // positional '?' placeholders, one per branch.
            var command = string.Format(@"
IF EXISTS({0})
	UPDATE [{1}]
	SET [{2}]=?
	{3}
ELSE
	INSERT INTO [{4}]([{5}],[{6}])
	VALUES ({7},?);
", curvalue, tableName, quotedFieldName, fk_column, // (a) || (b) update
                tableName, fkColumnName, quotedFieldName, id); //(c)Insert-into

            object wert = GetValue(fieldName, updateValue, curvalue);

            // The same value is passed twice because OleDb parameters are positional: the first
            // fills the UPDATE, the second the INSERT.
            GBDB.Instance.ExecuteNonQuery(command, wert, wert);
        }
        /// <summary>
        /// öffnet die Datenbankverbindung um "Wert" als Typen passend zu früheren Werten für die DB zu formatieren
        /// </summary>
        private object GetValue(string fieldName, object updateValue, string select)
        {
            using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(select, d => new CommandBuilder(d, true, false))) {
                using(DataTable userTable = new DataTable()) {
                    // AddWithKey loads the column schema even when the select returns no rows, so
                    // the target column type is known.
                    da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    da.Fill(userTable);
                    return ConvertToTyped(updateValue, userTable.Columns[fieldName]);
                }
            }
        }
        private string ConvertToString(object value, string fieldName)
        {
            switch (value.GetType().ToString())
            {
                // An Int32 column whose name starts with "#" is shown through a combo box; other
                // Int32 values print as numbers.
                case "System.Int32":
                    {
                    // nur wenn kein kombowert spalte entsprechend umwandeln
                        if(!fieldName.StartsWith("#"))
                            return value.ToString();
                    }
                    break;
                case "System.Decimal":
                    return Objekt.MoneyFormat(value);
                case "System.DateTime":
                    return ((DateTime)value).ToShortDateString();
                default:
                    return value.ToString();
            }

            // The text between the leading "#" and the next "#" names the combo box. Example:
            // "#Status#x" gives "Status". The display text is cut at the first tab.
            var combo = GBComboBox.CreateComboBox(fieldName.Substring(1).Split("#".ToCharArray())[0]);
            combo.LoadComboList(value);
            combo.SelectedValue = value;
            string ret = combo.Text.Split("\t".ToCharArray())[0];
            combo.Dispose();

            return ret;
        }
        private object ConvertToTyped(object value, DataColumn column)
        {
            // Only the listed column types are converted; any other type, such as text, passes the
            // value through unchanged.
            switch (column.DataType.ToString()) // richtigen Werttypen vorgeben
            {
                case "System.Double":
                    value = Convert.ToDouble(value);
                    break;

                case "System.Boolean":
                    value = Convert.ToBoolean(value);
                    break;

                case "System.DateTime":
                    value = Convert.ToDateTime(value);
                    break;

                case "System.Int16":
                    value = Convert.ToInt16(value);
                    break;

                case "System.Int32":
                    value = Convert.ToInt32(value);
                    break;

                case "System.Int64":
                    value = Convert.ToInt64(value);
                    break;

                case "System.Decimal":
                    value = Convert.ToDecimal(value);
                    break;

                case "System.Single":
                    value = Convert.ToSingle(value);
                    break;
            }

            return value;
        }
        #endregion
    }
}
