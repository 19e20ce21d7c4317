/*
 * An untyped lookup by int, a DataTable, a write that pairs a date with an id, and an untyped
 * query over two dates, a string and an int.
 */
using System ;
using System.Data ;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface ISapData
    {
        object GetAbgabeart(int auftragsArt) ;

        DataTable CreateLänderTable() ;

        void SetAdresseGeändert(DateTime datum , int id) ;
        object GetLastrechdate(DateTime rechDatum , DateTime ersteDatenAbgabe , string buchungszeichen , int rechnungID) ;
    }
}
