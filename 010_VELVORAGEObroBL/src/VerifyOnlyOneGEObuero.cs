/*
 * Throws a plain Exception carrying the given message when the ILizenzManager reports more than
 * one client; zero or one client passes silently.
 */
using VELVORA.GEObüro.Contracts.IO;
using System;

namespace VELVORA.GEObüro.BL
{
    public class VerifyOnlyOneGEObüroIsRunning
    {
        private ILizenzManager lizenzManager;

        public VerifyOnlyOneGEObüroIsRunning(ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
        }

        public void Verify(string errorMessage)
        {
            if (lizenzManager.GetClients().Count > 1)
                throw new Exception(errorMessage);
        }
    }
}
