/*
 * Lookups keyed by int ids: two int-to-string dictionaries, one string, and two untyped object
 * results that callers must cast.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IHhData
    {
        object GetKnr(int id) ;

        Dictionary<int , string> CreateTitelHash() ;

        Dictionary<int , string> CreateLandHash() ;

        string GetFirma(int adressID) ;

        object SetNextKundenNummer(int adressId) ;
    }
}
