/*
 * Process-wide runtime parameters: product name, version and revision strings, program, temp and
 * analysis paths, culture, help and support references, start mode, unlicensed module names, and
 * the signed-in user's identity and employee data. Most members are read-only, but the user, login
 * and a few display fields can be set. UserIdChanged is exposed as an event, and
 * GetTempFileNameWithoutExtension is the only method.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace VELVORA.GEObüro.Contracts
{
    public interface IGEObüroParameter
    {
        bool ForceLogin { get; set; }
        string ShortRevision { get; }
        int TaskbarUserId { get; }
        int TaskbarId { get; }
        string TaskbarTabelle { get; }
        event EventHandler UserIdChanged;

        Color ReadOnlyColor { get; }
        string ThreadName { get; }
        string ProductName { get; }
        string Path { get; }

        string ExecutablePath { get; }
        string TempVerzeichnis { get; }
        string AbrechnungsmoduleResultsPath { get; }
        string GetTempFileNameWithoutExtension();
        /// <summary>
        /// Typed as System.Version, unlike the string members Version and VersionShort.
        /// </summary>
        Version ProductVersion { get; }
        string Revision { get; }

        string Version { get; }
        string VersionShort { get; }

        string SupportUrl { get; }
        string HelpFile { get; }

        string AnalysePath { get; }

        bool DesignTime { get; set; }
        bool OnlyKonvert { get; }

        bool Admin { get; set; }
        CultureInfo Culture { get; }
        string UdlFile { get; }
        string[] ModuleNichtLizensiert { get; }
        StartModi StartModus { get; }

        int MitarbeiterID { get; set; }
        int MitarbeiterFirma { get; set; }
        string AbteilungsMitarbeiter { get; set; }
        string MitarbeiterName { get; set; }
        bool UserVerified { get; set; }
        int UserIdLogin { get; set; }
        int UserID { get; set; }
        bool IsSuperuser { get; }
        string UserName { get; set; }
        string Password { get; set; }
        int ComputerID { get; set; }
        string GridFont { get; set; }
        string VersionLastRun { get; set; }
    }
}
