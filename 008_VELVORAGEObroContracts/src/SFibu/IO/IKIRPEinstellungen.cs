/*
 * Read-only settings for one export format, exposing nested definitions through IUstSatzCodierung,
 * IVorgangsart, IKonto and IKirpEinstellungStammdaten. The one method, ErsetzeInUstSatzTabelle,
 * takes its string by ref, so an implementation may replace the caller's value in place.
 */
using System;
using System.Collections.Generic ;
using VELVORA.GEObüro.Contracts.Data ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IKIRPEinstellungen
    {
        bool BdubetAusgeben { get ; }

        string Dateiname { get ; }

        bool Kameral { get ; }

        string MandantNummer { get ; }

        DateTime ErsteDatenAbgabe { get ; }

        string Belegkreis { get ; }

        string Forderungsbezeichnung { get ; }

        IEnumerable<IUstSatzCodierung> UstSatzTabelleDef { get ; }

        /// <summary>
        /// Defaults to Einnahmeart, which is value 0 of DoppikKontierung.
        /// </summary>
        DoppikKontierung Kontierung { get ; }

        IVorgangsart VeränderungsnachweisDef { get ; }

        string Beziehungstyp { get ; }

        void ErsetzeInUstSatzTabelle(int ustSatz , ref string ustkey) ;

        bool ErweiterteHaushaltsführung { get ; }

        IKonto KontoInternerAdressenDef { get ; }

        bool USTFelderBeiBedarf { get ; }

        IKirpEinstellungStammdaten PersonenstammdatenDef { get ; }
    }
}
