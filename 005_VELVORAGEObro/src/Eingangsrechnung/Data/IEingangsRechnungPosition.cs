/*
 * One line of an incoming invoice as a notifying data row. It holds booking and extra-cost texts
 * and amounts, the date, the order, account, cost centre and booking type, the VAT rate, net, VAT
 * and gross amounts, and a Buchen flag.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
    public interface IEingangsRechnungPosition : IDataRow, INotifyPropertyChanged
    {
        bool? Unverändert { get; set; }
        string NebenkostenText { get; set; }
        string BuchungsText { get; set; }
        decimal BuchungsBetrag { get; set; }
        decimal NebenkostenBetrag { get; set; }
        DateTime? Datum { get; set; }
        int? AuftragsId { get; set; }
        int? NebenkostenArtId { get; set; }
        int? KontoId { get; set; }
        int? KostenstelleId { get; set; }
        int? BuchungsArtId { get; set; }
           /// <summary>
           /// UstSatz is float? while Netto, Ust and Brutto are decimal, so combining them needs an
           /// explicit cast and a null check.
           /// </summary>
           float? UstSatz { get; set; }
        decimal Netto { get; set; }
        decimal Ust { get; set; }
        decimal Brutto { get; set; }
        bool Buchen { get; set; }
    }
}
