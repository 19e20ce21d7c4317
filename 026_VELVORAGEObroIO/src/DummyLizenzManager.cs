/*
 * Implements ILizenzManager with fixed answers: one access licence, no single mode, the text
 * "Dummy" for both office names, the computer id and the computer list, a null password and no
 * user licence. Every other property, and every method, throws NotImplementedException when used,
 * so code given this manager may only read the fixed-value members.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.IO
{

    public class DummyLizenzManager : ILizenzManager
    {
        /// <summary>
        /// Always reports exactly one access licence.
        /// </summary>
        public int AnzahlZugriffsLizenzen => 1;

        public bool BSSINGLE => false;

        public string BueroKurzname => "Dummy";

        /// <summary>
        /// Returns null, so callers that read the password must accept null.
        /// </summary>
        public string Pwd => null;

        public string BueroName => "Dummy";

        public string ComputerId => "Dummy";

        /// <summary>
        /// Each read builds a new one-element array whose only entry matches ComputerId.
        /// </summary>
        public string[] Computers => new[] { "Dummy" };

        public event EventHandler LizenzChanged;

        public string LizenzDateiPfad => throw new NotImplementedException();

        public string LizenzPackageDateiPfad => throw new NotImplementedException();

        public IModulInfo ModulInfo => throw new NotImplementedException();

        public DateTime WartungBis => throw new NotImplementedException();

        public bool IsOpenEnd => throw new NotImplementedException();

        public string LizenzDateiDirectory => throw new NotImplementedException();

        public bool IsActive => throw new NotImplementedException();

        /// <summary>A stand-in grants no user licence.</summary>
        public bool IsBenutzerLizenz => false;

        public void DeleteLicenseFiles()
        {
            throw new NotImplementedException();
        }

        public bool ExistLizenzFile()
        {
            throw new NotImplementedException();
        }

        public void Exit()
        {
            throw new NotImplementedException();
        }

        public List<string> GetClients()
        {
            throw new NotImplementedException();
        }

        public List<string> GetClientsWithZugriffslizenz()
        {
            throw new NotImplementedException();
        }

        public DateTime? GetWartungsEnde()
        {
            throw new NotImplementedException();
        }

        public bool? HasLizenzFor(string lizenzName)
        {
            throw new NotImplementedException();
        }

        public void Init(IEnumerable<string> moduleOhneLiz = null, bool moduleCheck = true)
        {
            throw new NotImplementedException();
        }

        public bool IsIstFile(string filePath)
        {
            throw new NotImplementedException();
        }
    }
}
