/*
 * Maps one DataRow to an item with a read-only Id and editable Name, Inventarnr and Gesperrt. Each
 * setter returns early on an unchanged value; otherwise it writes the column and raises a
 * notification.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class InstrumentItem : DataRowItem, IInstrumentItem
    {
        public InstrumentItem(DataRow row)
            : base(row)
        {
        }

        public int Id
        {
            get { return GetValue<int>("ID"); }
        }
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set
            {
                if (String.Equals(Name, value, StringComparison.Ordinal)) { return; }
                SetValue("Name", value);
                OnPropertyChanged("Name");
            }
        }
        public int Inventarnr
        {
            get { return GetValue<int>("Inventarnr"); }
            set
            {
                if (Inventarnr == value) { return; }
                SetValue("Inventarnr", value);
                OnPropertyChanged("Inventarnr");
            }
        }
        public bool Gesperrt
        {
            // The column is lower-case "gesperrt", while the property and its notification use
            // "Gesperrt". The row key must keep its own spelling.
            get { return GetValue<bool>("gesperrt"); }
            set
            {
                if (Gesperrt == value) { return; }
                SetValue("gesperrt", value);
                OnPropertyChanged("Gesperrt");
            }
        }
    }
}
