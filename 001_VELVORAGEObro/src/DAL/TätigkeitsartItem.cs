/*
 * Presents one activity-type row as typed properties: the read-only Id plus text, flag, colour and
 * linked process-type columns. Every setter follows one pattern. It reads the current value
 * through its own getter and returns if nothing changed. Otherwise it writes the named column
 * through the base class and then announces the property name. Listeners therefore hear only about
 * real changes, and only after the row already holds the new value.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
    public class TätigkeitsartItem : DataRowItem, ITätigkeitsartItem
    {
        public int Id => GetValue<int>("ID");

        public string Kurzname
        {
            get
            {
                return GetValue<string>("Kurzname");
            }
            set
            {
                // The comparison is ordinal, so null and an empty string count as different, and
                // switching between them writes and notifies.
                if (string.Equals(Kurzname, value)) return;
                SetValue("Kurzname", value);
                OnPropertyChanged(nameof(Kurzname));
            }
        }
        public string Name
        {
            get
            {
                return GetValue<string>("Name");
            }
            set
            {
                if (string.Equals(Name, value)) return;
                SetValue("Name", value);
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Several column names differ from their property names in letter case or spelling: Aussen
        /// reads aussen, Geschützt reads geschützt. A renamed column must be changed in the string
        /// literal, since nameof only covers the notification.
        /// </summary>
        public bool Auftragsbezogen
        {
            get
            {
                return GetValue<bool>("auftragsbezogen");
            }
            set
            {
                if (Auftragsbezogen == value) return;
                SetValue("auftragsbezogen", value);
                OnPropertyChanged(nameof(Auftragsbezogen));
            }
        }

        public bool Aussen
        {
            get
            {
                return GetValue<bool>("aussen");
            }
            set
            {
                if (Aussen == value) return;
                SetValue("aussen", value);
                OnPropertyChanged(nameof(Aussen));
            }
        }

        public bool SperreIgnorieren
        {
            get
            {
                return GetValue<bool>("SperreIgnorieren");
            }
            set
            {
                if (SperreIgnorieren == value) return;
                SetValue("SperreIgnorieren", value);
                OnPropertyChanged(nameof(SperreIgnorieren));
            }
        }

        public bool Besonders
        {
            get
            {
                return GetValue<bool>("besonders");
            }
            set
            {
                if (Besonders == value) return;
                SetValue("besonders", value);
                OnPropertyChanged(nameof(Besonders));
            }
        }

        /// <summary>
        /// Holds the ID stored in the #Vorgangsart column. It is read as a non-nullable int, unlike
        /// the nullable FolgevorgangId link in VorgangsartItem.
        /// </summary>
        public int VorgangsartId
        {
            get
            {
                return GetValue<int>("#Vorgangsart");
            }
            set
            {
                if (VorgangsartId == value) return;
                SetValue("#Vorgangsart", value);
                OnPropertyChanged(nameof(VorgangsartId));
            }
        }

        /// <summary>
        /// The colour is read as a plain int here, while VorgangsartItem reads its Farbe as int?.
        /// </summary>
        public int Farbe
        {
            get
            {
                return GetValue<int>("Farbe");
            }
            set
            {
                if (Farbe == value) return;
                SetValue("Farbe", value);
                OnPropertyChanged(nameof(Farbe));
            }
        }

        public bool Gesperrt
        {
            get
            {
                return GetValue<bool>("gesperrt");
            }
            set
            {
                if (Gesperrt == value) return;
                SetValue("gesperrt", value);
                OnPropertyChanged(nameof(Gesperrt));
            }
        }

        public bool Geschützt
        {
            get
            {
                return GetValue<bool>("geschützt");
            }
            set
            {
                if (Geschützt == value) return;
                SetValue("geschützt", value);
                OnPropertyChanged(nameof(Geschützt));
            }
        }

        public bool Trupp
        {
            get
            {
                return GetValue<bool>("Trupp");
            }
            set
            {
                if (Trupp == value) return;
                SetValue("Trupp", value);
                OnPropertyChanged(nameof(Trupp));
            }
        }

        /// <summary>
        /// The row goes to the base class, and all properties read from and write to it. This class
        /// keeps no fields of its own.
        /// </summary>
        public TätigkeitsartItem(DataRow row) : base(row)
        {
        }
    }
}
