/*
 * Types one business trip row over IDataRow. Apart from ID, Gepäck, Version and the interest flag,
 * every value property is nullable. The related records (Gemarkung, instrument, trip type,
 * vehicle, reason, order, office number) are held as int IDs.
 */
using System;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Dienstreisen
{
    /// <summary>
    /// One business trip (a GBDienstreise row) as the trip dialog edits it.
    /// </summary>
    public interface IDienstreiseItem : IDataRow
    {
        int ID { get; set; }
        DateTime? Datum { get; set; }
        int? GemarkungId { get; set; }
        /// <summary>
        /// Beginn and Ende are floats, not DateTime; Datum holds the day.
        /// </summary>
        float? Beginn { get; set; }
        float? Ende { get; set; }
        int? InstrumentId { get; set; }
        int? ReiseartId { get; set; }
        bool Gepäck { get; set; }
        int? KraftfahrzeugId { get; set; }
        int? BegründungId { get; set; }
        int? AuftragId { get; set; }
        int? Km_privat { get; set; }
        int? Km_unbefestigte_Straßen { get; set; }
        string Bemerkung { get; set; }
        int Version { get; set; }
        bool Erhebliches_dienstliches_Interesse { get; set; }
        int? FachamtskennnummerId { get; set; }
    }
}
