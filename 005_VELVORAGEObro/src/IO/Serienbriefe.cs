/*
 * Coordinates one serial-letter run for a job. It loads the job's data, writes the address CSV,
 * parses the letter template and hands the result to a letter processor. Except for the
 * repository, every collaborator arrives as a factory and is created on each Create call.
 * einzelneAusgabe decides whether the processor receives one entry per address from the CSV or a
 * single null entry for one combined output.
 */
using VELVORA.GEObüro.Serienbriefe;
using System;
using System.Linq;

namespace VELVORA.GEObüro.IO
{
    public class Serienbriefe : ISerienbriefe
    {
        private string csvDatFile;
        private string vorlagenDatei;
        private Func<ISerienbriefAdressenCsvWriter> csvCreatore;
        private Func<ISerienbriefRtfProcessor> serienbriefRtfProcessor;
        private ISerienbriefRepository repository;
        private Func<ISerienbriefData> serienbriefData;
        private Func<ISerienbriefProcessor> serienbriefProcessor;
        private bool einzelneAusgabe;

        public Serienbriefe(string csvDatFile, string vorlagenDatei, bool einzelneAusgabe, ISerienbriefRepository repository, Func<ISerienbriefAdressenCsvWriter> csvCreatore, Func<ISerienbriefRtfProcessor> serienbriefRtfProcessor, Func<ISerienbriefData> serienbriefData, Func<ISerienbriefProcessor> serienbriefProcessor)
        {
            this.einzelneAusgabe = einzelneAusgabe;
            this.serienbriefProcessor = serienbriefProcessor;
            this.serienbriefData = serienbriefData;
            this.repository = repository;
            this.serienbriefRtfProcessor = serienbriefRtfProcessor;
            this.csvCreatore = csvCreatore;
            this.vorlagenDatei = vorlagenDatei;
            this.csvDatFile = csvDatFile;
        }

        public void Create(int auftragsId)
        {
            repository.Load(auftragsId);
            // Without data, nothing is written or processed.
            if (repository.ExistData())
            {
                // The CSV must exist before parsing, and before GetParameter reads it again for
                // separate output.
                csvCreatore().WriteTo(csvDatFile);

                using (var processor = serienbriefRtfProcessor())
                {
                    var id = processor.ParseAndAddToPrint(vorlagenDatei, auftragsId, out string fileName);
                    // A null id means the template could not be processed, so no letters are
                    // produced; the using block still disposes the processor.
                    if (id.HasValue)
                    {
                        GetParameter(out System.Collections.Generic.IEnumerator<int?> adressIds, out int anzahl);

                        serienbriefProcessor().Process(adressIds, anzahl, id.Value, fileName, processor.VorgangSetzen);
                    }
                }
            }
        }

        private void GetParameter(out System.Collections.Generic.IEnumerator<int?> adressIds, out int anzahl)
        {
            if (einzelneAusgabe)
            {
                var data = serienbriefData();
                // Both values come from the CSV just written, so the id sequence and the count
                // refer to the same addresses.
                adressIds = data.GenerateFileForLinesFrom(csvDatFile);
                anzahl = data.CountAdressen(csvDatFile);
            }
            else
            {
                // Example: combined output yields an enumerator over a single null with anzahl 1,
                // so Process runs once without an address id.
                adressIds = Enumerable.Repeat((int?)null, 1).ToList().GetEnumerator();
                anzahl = 1;
            }
        }
    }
}
