/*
 * Builds an identifier from the machine name and the current process's session ID, joined without
 * a separator. For example, machine "PC1" with session 2 gives "PC12". Every process in the same
 * session on one machine gets the same value.
 */
using System;
using System.Diagnostics;

namespace VELVORA.GEObüro.DAL.Drucken
{
    public class Druck
    {
        /// <summary>
        /// Zur eindeutigen Identifizierung eines druckenden Prozesses
        /// </summary>
        public static string GetHost()
        {
            //https://stackoverflow.com/questions/17886731/what-is-the-net-equivalent-to-java-gets-pid

            Process p = Process.GetCurrentProcess();
            return Environment.MachineName + p.SessionId.ToString();
        }
    }
}
