namespace VELVORA.GEObüro.Contracts
{
    public interface IReportInfo
    {
        /// <summary>
        /// Dateiname des Reports
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Name des ReportDataSet.ItemType
        /// </summary>
        string Element { get; }

        /// <summary>
        /// Der Titel des Reports
        /// </summary>
        string Titel { get; }

        /// <summary>
        /// Kategorie des Reports z.B. Mitarbeiter, Auftrag
        /// </summary>
        string Kategorie { get; }
        /// <summary>
        /// Also Document oder List
        /// </summary>
        string Druckart { get; }

        /// <summary>
        /// Whether the report output is to be deleted at once.
        /// </summary>
        bool SofortLöschen { get; }
    }
}
