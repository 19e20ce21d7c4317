/*
 * Read-only identity, company, location and date data for one Auftrag; only Anlass and Hinweis can
 * be set, and Abschnitt may be null.
 */
using System;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAuftrag
    {
        int Id { get; }
        string Nummer { get; }
        string Name { get; }
        string Auftragsart { get; }
        string AuftragsartKurzname { get; }
        string Firma { get; }
        int FirmaAdresseId { get; }
        string Zulassungsnummer { get; }
        string Lage { get; }
        DateTime AuftragsErstellungsDatum { get; }
        DateTime AuftragsAenderungsDatum { get; }
        string Anlass { get; set; }
        string Hinweis { get; set; }
        int? Abschnitt { get; }
    }
}
