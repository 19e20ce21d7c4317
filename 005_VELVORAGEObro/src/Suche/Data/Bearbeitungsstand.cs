/*
 * Presents one DataRow of a processing-state search criterion as typed properties, with enum views
 * over the stored ints. Each setter writes only when the value differs, then raises change
 * notification, so assigning null to a field that is already null neither writes to the row nor
 * notifies. BearbeitungsstandRepository depends on this when it nulls unneeded fields from its
 * RowChanged handler.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Suche.Enums;

namespace VELVORA.GEObüro.Suche.Data
{
    public class Bearbeitungsstand : DataRowItem
    {
        /// <summary>
        /// The column uses the #Full name, which is the name older saved tables are renamed to when
        /// they are loaded.
        /// </summary>
        public int? VorgangsartId => GetValue<int?>("#Vorgangsart#Full");
        public int StatusId => GetValue<int>("Status");

        public int? ZeitbereichId
        {
            get => GetValue<int?>("Zeitbereich");

            set
            {
                if (ZeitbereichId == value)
                {
                    return;
                }

                SetValue("Zeitbereich", value);
                // Also notifies under the enum view's name, because Zeitbereich is computed from
                // this id.
                OnPropertyChanged(nameof(Enums.Zeitbereich));
                OnPropertyChanged(nameof(ZeitbereichId));
            }
        }

        public DateTime? Von
        {
            get => GetValue<DateTime?>("von");

            set
            {
                if (Von == value)
                {
                    return;
                }

                SetValue("von", value);
                OnPropertyChanged(nameof(Von));
            }
        }

        public DateTime? Bis
        {
            get => GetValue<DateTime?>("bis");

            set
            {
                if (Bis == value)
                {
                    return;
                }

                SetValue("bis", value);
                OnPropertyChanged(nameof(Bis));
            }
        }

        public int? AdresseId
        {
            get => GetValue<int?>("#Adresse");

            set
            {
                if (AdresseId == value)
                {
                    return;
                }

                SetValue("#Adresse", value);
                OnPropertyChanged(nameof(AdresseId));
            }
        }

        public int? BenutzerBearbeiterId
        {
            get => GetValue<int?>("#Benutzer#Bearbeiter");

            set
            {
                if (BenutzerBearbeiterId == value)
                {
                    return;
                }

                SetValue("#Benutzer#Bearbeiter", value);
                OnPropertyChanged(nameof(BenutzerBearbeiterId));
            }
        }

        public string Bemerkung
        {
            get => GetValue<string>("Bemerkung");
            set
            {
                if (Bemerkung == value)
                {
                    return;
                }

                SetValue("Bemerkung", value);
                OnPropertyChanged(nameof(Bemerkung));
            }
        }
        
        public int VerknüpfungId => GetValue<int>("Verknüpfung");

        /// <summary>
        /// A plain cast, so a stored number that matches no Status member still converts without
        /// error.
        /// </summary>
        public Status Status => (Status) StatusId;
        /// <summary>
        /// A null id gives a null Zeitbereich and not a default member.
        /// </summary>
        public Zeitbereich? Zeitbereich => (Zeitbereich?)ZeitbereichId;
        public Verknüpfung Verknüpfung => (Verknüpfung)VerknüpfungId;

        public Bearbeitungsstand(DataRow row) : base(row)
        {
        }
    }
}
