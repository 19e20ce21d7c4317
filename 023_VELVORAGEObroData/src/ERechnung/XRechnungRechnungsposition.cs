using System;
using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Data.ERechnung
{
    /// <summary>
    /// One invoice line; the first constructor passes the same price as both undiscounted and
    /// discounted price and an empty description.
    /// </summary>
    public class XRechnungRechnungsposition : IXRechnungRechnungsposition
    {
        public const string PauschalPositionsText = "Pauschale";
        /// <summary>
        /// Static counter shared by all instances, so every Ident gets a process-wide increasing
        /// suffix.
        /// </summary>
        private static int counter;

        public string Titel { get; set; }
        public string Beschreibung { get; set; }

        public decimal? EinheitStückzahl { get; set; }
        public decimal AnzahlInRechnungGestellt { get; set; }
        public decimal UstSatz { get; set; }
        /// <summary>
        /// Der Einzelpreis wird nicht tatsächlich in die Position übernommen, sondern dient nur zur Berechnung des Preises, der auf das Dokument übernommen wird
        /// Dieser Preis ist identisch zu dem in der Rechnung
        /// </summary>
        public decimal EinzelpreisUnrabattiert { get; set; }

        /// <summary>
        /// Teilt aus, im wieweit Rabatt dazugekommen ist
        /// Dieser Preis ist nicht direkt identisch mit der Rechung, sondern relativ dazu zu sehen
        /// </summary>
        public decimal EinzelpreisRabattiert { get; set; }
        public bool IsAbschlag { get; set; }

        /// <summary>
        /// Der Betrag, der nach der Rechnung tatsächlich von dem Kunden bezahlt wird
        /// </summary>
        public decimal BetragBerechnen => EinzelpreisRabattiert * AnzahlInRechnungGestellt;

        public string Ident { get; private set; }
        public string ParentIdent { get; set; }
        public string Position { get; set; }
        public string ParentName { get; set; }
        public bool IsTop { get; set; }

        public int? UnitCodeInt { get; set; }

        public XRechnungRechnungsposition(string name, decimal einzelpreis, decimal ustSatz, decimal anzahlInRechnungGestellt = 1, bool isAbschlag = false, decimal? einheitStückzahl = null) : this(name, string.Empty, einzelpreis, einzelpreis, ustSatz, anzahlInRechnungGestellt, isAbschlag, einheitStückzahl)
        {
        }

        public XRechnungRechnungsposition(string titel, string beschreibung, decimal einzelpreisUnrabattiert, decimal einzelpreisRabattiert, decimal ustSatz, decimal anzahlInRechnungGestellt, bool isAbschlag, decimal? einheitStückzahl = null)
        {
            // A null title or one containing "Erlös" is replaced by the flat-rate text
            // "Pauschale".
            if (titel is null || titel.Contains("Erlös"))
            {
                titel = PauschalPositionsText;
            }

            Titel = titel;
            Beschreibung = beschreibung;
            EinzelpreisUnrabattiert = einzelpreisUnrabattiert;
            EinzelpreisRabattiert = einzelpreisRabattiert;
            UstSatz = ustSatz;
            EinheitStückzahl = einheitStückzahl;
            AnzahlInRechnungGestellt = anzahlInRechnungGestellt;
            IsAbschlag = isAbschlag;
            SetIdent(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Appends "#" and the next counter value, e.g. "abc" becomes "abc#7"; calling it twice
        /// gives two different suffixes.
        /// </summary>
        public void SetIdent(string ident)
        {
            counter++;
            Ident = $"{ident}#{counter}";
        }

        /// <summary>
        /// An explicit ParentIdent wins; otherwise the text before the first "#" is used, and the
        /// whole Ident if "#" is missing or first.
        /// </summary>
        public string GetParentIdent()
        {
            if (ParentIdent is not null) return ParentIdent;
            var hashtag = Ident.IndexOf("#");
            if (hashtag > 0)
            {
                return Ident.Substring(0, hashtag);
            }
            return Ident; // top position
        }
    }
}
