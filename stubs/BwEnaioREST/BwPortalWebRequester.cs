// Stand-in for BwPortalWebRequester, the REST client of the enaio archive behind the service portal: the archive is a
// remote server that cannot be reached here, so every request fails with the error a client gets when the server does
// not answer.
using System.Net;
using VELVORA.GEObüro.BwEnaioREST.Json.BwPortal;

namespace VELVORA.GEObüro.BwEnaioREST
{
    public class BwPortalWebRequester
    {
        private readonly string url;

        public BwPortalWebRequester(string url, string username, string password)
        {
            this.url = url;
        }

        /// <summary>Files a fee notice (with its payer) to the application in the archive.</summary>
        public void InsertGebührenbescheid(int enaioId, string buchungszeichen, string firma, string vorname, string familienname,
            string strasse, string hausnummer, string postleitzahl, string ort, decimal gebühr, string filePath)
        {
            throw NotReachable();
        }

        /// <summary>Files a document of the order to the application in the archive.</summary>
        public void InsertDienstleistung(int enaioId, string auftragsnummer, string filePath)
        {
            throw NotReachable();
        }

        /// <summary>Sets the workflow status of the application, with a comment; returns the server's answer.</summary>
        public string UpdateVermessungsantrag(int enaioId, StatusWorkflow status, string kommentar)
        {
            throw NotReachable();
        }

        private WebException NotReachable()
        {
            return new WebException($"Der enaio-Server \"{url}\" ist nicht erreichbar.", WebExceptionStatus.ConnectFailure);
        }
    }
}
