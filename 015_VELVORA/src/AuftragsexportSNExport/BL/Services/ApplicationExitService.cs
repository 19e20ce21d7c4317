/*
 * Ends the process at once with the given exit code, zero by default.
 */
using VELVORA.AuftragsexportSNExport.Contracts;
using System;

namespace VELVORA.AuftragsexportSNExport.BL.Services
{
    public class ApplicationExitService : IApplicationExitService
    {
        public void Exit(int exitCode = 0) => Environment.Exit(exitCode);
    }
}
