/*
 * Copies the *.xml files from the data path's Demo\Install folder into its Install folder when the
 * database and program versions differ. The copy runs while a UserLock is held.
 */
using System.Security.AccessControl;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.IO;

public class AbrechnungsmoduleUpdater
{
    public static void CopyXmlToInstall(string dataPath, string dbVersion, string gbVersion, IGEObüroEinstellungen einstellungen)
    {
        if (dbVersion == gbVersion)
            return;

        try
        {
            using (new UserLock(einstellungen))
            {
                var sourceDir = Path.Combine(dataPath, "Demo", "Install");
                var destinationDir = Path.Combine(dataPath, "Install");
                FileOperation.CopyFiles(sourceDir, "*.xml", destinationDir);
            }
        }
        catch (IOException ex)
        {
            // Any IOException from taking the lock or from copying is wrapped, with the original
            // kept as the inner exception, in a message saying another instance is updating these
            // files.
            throw new Exception("Ein anderes GEObüro aktualisiert gerade die Abrechnungsmodul XML-Dateien.\r\n\r\nBitte warten Sie mit dem Start Ihres GEObüros bis der Vorgang beendet ist.", ex);
        }
    }
}
