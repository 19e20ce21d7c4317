/*
 * Produces mail-merge output for an order. The repository loads the order's data, and only if data
 * exists does Create write the address CSV, parse the RTF template and hand the addresses and
 * parsed document to the processor. The injected factories create a fresh writer, RTF processor,
 * data reader and processor on each call. The CSV is written before GetParameter, which reads that
 * same file when each address is output separately.
 */
using VELVORA.GEObüro.Serienbriefe;
using System;
using System.Collections.Generic;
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

        public Serienbriefe(
            string csvDatFile, string vorlagenDatei, bool einzelneAusgabe,
            ISerienbriefRepository repository,
            Func<ISerienbriefAdressenCsvWriter> csvCreatore,
            Func<ISerienbriefRtfProcessor> serienbriefRtfProcessor,
            Func<ISerienbriefData> serienbriefData,
            Func<ISerienbriefProcessor> serienbriefProcessor)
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
            if (repository.ExistData())
            {
                csvCreatore().WriteTo(csvDatFile);
                using (var rtfProcessor = serienbriefRtfProcessor())
                {
                    var adressenMitDokument = rtfProcessor.ParseAndAddToPrint(vorlagenDatei, auftragsId, out string fileNameUsed);
                    // A null result means the template yielded nothing to print, so processing is
                    // skipped.
                    if (adressenMitDokument != null)
                    {
                        GetParameter(out var adressIds, out int anzahl);
                        // VorgangSetzen is passed as a callback, so it runs inside the using block
                        // before the RTF processor is disposed.
                        serienbriefProcessor().Process(adressIds, anzahl, adressenMitDokument.Value, fileNameUsed, rtfProcessor.VorgangSetzen);
                    }
                }
            }
        }

        private void GetParameter(out IEnumerator<int?> adressIds, out int anzahl)
        {
            // In single-output mode, the ids and their count come from the CSV just written.
            if (einzelneAusgabe)
            {
                var data = serienbriefData();
                adressIds = data.GenerateFileForLinesFrom(csvDatFile);
                anzahl = data.CountAdressen(csvDatFile);
            }
            else
            {
                // A one-element array holds a single null id, so the processor runs once with a
                // count of 1.
                var emptyAdressIds = new int?[1];
                adressIds = emptyAdressIds.ToList().GetEnumerator();
                anzahl = 1;
            }
        }
    }
}
