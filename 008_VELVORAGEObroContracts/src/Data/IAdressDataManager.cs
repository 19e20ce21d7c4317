/*
 * Address data helper. It offers read-only strings, such as the AdressKommunikation SELECT texts
 * and the name parts, and methods that load, create and save address DataTables and that read,
 * split or format parts of address rows.
 */
using System.Data;
using System.Data.SqlClient;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAdressDataManager
    {
        string AdressKommunikationSELECT { get; }
        string AdressKommunikationFirstSELECT { get; }
        string Person { get; }
        string Person2 { get; }
        string FirmaOhneLF { get; }
        string FirmaOderPersonOhneLF { get; }
        string FirmaOderPerson { get; }
        string Strasse { get; }
        string AdressName { get; }
        string AdressNameColumns { get; }
        bool ExistPartner(DataRow row);
        /// <summary>
        /// Returns object rather than a typed id, so callers must cast it or assign it untyped, for
        /// example into a DataRow column.
        /// </summary>
        object GetLandID(string land);
        object GetBundeslandID(string bundesland);
        void LoadAddressRow(DataTable table, int id);
        DataTable NewAdressTable();
        DataTable NewAdressTable(string select);
        void SaveTable(DataTable table);
        bool IsFirmaRow(DataRow row);
        int? GetNamenszusatzId(string namenszusatz);
        /// <summary>
        /// Returns the zusatz and the nachname through out parameters.
        /// </summary>
        void GetGetrenntenNamenszusatzNachname(string name, out string zusatz, out string nachname);
        string GetNamensZusatz(int id);
        string FormatName(string vorname, string nachname, bool nachnameZuerst);
        int? GetHausnummer(DataRow r);
        string GetHausnummerZusatz(DataRow r);
        string GetFormatedNumber(string number);
        void SetAdressWortListe(DataRow dr, bool neu);
    }
}
