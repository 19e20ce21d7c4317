/*
 * Mostly string settings plus one flag; Haushaltsjahr and Veranlagungsjahr are strings here,
 * unlike the int years in IHHDoppikEinstellungen and IINFOMADOPPIKEinstellungen.
 */
using System.Collections.Generic ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IINFOMAEinstellungen
    {
        string AbgabenArt { get ; set ; }

        string DateiNr { get ; set ; }

        string DateiEndung { get ; set ; }

        string Haushaltsjahr { get ; set ; }

        IList<IAnrede> Anreden { get ; }

		bool AbgabeartAusgabe { get; set; }
		string Veranlagungsjahr { get; set; }
	}
}
