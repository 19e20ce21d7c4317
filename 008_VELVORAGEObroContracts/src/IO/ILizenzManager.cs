/*
 * Exposes the installation's licence as read-only values plus a LizenzChanged event. Init takes
 * modules to skip and a flag for the module check, and Exit ends the manager. Queries cover the
 * licence files on disk, the client computers and those with access licences, the maintenance end,
 * and a licence check by name.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// The licence of this installation: office, computers, modules and maintenance.
    /// </summary>
    public interface ILizenzManager
    {
        int AnzahlZugriffsLizenzen { get; }
        bool BSSINGLE { get; }
        string BueroKurzname { get; }
        string Pwd { get; }
        string BueroName { get; }
        string ComputerId { get; }
        string[] Computers { get; }
        string LizenzDateiPfad { get; }
        string LizenzPackageDateiPfad { get; }
        string LizenzDateiDirectory { get; }
        IModulInfo ModulInfo { get; }
        DateTime WartungBis { get; }
        bool IsActive { get; }
        /// <summary>A licence per user (subscription) rather than per office.</summary>
        bool IsBenutzerLizenz { get; }

        event EventHandler LizenzChanged;

        void Init(IEnumerable<string> moduleOhneLiz = null, bool moduleCheck = true);
        bool ExistLizenzFile();
        bool IsIstFile(string filePath);
        void DeleteLicenseFiles();
        List<string> GetClients();
        List<string> GetClientsWithZugriffslizenz();
        /// <summary>
        /// GetWartungsEnde is nullable, while the property WartungBis is a plain DateTime.
        /// </summary>
        DateTime? GetWartungsEnde();
        /// <summary>
        /// Returns bool?, so there is a third answer beside yes and no.
        /// </summary>
        bool? HasLizenzFor(string lizenzName);
        void Exit();
    }
}
