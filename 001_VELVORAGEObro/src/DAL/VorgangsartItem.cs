/*
 * Exposes one process-type row as typed properties: names, day count, colour, calendar, a linked
 * process type and several flags. Each setter compares against its getter and writes the column
 * through the base class only on a real change. It then raises the notification with the property
 * name. For the nullable properties, the lifted == treats two nulls as equal and treats null
 * versus a number as different.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
    public class VorgangsartItem : DataRowItem, IVorgangsartItem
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
                if (string.Equals(Kurzname, value)) return;
                SetValue("Kurzname",value);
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
                // Notifies with the literal "Name", the same string nameof(Name) gives in the
                // other items.
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Frist can be null. For example, a change from null to 0 counts as a change and is
        /// written.
        /// </summary>
        public int? Frist
        {
            get
            {
                return GetValue<int?>("Frist");
            }
            set
            {
                if (Frist == value) return;
                SetValue("Frist", value);
                OnPropertyChanged(nameof(Frist));
            }
        }

        public bool Dokumentenablage
        {
            get
            {
                // The property Dokumentenablage maps to the column Dokumentablage. VorgangsQuery
                // selects that same column as _dokumentablage.
                return GetValue<bool>("Dokumentablage");
            }
            set
            {
                if (Dokumentenablage == value) return;
                SetValue("Dokumentablage", value);
                OnPropertyChanged(nameof(Dokumentenablage));
            }
        }

        /// <summary>
        /// Links to another process type through the #Vorgangsart#Folgevorgang column. Null leaves
        /// the link empty.
        /// </summary>
        public int? FolgevorgangId
        {
            get
            {
                return GetValue<int?>("#Vorgangsart#Folgevorgang");
            }
            set
            {
                if (FolgevorgangId == value) return;
                SetValue("#Vorgangsart#Folgevorgang", value);
                OnPropertyChanged(nameof(FolgevorgangId));
            }
        }

        public int? Farbe
        {
            get
            {
                return GetValue<int?>("Farbe");
            }
            set
            {
                if (Farbe == value) return;
                SetValue("Farbe", value);
                OnPropertyChanged(nameof(Farbe));
            }
        }

        /// <summary>
        /// Kalender reads the underscore column _kalender. The == on strings is ordinal, like
        /// string.Equals in the other setters. VorgangsartItemRepository adds a separate
        /// KalenderButton column to its table.
        /// </summary>
        public string Kalender
        {
            get
            {
                return GetValue<string>("_kalender");
            }
            set
            {
                if (Kalender == value) return;
                SetValue("_kalender", value);
                OnPropertyChanged(nameof(Kalender));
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

        public bool VorOrtTermin
        {
            get
            {
                return GetValue<bool>("VorOrtTermin");
            }
            set
            {
                if (VorOrtTermin == value) return;
                SetValue("VorOrtTermin", value);
                OnPropertyChanged(nameof(VorOrtTermin));
            }
        }

        public bool Planbar
        {
            get
            {
                return GetValue<bool>("planbar");
            }
            set
            {
                if (Planbar == value) return;
                SetValue("planbar", value);
                OnPropertyChanged(nameof(Planbar));
            }
        }

        /// <summary>
        /// AuftragEditierbar and AdresseEditierbar are also read by VorgangsQuery from
        /// GBVorgangsart for every process row. Changing them here affects what that query returns
        /// once saved.
        /// </summary>
        public bool AuftragEditierbar
        {
            get
            {
                return GetValue<bool>("AuftragEditierbar");
            }
            set
            {
                if (AuftragEditierbar == value) return;
                SetValue("AuftragEditierbar", value);
                OnPropertyChanged(nameof(AuftragEditierbar));
            }
        }

        public bool AdresseEditierbar
        {
            get
            {
                return GetValue<bool>("AdresseEditierbar");
            }
            set
            {
                if (AdresseEditierbar == value) return;
                SetValue("AdresseEditierbar", value);
                OnPropertyChanged(nameof(AdresseEditierbar));
            }
        }

        public string Programmpfad
        {
            get
            {
                return GetValue<string>(null);
            }
            set
            {
                if (Programmpfad == value) return;
                SetValue(value);
                OnPropertyChanged(nameof(Programmpfad));
            }
        }

        /// <summary>
        /// All properties read and write this row through the base class, and the item keeps no
        /// copies of the values.
        /// </summary>
        public VorgangsartItem(DataRow row) : base(row)
        {
        }
    }
}
