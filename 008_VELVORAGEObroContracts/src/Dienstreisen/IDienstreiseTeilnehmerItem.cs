/*
 * Types one participant row of a trip over IDataRow. It is linked to the trip by DienstreiseId and
 * to the staff member by MitarbeiterId, and holds the participant's own start and end places,
 * times, break, expenses and kilometres.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Dienstreisen
{
    /// <summary>
    /// One staff member on a business trip (a GBDienstreiseMitarbeiter row).
    /// </summary>
    public interface IDienstreiseTeilnehmerItem : IDataRow
    {
        int ID { get; set; }
        int? DienstreiseId { get; set; }
        int? MitarbeiterId { get; set; }
        int? BeginnOrtId { get; set; }
        int? EndeOrtId { get; set; }
        bool Fahrer { get; set; }
        /// <summary>
        /// Unterbrechung, Beginn and Ende are floats, like Beginn and Ende of the trip row.
        /// </summary>
        float? Unterbrechung { get; set; }
        decimal? Auslagen { get; set; }
        int? AuslagenartId { get; set; }
        float? Beginn { get; set; }
        float? Ende { get; set; }
        int? KmPrivat { get; set; }
        string Bemerkung { get; set; }
        int? KmUnbefestigteStraßen { get; set; }
    }
}
