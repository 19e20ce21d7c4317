/*
 * Data access for an export: a table per firm id and cutoff date, two boolean checks, and a
 * numbering read and write.
 */
using System;
using System.Data ;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface ISFibuData
    {
        DataTable CreateTable(int firmaId , DateTime stichTag) ;
        bool HasLeistungsdatum();
        bool ExistsBuchZeichen(string buchungszeichen) ;
        /// <summary>
        /// Returns four values through out parameters instead of a return value, so C# requires
        /// every implementation to assign all four before returning.
        /// </summary>
        void GetBuchzeichenDaten(string abgabeartId, int auftragId, out int nächsteBuchzeichenNummer,  out int letzteBuchzeichenNummer, out int abgabeart, out int abgabeartID);
    /// <summary>
    /// Takes two values of the kind GetBuchzeichenDaten yields as out parameters, matched by name.
    /// </summary>
    void BuchzeichennummerErhöhen(int nächsteBuchzeichenNummer, int abgabeartID);
}
}
