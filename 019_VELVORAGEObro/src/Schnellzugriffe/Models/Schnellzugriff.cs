/*
 * Wraps a data row of quick-access entries and exposes its columns as properties that raise
 * PropertyChanged only when a value actually changes. The displayed TableName is kept apart from
 * the row: the constructor derives it once from the stored table name, while the other properties
 * read and write row columns through GetValue and SetValue.
 */
using VELVORA.Core.Data;
using System;

namespace VELVORA.GEObüro.Schnellzugriffe.Models
{
    public class Schnellzugriff : DataRowItem, ISchnellzugriff
    {
        private string bfi;

        public int ID => GetValue<int>(default, default);

        public string Name { get => GetValue<string>(default, default); set 
            { 
                if (string.Equals(Name, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(value, default);
                OnPropertyChanged();
            }
        }

        public string TableName
        {
            // Held in a field rather than in the row, so setting TableNameOriginal later does not
            // update it.
            get => bfi;
            private set
            {
                if (string.Equals(bfi, value, StringComparison.Ordinal))
                {
                    return;
                }

                bfi = value;
                OnPropertyChanged();
            }
        }
        
        public string TableNameOriginal
        {
            // Reads the raw row column named TableName; TableName itself is only the form derived
            // from this value.
            get => GetValue<string>(nameof(TableName));
            set
            {
                if (string.Equals(TableNameOriginal, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(nameof(TableName), value);
                OnPropertyChanged();
            }
        }

        public int? TableId { get => GetValue<int?>(); set 
            { 
                if (Nullable.Equals(TableId, value))
                {
                    return;
                }

                SetValue(value);
                OnPropertyChanged();
            }
        }
        public int? Priorität { get => GetValue<int?>(); set 
            { 
                if (Nullable.Equals(Priorität, value))
                {
                    return;
                }

                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps to the row column "#Benutzer", not to a column named after the property.
        /// </summary>
        public int? BenutzerId { get => GetValue<int?>("#Benutzer"); set 
            { 
                if (Nullable.Equals(BenutzerId, value))
                {
                    return;
                }

                SetValue("#Benutzer", value);
                OnPropertyChanged();
            }
        }

        public Schnellzugriff(System.Data.DataRow row) : base(row)
        {
            // A leading "GB" is cut off, so "GBKunden" becomes "Kunden"; other names stay as they
            // are, and a null row value leaves TableName null.
            TableName = TableNameOriginal?.StartsWith("GB") ?? false ? TableNameOriginal.Remove(0, 2) : TableNameOriginal;
        }
    }
}
