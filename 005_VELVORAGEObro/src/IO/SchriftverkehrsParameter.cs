/*
 * Adapts a letter assistant to the parameter interface. The preview flag and the order and address
 * ids and rows are read from the assistant on every access, and the invoice number is fixed at
 * construction. Both Get methods ask the user through the assistant's dialog event.
 */
using System;
using System.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using SchriftNET;

namespace VELVORA.GEObüro.IO
{
    public class SchriftverkehrsParameter : ISchriftverkehrsParameter
    {
        private readonly GBSchriftverkehrAssistent schrift;

        public SchriftverkehrsParameter(GBSchriftverkehrAssistent schrift, long rechnungsNummer)
        {
            RechnungsNummer = rechnungsNummer;
            this.schrift = schrift;
        }

        public bool Voransicht => schrift.Voransicht;

        public int AuftragId => schrift.Auftrag.ID;

        public DataRow AuftragDataRow => schrift.Auftrag.DataRow;

        public int AdressId => schrift.Adresse.ID;

        public DataRow AdressDataRow => schrift.Adresse.DataRow;

        public long RechnungsNummer { get; private set; }

        public string GetAbgabeartId()
        {
            var de = new DialogEventParameters();
            de.DialogTyp = DialogEventParameters.DialogTypen.Auswahl;
            de.Hinweis = ml.ml_string(5584, "Bitte wählen Sie die Abgabeart aus");
            de.Parameter = new [] { "Abgabeart", "nächste_Buchzeichennummer is not null" };
            schrift.OnDialog(de);
            return de.Result;
        }

        public string GetBuchzeichen(Predicate<string> isBuchZeichenValid, Predicate<string> existBuchZeichen)
        {
            var de = new DialogEventParameters();
            de.DialogTyp = DialogEventParameters.DialogTypen.Eingabe;
            de.Hinweis = ml.ml_string(5585, "Bitte geben Sie das Buchungszeichen ein");
            de.Parameter = new[] { "" };

            // All work happens in the condition. The input dialog reopens while it returns a
            // non-negative code for a value that already exists, or while the value is invalid. An
            // existing code shows the dialog again and a new valid code ends the loop. A negative
            // return with a valid value ends it without the existence check.
            while ((schrift.OnDialog(de) >= 0 && existBuchZeichen(de.Result)) || !isBuchZeichenValid(de.Result))
            {
            }

            return de.Result;
        }
    }
}
