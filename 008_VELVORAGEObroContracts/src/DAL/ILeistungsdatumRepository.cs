/*
 * Date lookups by Vorgang, by Auftrag field or by Rechnung, plus the Auftrag id of a Rechnung;
 * every result is nullable.
 */
using System;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface ILeistungsdatumRepository
    {
        DateTime? GetVorgangsDatum(int auftragsId, int vorgangsartId);
        int? GetAuftragsId(int rechnungsId);
        DateTime? GetDateFromAuftrag(int auftragsId, string fieldName);
        DateTime? GetRechnungsDatum(int rechnungsId);
    }
}
