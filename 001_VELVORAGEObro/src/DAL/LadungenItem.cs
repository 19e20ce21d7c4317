/*
 * Wraps one DataRow as a bindable item. Most properties only read a named column through GetValue,
 * while Send, Adresstyp and Adresstypen also write back through SetValue and raise
 * PropertyChanged. Each of those setters compares with the current value first and returns on a
 * match, so an unchanged assignment neither touches the row nor notifies listeners. Reset clears
 * Send through the same setter.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;
using IDataRow = VELVORA.Core.Contracts.Data.IDataRow;

namespace VELVORA.GEObüro.DAL
{
	public class LadungenItem : DataRowItem, ILadungenItem
	{
		public bool Send
		{
            get { return GetValue<bool>("Send"); }
            set
            {
                if (Send == value)
                    return;
                base.SetValue("Send", value, null, "Send");
                OnPropertyChanged("Send");
            }
        }

        public int AdresseId => GetValue<int>("#Adresse");

        public string Adresstyp
        {
            get { return GetValue<string>("Adresstyp"); }
            set
            {
                // The static string.Equals compares ordinally and treats two nulls as equal, so
                // assigning null to an empty column is a no-op.
                if (string.Equals(Adresstyp, value))
                    return;
                base.SetValue("Adresstyp", value,null,"Adresstyp");
                OnPropertyChanged("Adresstyp");
            }
        }

        public string Adresstypen
        {
            get { return GetValue<string>("Adresstypen"); }
            set
            {
                if (string.Equals(Adresstypen, value))
                    return;
                base.SetValue("Adresstypen", value, null, "Adresstypen");
                OnPropertyChanged("Adresstypen");
            }
        }

        public bool Geerbt                       => GetValue<bool>("Geerbt");
        public string AdressInfo                 => GetValue<string>("Adressinfo");
        public string AdresstypInfo              => GetValue<string>("AdresstypInfo");
        public string AdresstypInfos             => GetValue<string>("AdresstypInfos");
        public int Person                        => GetValue<int>("Person");
        public int? GemarkungsId                 => GetValue<int?>("#Gemarkung");
        public string Flur                       => GetValue<string>("Flur");
        public string Flurstück                  => GetValue<string>("Flurstück");
        public DateTime? Termin                  => GetValue<DateTime?>("Termin");

        public LadungenItem(DataRow row) : base(row)
        {
        }

        public void Reset()
        {
            // Goes through the Send setter, so PropertyChanged fires only when Send was true;
            // resetting an item that is already false does nothing.
            Send = false;
        }
    }
}
