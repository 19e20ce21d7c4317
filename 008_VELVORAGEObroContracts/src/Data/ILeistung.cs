/*
 * Exposes read-only descriptive fields of a Leistung: names, a directory, related ids, a Guid and
 * a module short name.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;
    using VELVORA.Core.Contracts.Data;

    public interface ILeistung
    {
        string DisplayName { get; }

        string Name { get; }

        string Kurzname { get; }

        string Verzeichnis { get; }

        int ArtikelstammId { get; }

        int RechnungsmodulId { get; }

        Guid GUID { get; }

        string ModulKurzname { get; }
    }
}
