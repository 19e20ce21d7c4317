/*
 * Same five members as IHHEinstellungen, plus Produktnummer and an int Haushaltsjahr; Empfänger is
 * typed object, so callers must cast it.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IHHDoppikEinstellungen
    {
        object Empfänger { get ; set ; }

        string PkVorsatz { get ; set ; }

        string Gkz { get ; set ; }

        string Verwendungszweck { get ; set ; }

        string Buchungstext { get ; set ; }

        string Produktnummer { get ; set ; }

        int Haushaltsjahr { get ; set ; }
    }
}
