/*
 * Holds one booking row as plain settable properties with no logic of its own; the nullable
 * members let a row leave counter-account, tax rate, booking type, cost centre and similar fields
 * unset.
 */
using System;

namespace VELVORA.GEObüro.DAL.ViewModels
{
    public class RechnungsBuchungViewModel
    {
        /// <summary>
        /// Id and KontoId start at zero until assigned.
        /// </summary>
        public Int32 Id { get; set; } = default(int);
        public DateTime Datum { get; set; }
        public decimal Betrag { get; set; }
        public Int32 KontoId { get; set; } = default(int);
        public Int32? GegenkontoId { get; set; }
        public Single? UstSatz { get; set; }
        public Int32? BuchungsartId { get; set; }
        public Boolean Buchen { get; set; } = default(bool);
        public String? Belegnr { get; set; } = default(string);
        public String? Buchungstext { get; set; } = default(string);
        public Int32? KostenstelleId { get; set; }
        public Boolean? Unverändert { get; set; }
        public int? BenutzerId { get; set; }
    }
}
