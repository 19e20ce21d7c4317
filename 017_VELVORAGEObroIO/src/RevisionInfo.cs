/*
 * Returns a revision string for a file in the application base folder, or null when the file is
 * absent. The source of the revision depends on which file it is.
 */
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using VELVORA.Core.Reflection;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace VELVORA.GEObüro.IO
{
    class RevisionInfo
    {
        public string GetRevisionFromFile(string fileName)
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(filePath)) return null;

            string revision;
            // The entry assembly itself, matched against CodeBase without regard to case, and
            // files named "Abrechnungsmodule…" read the RevisionAttribute.
            if (Assembly.GetEntryAssembly().CodeBase.EndsWith(fileName, StringComparison.CurrentCultureIgnoreCase))
            {
                revision = GetRevisionFromAttribute();
            }
            else if (fileName.StartsWith("Abrechnungsmodule", StringComparison.OrdinalIgnoreCase))
            {
                revision = GetRevisionFromAttribute(filePath);
            }
            else
            {
                revision = FileVersionInfo.GetVersionInfo(filePath).FilePrivatePart.ToString();
            }
            return revision;
        }

        private string GetRevisionFromAttribute(string fileName = null)
        {
            return RevisionAttribute.GetRevisionFrom(fileName);
        }
    }

}
