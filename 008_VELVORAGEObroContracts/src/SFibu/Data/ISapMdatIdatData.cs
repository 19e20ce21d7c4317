/*
 * Declares the same four members as ISapData with identical parameter types; only the parameter
 * names of SetAdresseGeändert differ.
 */
using System ;
using System.Data;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface ISapMdatIdatData
    {
        object GetAbgabeart(int auftragsArt) ;

        DataTable CreateLänderTable() ;

        void SetAdresseGeändert(DateTime stichtag , int adressId) ;

        object GetLastrechdate(DateTime rechDatum , DateTime ersteDatenAbgabe , string buchungszeichen , int rechnungID) ;
    }
}
