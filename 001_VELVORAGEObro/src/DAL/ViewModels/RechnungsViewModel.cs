/*
 * Wraps one DataRow as a view model whose read-only properties each fetch one named column through
 * the base class's GetValue, converted to the property's type. The only state held outside the row
 * is the Selected flag, which raises a property-change notification so bound views can show a
 * checkbox labelled "Auswahl".
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.DAL.ViewModels
{
    public class RechnungsViewModel : DataRowItem, IRechnungsViewModel
    {
        /// <summary>
        /// Backing field kept in memory only; the setter never writes it into the wrapped row.
        /// </summary>
        private bool selected;
        [DisplayName("Auswahl")]
        public bool Selected {
            get { return selected; }
            set
            {
                // Returning early on an equal value means reassigning the same flag raises no
                // PropertyChanged event.
                if (Equals(selected, value)) return;
                selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public RechnungsViewModel(DataRow row) : base(row)
        {
        }

        public int Id => GetValue<int>("ID");
        public int Nummer => GetValue<int>("Nummer");
        /// <summary>
        /// Column names are passed to GetValue verbatim, including the leading '#' and any umlauts.
        /// </summary>
        public int AuftragId => GetValue<int>("#Auftrag");
        public int AdressId => GetValue<int>("#Adresse");
        public int VorgangId => GetValue<int>("#Vorgang");
        public DateTime Datum => GetValue<DateTime>("Datum");
        public bool öffentlich_rechtlich => GetValue<bool>("öffentlich_rechtlich");
        public Int32? RechnungIdAngerechnetIn => GetValue<Int32?>("#Rechnung#angerechnet_in");
        public DateTime? KoDatum => GetValue<DateTime?>("koDatum");
        public string KoLand => GetValue<string>("koLand");
        public string Buchungszeichen => GetValue<string>("Buchungszeichen");
        public int? Rechnungsansatz => GetValue<int>("Rechnungsansatz");
        public string Name => GetValue<string>("Name");
        public bool UstAlt => GetValue<bool>("UstAlt");
        public int? RechnungsdatenId => GetValue<int?>("#Rechnungsdaten");

        public int? KostenstelleId => GetValue<int?>("#Kostenstelle");

        public int FirmaId => GetValue<int>("#Firma");
        public int? RechnungIdStorniert => GetValue<int?>("#Rechnung#storniert");
        public DateTime? Leistungsdatum => GetValue<DateTime?>("Leistungsdatum");
    }
}
