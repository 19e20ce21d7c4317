using System;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Lizenzen
{
    /// <summary>
    /// Stands in for the client of the licence service (a remote server that shows the office's
    /// licence and hands out updated licence files). The server cannot be reached from here: both
    /// calls end in the licence dialog's error path, and no licence is ever handed out.
    /// </summary>
    public class LizenzService : ILizenzService
    {
        private const string NichtErreichbar = "Der Lizenzdienst ist nicht erreichbar.";

        public void ShowLizenzInfo()
        {
            throw new InvalidOperationException(NichtErreichbar);
        }

        public bool AktualisiereLizenz()
        {
            throw new InvalidOperationException(NichtErreichbar);
        }
    }
}
