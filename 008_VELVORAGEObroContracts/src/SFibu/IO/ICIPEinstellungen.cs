/*
 * Mostly read-write settings; only AnredenDef is get-only, and AdressNummerBasis is a long rather
 * than a string.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface ICIPEinstellungen
    {
        string KzEa { get ; set ; }

        string Gkz { get ; set ; }

        long AdressNummerBasis { get ; set ; }

        IEnumerable<IAnrede> AnredenDef { get ; }

        bool StornoRechnungsnrPositiv { get ; set ; }
    }
}
