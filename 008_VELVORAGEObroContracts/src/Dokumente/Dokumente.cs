using System;

namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Baustein zur Strukturierung der Information des Dokumentenarchives.
    /// Anzahl und Inhalt der Informationen ist von der jeweiligen Bürokomponente abhängig
    /// Aktuell sind die Typen AdressInfo und AuftragInfo definiert
    /// </summary>
    public class AdressInfo
    {
        public string Name { get; set; }
        public string Benutzer { get; set; }
        public DateTime Archivierungsdatum { get; set; }
        public string Vorgangsart { get; set; }

        public AdressInfo()
        {
            Name = string.Empty;
            // Only the date part is kept, so all archivings on one day share the same value.
            Archivierungsdatum = DateTime.Today;
        }
    }

    public class AuftragInfo
    {
        public string Nummer { get; set; }
        public string Auftragsart { get; set; }
        public string Lage { get; set; }
        public string Betreff { get; set; }
        public string Objekt { get; set; }
        public string Benutzer { get; set; }
        public DateTime Archivierungsdatum { get; set; }
        public string Vorgangsart { get; set; }
        public int ID { get; set; }

        public AuftragInfo()
        {
            Nummer = string.Empty;
            Auftragsart = string.Empty;
            Lage = string.Empty;
            Betreff = string.Empty;
            Objekt = string.Empty;
            Benutzer = string.Empty;
            Archivierungsdatum = DateTime.Today;
            // -1 marks an order that has not been assigned an ID yet.
            ID = -1;
        }
    }

    /// <summary>
    /// Struktur zur Kapselung Dokument (temporär als Datei, u.U. als Datenbank-Referenz)
    /// Die Struktur entspricht einer einfachen Datei mit den üblichen Datei-Informationen
    /// https://docs.microsoft.com/en-us/dotnet/standard/design-guidelines/dispose-pattern
    /// </summary>
    public class Dokument : IDisposable
    {
        #region Properties

        public string Name { get; private set; }
        public string Endung { get; private set; }
        public DateTime? Erzeugt { get; private set; }
        public string DruckartId { get; private set; }
        public IDokumentTempFile TempFile { get; private set; }
        public void SetTempFile(IDokumentTempFile tempFile)
        {
            // The previous temp file is disposed before being replaced, so this Dokument owns
            // whatever it holds. Passing the same instance again leaves it disposed.
            TempFile?.Dispose();
            TempFile = tempFile;
        }
        /// <summary>
        /// Meist die Bestellnummer des Druckauftrages für einfache Zuordnung
        /// </summary>
        public int Id { get; private set; }
        public string FileName { get; private set; }
        public string D3DocId { get; set; }
        public string Bemerkung { get; set; }
        public int? InfoId { get; set; } /* verweist auf Einträge, die in der Datenbank angelegt werden */
        #endregion

        /// <param name="id">ID ist die Anforderungs-Bestellnummer als Schlüssel zuordnung</param>
        public Dokument(int id, string typ, int? infoId = null, string name = null, DateTime? erzeugt = null, IDokumentTempFile tempFile = null, string d3DocId = null, string druckartId = null, string bemerkung = null)
        {
            InfoId = infoId;
            Id = id;
            Name = name;
            // The extension is normalised to start with a dot, so "pdf" and ".pdf" both give
            // Endung ".pdf" and FileName "17.pdf" for id 17.
            typ = AddDot(typ);
            Endung = typ ?? string.Empty;
            Erzeugt = erzeugt;
            TempFile = tempFile;
            DruckartId = druckartId;
            D3DocId = d3DocId;
            Bemerkung = bemerkung;
            // FileName is fixed here from Id and Endung; both have private setters, so it cannot
            // drift from them later.
            FileName = GetFileName(Id, Endung);
        }

        /// <summary>
        /// Returns null when no temp file is attached.
        /// </summary>
        public byte[] GetDaten() => TempFile?.GetDaten();

        private string AddDot(string typ)
        {
            // A null typ stays null and becomes an empty Endung, so FileName is then just the id,
            // e.g. "17".
            if (!(typ?.StartsWith(".") ?? true))
            {
                typ = "." + typ;
            }
            return typ;
        }

        public string GetFileName(int id, string typ)
        {
            return $"{id}{typ}";
        }

        #region IDisposable Support
        private bool disposed = false;

        /// <summary>
        /// Runs at most once. The finalizer path also disposes TempFile, so a temp file left
        /// undisposed is still released when the object is collected.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) { return; }
            TempFile?.Dispose();
            disposed = true;
        }

        public void Dispose()
        {
            // Suppressing the finalizer after an explicit dispose avoids a second pass that would
            // only return early on the disposed flag.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Dokument()
        {
            Dispose(false);
        }
        #endregion
    }
}
