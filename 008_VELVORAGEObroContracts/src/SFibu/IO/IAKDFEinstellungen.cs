/*
 * Read-only settings: a string, a sequence of IAnrede entries, a flag and an AKDFFormate choice.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IAKDFEinstellungen
    {
        string Gkz { get ; }

        IEnumerable<IAnrede> AnredenDef { get ; }

        bool AbgabeartWählen { get ; }

        AKDFFormate Format { get ; }
    }
}
