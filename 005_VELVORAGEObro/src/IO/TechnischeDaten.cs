using System.Collections.Generic;
using System.IO;
using System.Linq;
using VELVORA.Core.IO;
using VELVORA.GEObüro.IO.ERechnungen;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Fügt für einen Auftrag mehrere GEO-Pakete in die Zipdatei des Pakets aufzunehmen. Diese Angabe erfolgt in der Konfigurationsdatei.
    /// </summary>
    public class TechnischeDaten
    {
        private readonly ITechnischeDatenProgramme technischeDatenProgramme;
        private readonly ITechnischeDatenVerifier verifier;

        public TechnischeDaten(ITechnischeDatenProgramme technischeDatenProgramme, ITechnischeDatenVerifier verifier)
        {
            this.technischeDatenProgramme = technischeDatenProgramme;
            this.verifier = verifier;
        }

        /// <summary>
        /// Führt komprimierung für den Auftrag, für die in der Konfigurationsdatei angegebenen Verzeichnisse aus, wenn sie existieren.
        /// </summary>
        /// <param name="auftragsId"></param>
        /// <param name="zipFileName">Name des Zip-Archives, welches im jeweiligen Verzeichnis enthalten sein soll.</param>
        public void Compress(int auftragsId, string zipFileName)
        {
            // Search paths come from the configured programs plus the order's stored path; order
            // and duplicates are settled by GetSuchPfade.
            var paths = GetAuftragsPfade(auftragsId);
            Compress(auftragsId, zipFileName, paths);
        }

        /// <summary>
        /// Führt komprimierung für den Auftrag, für die in der Konfigurationsdatei angegebenen Verzeichnisse aus, wenn sie existieren.
        /// </summary>
        /// <param name="auftragsId"></param>
        /// <param name="zipFileName">Name des Zip-Archives, welches im jeweiligen Verzeichnis enthalten sein soll.</param>
        /// <param name="paths"></param>
        public void Compress(int auftragsId, string zipFileName, List<PfadInfo> paths)
        {
            var pfadBuilder = new TechnischeDatenPfadBuilder();

            // Each path is converted per order, so placeholders and wildcards resolve to the
            // order's own folder; folders that do not exist are skipped silently.
            foreach (var datenpfad in paths)
            {
                string pfad = pfadBuilder.GetKonvertiertenPfad(datenpfad.Pfad, auftragsId);

                if (Directory.Exists(pfad))
                {
                    string zip = Path.Combine(pfad, zipFileName);
                    Zip z = new Zip(zip);

                    // The verifier decides whether this folder is zipped; only a true result adds
                    // its contents, recursing into subfolders.
                    if(verifier.Verify(pfad, zipFileName, zip))
                    {
                        z.AddFolder(pfad, true);
                    }
                }
            }
        }

        private List<PfadInfo> GetAuftragsPfade(int auftragsId)
        {
            var pfadBuilder = new TechnischeDatenPfadBuilder();
            return pfadBuilder.GetSuchPfade(technischeDatenProgramme.Programm.Cast<TechnischesProgramm>().ToArray(), auftragsId);
        }
    }
}
