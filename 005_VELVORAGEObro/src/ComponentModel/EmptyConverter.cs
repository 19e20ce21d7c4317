/*
 * Formats property values for display: arrays become a count of selected elements, and integer ids
 * are looked up in the database with the query from the property's SQLSelectAttribute.
 * SQLSelectAttribute stores that query with placeholders, the column names for the display text
 * and for the id, a dialog title and a multi-select flag. SQLSelect fills in the placeholders each
 * time it is read.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Globalization;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ComponentModel
{
    public class EmptyConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Accepts every destination type; anything other than string is still handed to the
            // base converter.
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is Array)
                {
                    int count = ((Array)value).Length;
                    // Exactly one element gets its own singular text. Any other count, including
                    // zero, is put in front of the plural suffix, so 3 gives "3" followed by that
                    // suffix.
                    if (count == 1)
                        return ml.ml_string(5595, "1 Element gewählt");
                    return count.ToString() + ml.ml_string(5596, " Elemente gewählt");
                }
                if (value is int)
                {
                    int id = (int)value;
                    SQLSelectAttribute sqlSelectAttribute = GetSqlSelectAttribute(context);
                    return GetDisplayString(sqlSelectAttribute, id);
                }
                // Any other value, including null, is shown as a placeholder.
                return "...";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private SQLSelectAttribute GetSqlSelectAttribute(ITypeDescriptorContext context)
        {
            // Needs context and its PropertyDescriptor to be supplied; returns the first
            // SQLSelectAttribute found, or null.
            foreach (Attribute attr in context.PropertyDescriptor.Attributes)
            {
                if (attr is SQLSelectAttribute)
                    return attr as SQLSelectAttribute;
            }
            return null;
        }

        private string GetDisplayString(SQLSelectAttribute sqlSelectAttribute, int value)
        {
            if (sqlSelectAttribute != null)
            {
                // The id is appended as a where clause on ValueName. For ValueName Id and value
                // 12, the query ends with " where Id = 12", so SQLSelect must end at a point where
                // a where clause can follow.
                string where = string.Format(" where {0} = {1}", sqlSelectAttribute.ValueName, value);
                string sql = sqlSelectAttribute.SQLSelect + where;
                using (OleDbDataReader reader = GBDB.Instance.CreateCommand(sql).ExecuteReader())
                {
                    // Only the first row is used. With no row, or with no attribute, the raw id is
                    // shown instead.
                    if (reader.Read())
                        return reader[sqlSelectAttribute.DisplayName].ToString();
                }
            }
            return value.ToString();
        }
    }

    [Serializable(), AttributeUsage(AttributeTargets.Property)]
    public class SQLSelectAttribute : Attribute
    {
        public readonly string DisplayName;
        public readonly string ValueName;
        public readonly string DialogTitel;
        public readonly bool MultiSelect;
        private readonly string select;
        private readonly bool replaceFirmaId;
        private readonly Lazy<string> adresseName;

        public string SQLSelect
        {
            get
            {
                // Placeholders are replaced on every read, so a change of the current firm shows
                // up in the next query; $FirmaId$ is replaced only when replaceFirmaId was set.
                string sql = select;
                sql = sql.Replace("$AdressName$", adresseName.Value);
                if (replaceFirmaId)
                    sql = sql.Replace("$FirmaId$", Parameter.GEObüroEinstellungen.aktuelleFirma.ToString());
                return sql;
            }
        }

        public SQLSelectAttribute(string select, string displayNameSpaltenName, string valueNameSpaltenName, string dialogTitel, bool multiSelect = true, bool replaceFirmaId = false)
        {
            this.replaceFirmaId = replaceFirmaId;
            this.select = select;
            DisplayName = displayNameSpaltenName;
            ValueName = valueNameSpaltenName;
            DialogTitel = dialogTitel;
            MultiSelect = multiSelect;
            // The address-name expression is built on the first read of SQLSelect and reused for
            // the rest of the attribute's lifetime.
            adresseName = new Lazy<string>(() =>
            {
                AdressDataManager adressDataManager = new AdressDataManager();
                return string.Format(adressDataManager.AdressName, "', ' +");
            });
        }
    }
}
