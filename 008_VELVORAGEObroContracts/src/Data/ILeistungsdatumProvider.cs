/*
 * Returns a date for a Rechnung id, given an Auftrag id that may be null.
 */
using System;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ILeistungsdatumProvider
    {
        DateTime GetDateFrom(int? auftragsId, int rechnungsId);
    }
}
