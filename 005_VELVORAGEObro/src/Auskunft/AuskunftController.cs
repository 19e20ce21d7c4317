/*
 * Links the Auskunft screen to its data layer. The view model calls SetLoadingParameters before
 * each load, which writes the search terms and filter flags into a shared QueryParameter, and then
 * calls ResetTableLoadLimit. It also asks here whether the full-text index exists, has the right
 * version and has finished indexing, and reads its statistic. Search text is split into terms, and
 * double-quoted phrases stay whole. Whether a filter exists comes from injected Func<bool> checks
 * that are evaluated on every call. The Vorgang search is opened through an executor that is
 * created lazily.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Auskunft.DAL;
using VELVORA.GEObüro.Contracts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Auskunft
{
    public class AuskunftController : DataRowItemController<int>
    {
        private readonly AuskunftRepository auskunftRepository;
        private readonly VolltextindizierungRepository volltextindizierungRepository;

        /// <summary>
        /// These delegates are invoked each time an Is...FilterAktiv method runs, so the answer
        /// reflects their state at that moment, not at construction.
        /// </summary>
        private readonly Func<bool> hasArchiviertFilter;
        private readonly Func<bool> hasFirmaFilter;
        private readonly Func<bool> hasListenFilter;

        /// <summary>
        /// Shared parameter object that SetLoadingParameters overwrites before each load; values
        /// stay in it until the next call replaces them.
        /// </summary>
        private readonly QueryParameter queryParameter;

        /// <summary>
        /// Lazy, so the executor is resolved only when OpenVorgangssuche first runs.
        /// </summary>
        private readonly Lazy<IExecutor> executor;

        private readonly IGEObüroEinstellungen einstellungen;

        /// <summary>
        /// Passes through the repository's flag; the view model copies it after each load into its
        /// own observable property.
        /// </summary>
        public bool ResultsExceededLimit =>
            auskunftRepository.AuskunftResultsExceededLimit;

        public AuskunftController(AuskunftRepository auskunftRepository,
                                  VolltextindizierungRepository volltextindizierungRepository,
                                  AuskunftQuery auskunftQuery,
                                  Func<bool> hasArchiviertFilter,
                                  Func<bool> hasFirmaFilter,
                                  Func<bool> hasListenFilter,
                                  QueryParameter queryParameter,
                                  Lazy<IExecutor> executor,
                                  IGEObüroEinstellungen einstellungen)
            : base(auskunftRepository, -1)
        {
            this.volltextindizierungRepository = volltextindizierungRepository;
            this.queryParameter = queryParameter;
            this.hasArchiviertFilter = hasArchiviertFilter;
            this.hasFirmaFilter = hasFirmaFilter;
            this.hasListenFilter = hasListenFilter;
            this.auskunftRepository = auskunftRepository;
            this.executor = executor;
            this.einstellungen = einstellungen;
        }

        public void ResetTableLoadLimit()
        {
            // The view model calls this right after SetLoadingParameters, so every load starts
            // with the row cap taken from the TableLoadLimit setting.
            auskunftRepository.SetMaxResults(einstellungen.TableLoadLimit);
        }


        public void OpenVorgangssuche()
        {
            var args = new ArrayList();
            args.Add("Vorgang");

            // The array is cast to object so that it is handed over as one argument value holding
            // "Vorgang".
            executor.Value.Execute("Suche", (object)args.ToArray());
        }

        /// <summary>
        /// Splits free text into search terms. A double-quoted phrase becomes one term without its
        /// quotes, and everything else is split at whitespace. For example, Müller "Haus 12" Nord
        /// gives Müller, Haus 12 and Nord.
        /// </summary>
        private IEnumerable<string> GetSuchbegriffeFromText(string suchbegriffe)
        {
            // Blank or whitespace-only input yields null rather than an empty list, so the query
            // parameter then holds no terms at all.
            if (string.IsNullOrWhiteSpace(suchbegriffe))
                return null;

            // The first alternative matches a closed pair of quotes and captures what lies between
            // them. The second takes any run of non-whitespace, so an unclosed quote such as "abc
            // stays a plain token with the quote included.
            var matches = Regex.Matches(suchbegriffe, @"""([^""]*)""|\S+");

            var result = new List<string>();
            foreach (Match match in matches)
            {
                // Group 1 succeeds only for the quoted alternative. An empty pair "" therefore
                // adds an empty string as a term.
                if (match.Groups[1].Success)
                {
                    result.Add(match.Groups[1].Value);
                }
                else
                {
                    result.Add(match.Value);
                }
            }

            return result;
        }
        /// <summary>
        /// Tri-state in form only: the result is null when the delegate reports no firm filter and
        /// true otherwise, never false.
        /// </summary>
        public bool? IsFirmaFilterAktiv()
        {
            if (!hasFirmaFilter())
                return null;

            ExistsMultipleFirmen();
            return true;
        }

        /// <summary>
        /// Null when no archive filter exists; the view model turns that null into false with
        /// GetValueOrDefault.
        /// </summary>
        public bool? IsArchiviertFilterAktiv()
        {
            if (!hasArchiviertFilter())
                return null;
            return true;
        }

        public bool? IsListenFilterAktiv()
        {
            if (!hasListenFilter())
                return null;
            return true;
        }

        private bool ExistsMultipleFirmen()
        {
           return auskunftRepository.ExistsMultipleFirmen();
        }

        /// <summary>
        /// Called from the LoadCommand.Executing handler, so these values are in place before the
        /// load starts. The view model passes the effective filter values, which are already
        /// combined with their CanChange flags.
        /// </summary>
        public void SetLoadingParameters(string suchbegriffe,
            bool filterFirmaAktiv, bool filterAuftragslisteAktiv,
            bool filterAdressliste,
            bool filterArchiviertAktiv)
        {
            // Raw text is parsed here; whitespace-only text becomes null even though it passes the
            // view model's non-empty check.
            queryParameter.Suchbegriffe = GetSuchbegriffeFromText(suchbegriffe);
            queryParameter.FilterFirma = filterFirmaAktiv;
            queryParameter.FilterAuftragsliste = filterAuftragslisteAktiv;
            queryParameter.FilterAdressliste = filterAdressliste;
            queryParameter.FilterArchiviert = filterArchiviertAktiv;
        }

        /// <summary>
        /// These forward to the full-text index repository. The view model combines
        /// ExistsVolltextindizierung and HasVolltextindexCorrectVersion to decide whether the
        /// screen can be used at all.
        /// </summary>
        public bool IsVolltextIndizierungAbgeschlossen()
        {
            return volltextindizierungRepository.IsVolltextIndizierungAbgeschlossen();
        }

        public bool ExistsVolltextindizierung()
        {
            return volltextindizierungRepository.ExistsVolltextindizierung();
        }

        public bool HasVolltextindexCorrectVersion()
        {
            return volltextindizierungRepository.HasVolltextindexCorrectVersion();
        }

        public string GetFulltextIndexStatistic()
        {
            return volltextindizierungRepository.GetVolltextindizierungsStatistik();
        }
    }
}
