/*
 * Wraps one RTF template parser, created once in the constructor through the factory, and runs it
 * for a job. ParseAndAddToPrint processes the template file and reports the output file, the
 * document id and the parser's VorgangSetzen callback. Dispose closes and disposes the parser,
 * which leaves ass null, so the processor cannot parse again afterwards.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Serienbriefe;
using System;

namespace VELVORA.GEObüro.IO
{
    public class SerienbriefRtfProcessor : ISerienbriefRtfProcessor, IDisposable
    {
        private ISerienbriefRepository repository;
        private ISchriftverkehrsParser ass;
        private Func<bool, ISchriftverkehrsParser> CreateRtfParser;
        private bool voransicht;
        private bool disposed;

        public Action<int, int> VorgangSetzen { get; set; }

        public SerienbriefRtfProcessor(Func<bool, ISchriftverkehrsParser> CreateRtfParser, bool voransicht, ISerienbriefRepository repository, bool withAdressen, bool einzelAusgabe)
        {
            this.repository = repository;
            this.voransicht = voransicht;
            this.CreateRtfParser = CreateRtfParser;
            this.ass = this.CreateRtfParser(withAdressen);

            if (einzelAusgabe)
            {
                // With separate output per address, the parser may set a Vorgang only for positive
                // address ids.
                this.ass.AllowVorgangSetzen = (adressId) => adressId > 0;
            }
        }

        /// <summary>
        /// The parser's editor is turned off before each run. The job id is set first so the parse
        /// is tied to that job.
        /// </summary>
        public int? ParseAndAddToPrint(string datei, int auftragsId, out string fileName)
        {
            ass.AuftragId = auftragsId;
            ass.EnableEditor = false;

            if (ass.DoRtfFile(datei, voransicht))
            {
                fileName = ass.LastOutFile;
                // Exposes the parser's callback so callers can pass it on to the letter processor
                // after parsing.
                VorgangSetzen = ass.VorgangSetzen;

                // A DocumentID that is not an int yields -1, so every successful run returns a
                // value; null means DoRtfFile failed and fileName is null.
                return (ass.DocumentID as int?) ?? -1;
            }
            fileName = null;
            return null;
        }

        private void ReleaseRtfParser()
        {
            if (ass != null)
            {
                ass.Close();
                ass.Dispose();
                ass = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    ReleaseRtfParser();
                }
            }
            disposed = true;
        }

        ~SerienbriefRtfProcessor()
        {
            Dispose(false);
        }
    }
}
