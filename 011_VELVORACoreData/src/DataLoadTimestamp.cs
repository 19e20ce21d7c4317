using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Remembers when the data of a table was last changed here, and whether lookup lists are to
    /// be loaded again each time.
    /// </summary>
    public static class DataLoadTimestamp
    {
        public enum ForceReload
        {
            WhenLocalChange,
            Ui,
        }

        private static readonly Dictionary<string, DateTime> timestamps = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        public static IDbConnector DbConnector { get; set; }

        public static ForceReload UserForceReloadByConfig { get; set; } = ForceReload.WhenLocalChange;

        public static bool IsForceReloadActive { get; private set; }

        public static void ActivateForceReload() => IsForceReloadActive = true;

        public static void DeactivateForceReload() => IsForceReloadActive = false;

        /// <summary>
        /// Marks the data of the table (or lookup) of this name as changed now.
        /// </summary>
        public static void SetTimestamp(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                timestamps[name] = DateTime.Now;
            }
        }
    }
}
