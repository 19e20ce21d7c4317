/*
 * Five read-write settings; Empfänger is typed object, while the other four are strings.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IHHEinstellungen
    {
        object Empfänger { get ; set ; }

        string PkVorsatz { get ; set ; }

        string Gkz { get ; set ; }

        string Verwendungszweck { get ; set ; }

        string Buchungstext { get ; set ; }
    }
}
