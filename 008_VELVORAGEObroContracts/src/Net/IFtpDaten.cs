/*
 * Holds four read-write string settings for an FTP transfer and redeclares ToString for
 * implementations.
 */
namespace VELVORA.GEObüro.Contracts.Net
{
    public interface IFtpDaten
    {
        string Zielserver { get ; set ; }

        string Zielverzeichnis { get ; set ; }

        string Benutzername { get ; set ; }

        string Passwort { get ; set ; }

        string ToString();
    }
}
