/*
 * Migration that, after the base settings processing, reads the first Basispfad child of the
 * settings root. When that child holds non-blank text, it is passed to DataDirectory, and system
 * files are then moved to the data path where possible.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Data;

public class BasispfadMigrationsItem : GEObüroEinstellungenMigrationsItem
{
    public BasispfadMigrationsItem(Guid guid) : base(guid, "Basispfad in Datei speichern")
    {
    }

    protected override void ProcessKonfiguration(XDocument doc)
    {
        base.ProcessKonfiguration(doc);

        XElement root = GetRootElement(doc);
        string optionalPath = GetBasispfadFromEinstellungenOrNull(root);

        if (!string.IsNullOrWhiteSpace(optionalPath))
        {
            DataDirectory.DeleteOrWritePathToDataDir(optionalPath);
            DataDirectory.TryMoveSystemFilesToDataPath();
        }
    }

    private string GetBasispfadFromEinstellungenOrNull(XElement root)
    {
        // Only direct children of root are searched; when none is named Basispfad, null is
        // returned and nothing is moved.
        var basiselement = root.Elements().Where(item => item.Name == "Basispfad").ToList();

        if (basiselement.Count <= 0)
        {
            return null;
        }

        string optionalPath = basiselement[0].Value;
        return optionalPath;
    }
}
