/*
 * Runs an export for a date with an endgültig flag, writes a report, and offers two string checks
 * that return bool.
 */
using System;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface ISFibu
    {
        void Export( DateTime datum , bool endgültig ) ;

        void WriteReport() ;

        bool ExistsBuchZeichen(string buchungszeichen , bool showErrorMsg) ;

        bool IsBuchZeichenValid(string s) ;
    }
}
