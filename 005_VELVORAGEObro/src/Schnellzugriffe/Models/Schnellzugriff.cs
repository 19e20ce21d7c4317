/*
 * Wraps one DataRow of quick-access entries as a typed item with change notification. Most
 * properties read and write row columns through DataRowItem.GetValue/SetValue. BenutzerId maps to
 * the "#Benutzer" column. TableName is the exception: it lives in a field that the constructor
 * derives once from the row's "TableName" column. Each setter returns early when the value is
 * unchanged, so PropertyChanged is raised only on real changes.
 */
using System;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;

namespace VELVORA.GEObüro.Schnellzugriffe.Models
{
    public class Schnellzugriff : DataRowItem, ISchnellzugriff, IDataRow
    {
        /// <summary>
        /// Not stored in the row; holds the display form of the row's "TableName" value.
        /// </summary>
        private string tableName;

        public int ID
        {
            get
            {
                return GetValue<int>();
            }
        }

        public string Name
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                if (String.Equals(Name, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetValue(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// The private setter is only called from the constructor, so later writes to
        /// TableNameOriginal do not update this value.
        /// </summary>
        public string TableName
        {
            get
            {
                return tableName;
            }
            private set
            {
                if (String.Equals(tableName, value, StringComparison.Ordinal))
                {
                    return;
                }
                tableName = value;
                OnPropertyChanged(nameof(TableName));
            }
        }

        /// <summary>
        /// Reads and writes the row's "TableName" column directly, including any "GB" prefix.
        /// </summary>
        public string TableNameOriginal
        {
            get
            {
                return GetValue<string>(nameof(TableName));
            }
            set
            {
                if (String.Equals(TableNameOriginal, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetValue(nameof(TableName), value);
                OnPropertyChanged(nameof(TableNameOriginal));
            }
        }

        public int? TableId
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                if (Nullable.Equals(TableId, value))
                {
                    return;
                }
                SetValue(value);
                OnPropertyChanged(nameof(TableId));
            }
        }

        public int? Priorität
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                if (Nullable.Equals(Priorität, value))
                {
                    return;
                }
                SetValue(value);
                OnPropertyChanged(nameof(Priorität));
            }
        }

        /// <summary>
        /// Backed by the row column "#Benutzer" rather than a column named after the property.
        /// </summary>
        public int? BenutzerId
        {
            get
            {
                return GetValue<int?>("#Benutzer");
            }
            set
            {
                if (Nullable.Equals(BenutzerId, value))
                {
                    return;
                }
                SetValue("#Benutzer", value);
                OnPropertyChanged(nameof(BenutzerId));
            }
        }

        public Schnellzugriff(DataRow row) : base(row)
        {
            // Strips a leading "GB": "GBAuftrag" becomes "Auftrag", "Adresse" stays "Adresse", and
            // null stays null through the null-conditional check.
            TableName = TableNameOriginal?.StartsWith("GB") == true ? TableNameOriginal.Remove(0, 2) : TableNameOriginal;
        }
    }
}
