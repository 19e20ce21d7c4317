/*
 * Wraps a row linking an employee group to an order type; a NULL #Auftragsart makes Auswahl true,
 * and a set id makes it false.
 */
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    public class AuftragsartAbrechnenAlsMitarbeitergruppe : DataRowItem, IAuftragsartAbrechnenAlsMitarbeitergruppe
    {
        public AuftragsartAbrechnenAlsMitarbeitergruppe(DataRow row) : base(row)
        {

        }

        /// <summary>
        /// Setting true clears #Auftragsart, and setting false restores DefaultAuftragsartId, for
        /// example 12 taken from the query's constant column. Assigning the current value does
        /// nothing and raises no event.
        /// </summary>
        public bool Auswahl 
        { 
            get => !AuftragsartId.HasValue; 
            set
            {
                if (Auswahl == value) return;

                AuftragsartId = !value ? (int?)DefaultAuftragsartId : null;

                OnPropertyChanged("Auswahl");
            }
        }

        public int? AuftragsartId 
        { 
            get => GetValue<int?>("#Auftragsart");
            set
            {
                if (Nullable.Equals(AuftragsartId, value)) return;

                SetValue("#Auftragsart", value);

                // Auswahl is derived from this column, so its change is raised here as well.
                OnPropertyChanged("Auswahl");
                OnPropertyChanged("AuftragsartId");
            }
        }
        public int MitarbeitergruppeId 
        { 
            get => GetValue<int>("#Mitarbeitergruppe");
            set
            {
                if (MitarbeitergruppeId == value) return;

                SetValue("#Mitarbeitergruppe", value);

                OnPropertyChanged("MitarbeitergruppeId");
            }
        }
        public int DefaultAuftragsartId 
        { 
            get => GetValue<int>("DefaultAuftragsartId");
            set
            {
                if (DefaultAuftragsartId == value) return;

                SetValue("DefaultAuftragsartId", value);

                OnPropertyChanged("DefaultAuftragsartId");
            }
        }
    }
}
