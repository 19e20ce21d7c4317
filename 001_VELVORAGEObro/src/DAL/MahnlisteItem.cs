/*
 * Wraps one DataRow as a bindable item with mostly read-only columns and four editable ones:
 * Mahnen, Vorgangsart, Frist and Bemerkung. Each editable setter returns early on an unchanged
 * value, otherwise writes the column with SetValue and raises PropertyChanged. Stufe and
 * MindestStufe are not stored; they are derived from columns by a fixed offset of 5.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
	public class MahnlisteItem : DataRowItem, IMahnlisteItem
	{
        public int VorgangsId   => GetValue<int>("ID");
        public bool Mahnen { 
            
            get => GetValue<bool>("Mahnen");
            set 
            {
                if (Mahnen == value)
                    return;
                SetValue("Mahnen", value);
                OnPropertyChanged("Mahnen");
            }
        }

        /// <summary>
        /// Stufe is Vorgangsart minus 5, so a Vorgangsart of 7 gives Stufe 2. It has no setter and
        /// changes only through Vorgangsart.
        /// </summary>
        public int Stufe             => Vorgangsart - 5;
        /// <summary>
        /// Adds 5 where Stufe subtracts it, so the result is on the Vorgangsart scale. An
        /// _MindestStufe of 2 gives 7, the same number as a Vorgangsart whose Stufe is 2.
        /// </summary>
        public int MindestStufe      => GetValue<int>("_MindestStufe") + 5;
        public int Vorgangsart {
            get 
            {
                return base.GetValue<int>("#Vorgangsart");
            }
            set 
            {
                if (Vorgangsart == value)
                    return;
                SetValue("#Vorgangsart", value);
                // Stufe is computed from Vorgangsart, so listeners bound to Stufe must be told
                // too; without this a displayed Stufe would stay stale.
                OnPropertyChanged("Stufe");
                OnPropertyChanged("Vorgangsart");
                
            }
        } 

        public int AuftragId        => GetValue<int>("#Auftrag");
        public long RechnungsNummer => GetValue<long>("_Rechnung");
        public int RechnungId       => GetValue<int>("#Rechnung");
        
        
        public bool ÖffentlichRechtlich => GetValue<bool>("öffentlich_rechtlich");
        public DateTime Datum       => GetValue<DateTime>("Datum");
        public DateTime Frist { 
           
            get => GetValue<DateTime>("Frist");
            set 
            {
                // DateTime.Equals compares ticks only, so values that differ only in Kind count as
                // equal and nothing is written.
                if (DateTime.Equals(Frist, value))
                    return;
                SetValue("Frist", value);
                OnPropertyChanged("Frist");
            }
        } 

        public int AdressId         => GetValue<int>("#Adresse"); 
        public decimal Betrag        => GetValue<decimal>("_betrag"); 
        public decimal Urbetrag      => GetValue<decimal>("_urbetrag"); 
        public decimal Rest          => GetValue<decimal>("Rest");
        public int Prozent           => GetValue<int>("Prozent"); 
        public string Bemerkung {

            get => GetValue<string>("Bemerkung");
            set
            {
				if (string.Equals(Bemerkung, value))
					return;
				SetValue("Bemerkung", value);
				OnPropertyChanged("Bemerkung");
			}
        } 
        
        public int? MitarbeiterVerantwortlichId => GetValue<int?>("#Mitarbeiter#Verantwortlich");
        public MahnlisteItem(DataRow row) : base(row)
        {
        }
    }
}
