/*
 * Read-write settings: six string fields and three flags, all of which callers can set.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IBWEinstellungen
    {
        string Dbs { get ; set ; }

        string DatenArt { get ; set ; }

        string DatenTrägerNummer { get ; set ; }

        string Ags { get ; set ; }

        string Ortskennziffer { get ; set ; }

        string ErfassungsArt { get ; set ; }

        bool SAP { get ; set ; }

        bool AbgabeartWählen { get ; set ; }

        /// <summary>
        /// Haushaltsstelle is a bool here but a string in INWEinstellungen.
        /// </summary>
        bool Haushaltsstelle { get ; set ; }
    }
}
