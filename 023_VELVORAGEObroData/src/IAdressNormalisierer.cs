using System;
using System.Data;
using System.Collections;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Contract for the normalisation used in duplicate matching: names, streets and phone numbers
    /// are reduced to comparable forms so that differing spellings of one address can meet. Only
    /// the contract is declared here, so every rule about the exact output lies with the
    /// implementing class, and callers should compare only values produced by the same
    /// implementation.
    /// </summary>
    public interface IAdressNormalisierer
    {
        /// <summary>
        /// Länge des WortIndex
        /// </summary>
        int WortIndexLänge { get; }
        /// <summary>
        /// Liefert eine Tabelle mit den normalisierten Namen (Spalte 0 von NormalisierteNamensTabelle)
        /// und dem Index auf die ungekürzte (original) Tabelle inkl. Filtern
        /// </summary>
        /// <param name="wortFilter">So einschränken dass nur Namen die diesen Text beinhalten normalisiert werden</param>
        /// <param name="nurHauptadressen">Hauptadressen: Bei Personen und Firmen werden bei Kontaktadressen die
        /// Stammadresse ausgegeben</param>
        /// <param name="mitHausnummer">Wenn angegeben werden die normalisierten Namen inkl. Strasse und Hausnummer ausgegeben</param>
        /// <returns>Tabelle mit den normalisierten Namen</returns>
        DataTable GetNormalizedTable(string wortFilter, bool nurHauptadressen, bool mitHausnummer, bool auchArchivierte,
            Func<DataRow, string> getAdressDisplayText);
        /// <summary>
        /// Extract the house number from the given adress name
        /// </summary>
        string ExtractHausnummer(string name);
        /// <summary>
        /// gets all Words from name and address that are longer than
        /// one carakter and there last name
        /// </summary>
        ArrayList GetNormalizedWords(DataRow dr, bool mitAnschrift);
        /// <summary>
        /// normalize the given string for better comparison
        /// </summary>
        string[] NormalizeSearch(string name);
        /// <summary>
        /// normalize the given Name for better comparison
        /// </summary>
        string NormalizeName(string name);
        /// <summary>
        /// normalize the given phone number for better comparison
        /// </summary>
        string NormalizeTelefon(string telefon);
        /// <summary>
        /// normalize the given street name for better comparison
        /// </summary>
        /// <param name="name">original string of the adress</param>
        /// <param name="hausnummerAbschneiden">cut off houme number or not</param>
        /// <param name="strErgänzen">add "str." to "str" so it wil be stripped of by "NormalisierterName" later</param>
        /// <returns>normalized name</returns>
        string NormalizeStrasse(string name, bool hausnummerAbschneiden, bool strErgänzen);
    }
}
