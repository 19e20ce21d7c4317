/*
 * The header of an incoming invoice as a notifying data row. It holds supplier, company, order and
 * process links, the number and dates, the checker, the discount, payment and direct-debit state,
 * and a cost centre.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
    public interface IEingangsrechnung : IDataRow, INotifyPropertyChanged
    {
        int? FirmaId { get; set; }
        void SetVorgang();
        string RechnungsNummer { get; set; }
        DateTime? RechnungsDatum { get; set; }
        int? DokumentId { get; set; }
        int? BelegNr { get; set; }
        string Bemerkung { get; set; }
        /// <summary>
        /// Unlike the get-only Id of the time-sheet and document-monitor contracts, this Id has a
        /// setter.
        /// </summary>
        int Id { get; set; }
		int? LieferantId { get; set; }
        int? AuftragsId { get; set; }
		int? VorgangsId { get; set; }
		DateTime? FälligAm { get; set; }
		DateTime? GeprüftAm { get; set; }
		int? PrüferId { get; set; }
		float? Skonto { get; set; }
		DateTime? BezahltAm { get; set; }
		int? KostenstelleId { get; set; }
	    bool? Lastschrift { get; set; }
	    DateTime? AngewiesenAm { get; set; }
	}
}
