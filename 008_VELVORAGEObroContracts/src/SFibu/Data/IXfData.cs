/*
 * Declares three of IHhData's signatures: two int-to-string dictionaries and a string lookup by
 * int id.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IXfData
    {
        Dictionary<int , string> CreateTitelHash() ;

        Dictionary<int , string> CreateLandHash() ;

        string GetFirma(int adressID) ;
    }
}
