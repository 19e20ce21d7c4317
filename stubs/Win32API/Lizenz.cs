// Stand-in for the maker's licence reader (VELVORA.Win32API.Lizenz): the reader of the licence file's signed
// content is not here, so Init refuses every licence file and no module is licensed.
using System;
using System.Collections.Generic;
using System.IO;

namespace VELVORA.Win32API
{
    public delegate void LizenzEventHandler(LizenzEventArgs args);

    /// <summary>
    /// ErrorCode 0: no error.
    /// </summary>
    public class LizenzEventArgs : EventArgs
    {
        public LizenzEventArgs(int errorCode, string message)
        {
            ErrorCode = errorCode;
            Message = message;
        }

        public int ErrorCode { get; }

        public string Message { get; }
    }

    /// <summary>
    /// The licence of the office (bs.ist): the licensed modules, the office and the computers that use it. The
    /// reader of the licence file's signed content is not part of this code, so no licence file can be verified
    /// here: Init refuses every file (OnEvent with an error code) and no module is licensed.
    /// </summary>
    public class Lizenz
    {
        /// <summary>
        /// Error codes of OnEvent.
        /// </summary>
        public const int FehlerNichtPrüfbar = 1;
        public const int FehlerDateiFehlt = 2;

        public event LizenzEventHandler OnEvent;

        /// <summary>
        /// Raised when the licensed modules change.
        /// </summary>
        public event EventHandler ModuleChanged;

        /// <summary>
        /// Where a new licence file is fetched from.
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// The licensed modules by name; each entry lists the licences of that module (one for each seat).
        /// </summary>
        public Dictionary<string, List<Modul>> Module { get; } = new Dictionary<string, List<Modul>>();

        public string BueroKurzname { get; private set; }

        public string BueroName { get; private set; }

        public string Password { get; private set; }

        /// <summary>
        /// The name by which this computer is known to the licence.
        /// </summary>
        public string ComputerId => Environment.MachineName.ToUpperInvariant();

        /// <summary>
        /// Reads the licence file for this computer (computer and user null: this one, the current one).
        /// </summary>
        public void Init(string lizenzDatei, string computer, string benutzer)
        {
            bool hatteModule = Module.Count > 0;
            Invalidate();
            if (hatteModule)
                ModuleChanged?.Invoke(this, EventArgs.Empty);

            if (!File.Exists(lizenzDatei))
                Melden(FehlerDateiFehlt, string.Format("Die Lizenzdatei '{0}' fehlt.", lizenzDatei));
            else
                Melden(FehlerNichtPrüfbar, string.Format("Die Lizenzdatei '{0}' kann nicht geprüft werden.", lizenzDatei));
        }

        /// <summary>
        /// Drops what was read, so that nothing is licensed until the next Init.
        /// </summary>
        public void Invalidate()
        {
            Module.Clear();
            BueroKurzname = null;
            BueroName = null;
            Password = null;
        }

        /// <summary>
        /// The computers that use the licence.
        /// </summary>
        public string[] ListComputers()
        {
            return new string[0];
        }

        /// <summary>
        /// The computers that use the module.
        /// </summary>
        public string[] ListComputers(string modul)
        {
            return new string[0];
        }

        /// <summary>
        /// Releases this computer's use of the licence.
        /// </summary>
        public void Exit()
        {
            Invalidate();
        }

        private void Melden(int fehler, string text)
        {
            OnEvent?.Invoke(new LizenzEventArgs(fehler, text));
        }
    }
}
