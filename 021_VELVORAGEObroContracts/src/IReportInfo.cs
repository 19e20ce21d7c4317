/*
 * Read-only description of a report: its file, element, title, category, Druckart and a
 * SofortLöschen flag.
 */
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    public interface IReportInfo
    {
        string FileName { get; }
        string Element { get; }
        string Titel { get; }

        string Kategorie { get; }
        string Druckart { get; }
        bool SofortLöschen { get; }
    }
}
