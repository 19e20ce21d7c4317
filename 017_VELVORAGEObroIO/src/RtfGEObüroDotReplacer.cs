/*
 * Points the template reference inside an RTF file to the configured template when the referenced
 * template no longer exists. The file is rewritten only if exactly one template group is found.
 */
using VELVORA.GEObüro.Contracts;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.IO
{
    public class RtfGEObüroDotReplacer
    {
        IGEObüroEinstellungen einstellungen;
        public RtfGEObüroDotReplacer(IGEObüroEinstellungen einstellungen)
        {
            this.einstellungen = einstellungen;
        }

        public void ReplaceGEObüroDotIn(string rtfFile)
        {
            string dotPath = einstellungen.GEObüroDotPath;
            if (string.IsNullOrEmpty(dotPath) || !File.Exists(dotPath))
                return;

            string rtfContent = File.ReadAllText(rtfFile, Encoding.Default);
            rtfContent = ReplaceGEObüroDotInRtf(dotPath, rtfContent);

            if (!string.IsNullOrEmpty(rtfContent))
                File.WriteAllText(rtfFile, rtfContent, Encoding.Default);
        }

        private string ReplaceGEObüroDotInRtf(string path, string text)
        {
            string escapedPath = path.Replace(@"\", @"\\");
            string replacement = @"{\*\template " + escapedPath + @"}";
            // The captured path has RTF-escaped backslashes, which are undone before the existence
            // check, e.g. C:\\Vorlagen\\a.dot becomes C:\Vorlagen\a.dot.
            string regexStr = @"{\\\*\\template ([^}]*)}";
            MatchCollection dotFileMatches = Regex.Matches(text, regexStr);
            if (dotFileMatches.Count != 1)
                return null;

            var file = dotFileMatches[0].Groups[1].Value.Replace(@"\\", "\\");
            // An existing template is kept, and the unchanged text is then written back as it is.
            if (!File.Exists(file))
                text = Regex.Replace(text, regexStr, replacement);

            return text;
        }

    }
}
