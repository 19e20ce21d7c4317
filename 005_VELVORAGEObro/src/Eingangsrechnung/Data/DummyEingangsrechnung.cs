/*
 * Provides an in-memory IEingangsrechnung with no backing DataRow. Every data member is a plain
 * auto-property that only holds what was assigned. Row yields null. Neither method completes
 * normally: ExceptionHandler rethrows the exception it is given, and SetVorgang throws
 * NotSupportedException.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
    public class DummyEingangsrechnung : IEingangsrechnung
    {
        public DateTime? AngewiesenAm { get; set; }
        public int? AuftragsId { get; set; }
        public int? BelegNr { get; set; }
        public string Bemerkung { get; set; }
        public DateTime? BezahltAm { get; set; }
        public int? DokumentId { get; set; }
        public DateTime? FälligAm { get; set; }
        public int? FirmaId { get; set; }
        public DateTime? GeprüftAm { get; set; }
        public int Id { get; set; }
        public int? KostenstelleId { get; set; }
        public bool? Lastschrift { get; set; }
        public int? LieferantId { get; set; }
        public int? PrüferId { get; set; }
        public DateTime? RechnungsDatum { get; set; }
        public string RechnungsNummer { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the given exception straight back to the caller by throwing it again.
        /// </summary>
        public void ExceptionHandler(Exception ex, string memberName = null)
        {
            throw ex;
        }


        /// <summary>
        /// Das zugrundeliegende DATARow
        /// </summary>
        public DataRow Row
        {
            get
            {
                // No row stands behind this object, so any caller asking for the underlying
                // DataRow gets null.
                return null;
            }
        }
        public float? Skonto { get; set; }
        public int? VorgangsId { get; set; }
        public void SetVorgang()
        {
            // Saving as a Vorgang is not available for this implementation, so every call ends in
            // this exception.
            throw new NotSupportedException();
        }
    }
}
