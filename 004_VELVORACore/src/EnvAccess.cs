/*
 * Sets the process working directory to the folder of the entry assembly, so relative paths
 * resolve from there.
 */
using System;
using System.IO;
using System.Reflection;

namespace VELVORA.Core
{
    public class EnvAccess
    {
        public static void SetArbeitsverzeichnisToExe()
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
    }
}
