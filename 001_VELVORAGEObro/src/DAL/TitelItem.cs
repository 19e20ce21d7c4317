/*
 * Wraps one title row and exposes its ID, Name, Adelstitel and akademischer Titel columns as typed
 * properties. Each setter writes through the base class to the row and then sends a change
 * notification.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
    public class TitelItem : DataRowItem, ITitelItem
    {
        public int Id => GetValue<int>("ID");

        public string Name
        {
            get
            {
                return GetValue<string>("Name");
            }
            set
            {
                // string.Equals compares ordinally and is case-sensitive. Assigning the same text
                // returns without writing the row or notifying. A change only in letter case
                // counts as a new value.
                if (string.Equals(Name, value)) return;
                SetValue("Name", value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Adelstitel
        {
            get
            {
                return GetValue<string>("Adelstitel");
            }
            set
            {
                if (string.Equals(Adelstitel, value)) return;
                SetValue("Adelstitel", value);
                OnPropertyChanged(nameof(Adelstitel));
            }
        }

        public string AkademischerTitel
        {
            get
            {
                return GetValue<string>("akademischer_Titel");
            }
            set
            {
                if (string.Equals(AkademischerTitel, value)) return;
                SetValue("akademischer_Titel", value);
                OnPropertyChanged(nameof(AkademischerTitel));
            }
        }

        public TitelItem(DataRow row) : base(row)
        {
        }
    }
}
