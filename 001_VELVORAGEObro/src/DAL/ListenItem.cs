/*
 * Wraps one DataRow with ID, Name, Bemerkung and an optional Farbe as a bindable item. Each setter
 * returns when the value is unchanged. Otherwise it writes the column through SetValue and raises
 * PropertyChanged with the property name.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
	public class ListenItem : DataRowItem, IListenItem
	{
        public int Id
        {
            get { return GetValue<int>("ID"); }
            set
            {
                if (Id == value)
                    return;
                // The column is "ID", but SetValue and PropertyChanged receive the property name
                // "Id".
                base.SetValue("ID", value, null, "Id");
                OnPropertyChanged("Id");
            }
        }

        public string Name
        {
            get { return GetValue<string>("Name"); }
            set
            {
                if (string.Equals(Name, value))
                    return;
                base.SetValue("Name", value, null, "Name");
                OnPropertyChanged("Name");
            }
        }

        public string Bemerkung
        {
			get { return GetValue<string>("Bemerkung"); }
			set
			{
				if (string.Equals(Bemerkung, value))
					return;
				base.SetValue("Bemerkung", value, null, "Bemerkung");
				OnPropertyChanged("Bemerkung");
			}
		}

        public int? Farbe
        {
            get { return GetValue<int?>("Farbe"); }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a number as
                // different, so clearing an already empty Farbe raises nothing.
                if (Nullable.Equals(Farbe, value))
                    return;
                base.SetValue("Farbe", value, null, "Farbe");
                OnPropertyChanged("Farbe");
            }
		}

        public ListenItem(DataRow row) : base(row)
        {
        }
    }
}
