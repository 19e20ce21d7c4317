/*
 * Data model that turns the values of one enum type into a two-column DataTable of integer ID and
 * display name. The table is filled on first access or on reload, and values marked not browsable
 * are left out.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.Core.Forms.Editors
{
    public class EnumModel : LoaderModel
    {
        /// <summary>
        /// Table der Enums.
        /// Falls benötigt, mit <see cref="ReloadData"/> befüllen.
        /// </summary>
        public DataTable TableEnum {
            get
            {
                // Filled lazily; an enum whose values are all hidden leaves the table empty, so
                // each access runs the fill again.
                if (tableEnum.Rows.Count == 0)
                {
                    FillTableWithEnumValues();
                }
                return tableEnum;
            }
        }
        private readonly DataTable tableEnum = new DataTable();

        private readonly System.Type enumType;

        private const string nameColumn = "Name";
        private const string wertColumn = "ID";

        public EnumModel(System.Type enumType)
        {
            this.enumType = enumType;

            tableEnum.Columns.Add(wertColumn, typeof(object));
            tableEnum.Columns.Add(nameColumn, typeof(string));
        }

        protected override void ReloadData()
        {
            // Clearing first keeps a reload from adding duplicate rows.
            tableEnum.Clear();
            FillTableWithEnumValues();
        }

        protected void FillTableWithEnumValues()
        {
            
            Array values = Enum.GetValues(enumType);
            TypeConverter stringEnumConverter = TypeDescriptor.GetConverter(enumType);
            // Only the exact default EnumConverter is replaced; custom converters from a
            // TypeConverter attribute are kept.
            if (stringEnumConverter.GetType() == typeof(EnumConverter))
            {
                stringEnumConverter = new GenericEnumConverter(enumType);
            }

            foreach (Enum value in values)
            {
                BrowsableAttribute browsable = value.GetAttribute<BrowsableAttribute>();
                // Values marked [Browsable(false)] get no row.
                if (browsable != null && !browsable.Browsable)
                {
                    continue;
                }

                string stringValue = stringEnumConverter.ConvertToString(value);
                // An enum member with value 3 gives ID 3; values that do not fit an int make
                // Convert.ToInt32 throw OverflowException.
                int intValue = Convert.ToInt32(value);
                DataRow row = tableEnum.NewRow();
                row[wertColumn] = intValue;
                row[nameColumn] = stringValue;
                tableEnum.Rows.Add(row);
            }
        }
    }
}
