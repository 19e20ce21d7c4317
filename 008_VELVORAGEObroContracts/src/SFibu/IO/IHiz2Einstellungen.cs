/*
 * Mirrors IAKDFEinstellungen member for member, except that Format is a Hiz2Formate value.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IHiz2Einstellungen
    {
        string Gkz { get ; }

        IEnumerable<IAnrede> AnredenDef { get ; }

        bool AbgabeartWählen { get ; }

        Hiz2Formate Format { get ; }
    }
}
