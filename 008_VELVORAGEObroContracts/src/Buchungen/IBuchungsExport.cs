/*
 * One export run: its parameters, the Datum-to-Bis range, a Kennung and the RechnungsBuchungen
 * sets.
 */
using System;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public interface IBuchungsExport
    {
        IBuchungsExportParameter Parameter { get; }
        DateTime Datum { get; }
        DateTime Bis { get; }
        string Kennung { get; }
        IRechnungsBuchungen[] RechnungsBuchungen { get; }
    }
}
