/*
 * Brings an installed .MAK command file in line with its counterpart in the demo install folder.
 * ProcessMigration reads both files with the system default encoding and passes them to
 * SyncKommandos. That method can rewrite existing command lines through ReplaceKommandos, then
 * append commands found only in the demo file. The install file is written back only when its text
 * has changed. A command is a trimmed line that starts with a backslash and contains '='; all
 * other lines pass through untouched. Nothing happens when the install file is absent, but if it
 * exists the demo file must exist too, or reading it throws.
 */
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// One parsed command line, split at its first '='.
    /// </summary>
    public class MakKommando
    {
        public string? Name { get; set; }
        public string? Value { get; set; }
    }

    public class MakMigrationItem : MigrationItem
    {
        string? installFilePathRelative;
        string? demoInstallFilePathRelative;
        /// <summary>
        /// Decides for each command whether the demo value replaces it. Its presence also switches
        /// on the whole rewrite pass in SyncKommandos.
        /// </summary>
        readonly Func<MakKommando, bool>? shouldReplace;
        /// <summary>
        /// Gives a replacement value for commands that are not taken from the demo file. It is only
        /// used inside ReplaceKommandos, so it has no effect unless shouldReplace is also set.
        /// </summary>
        readonly Func<MakKommando, string>? getKommandoValue;
        readonly bool addMissingKommandos;

        /// <summary>
        /// The item name and both relative paths come from the enum name: GEORTF gives
        /// "Aktualisiere GEORTF.MAK", install\GEORTF.MAK and demo\install\GEORTF.MAK.
        /// </summary>
        public MakMigrationItem(Guid guid, MakFile makFile, bool addMissingKommandos = true, Func<MakKommando, bool>? shouldReplaceWithDemo = null, Func<MakKommando, string>? getKommandoValueIfNotInDemo = null) : base(guid, $"Aktualisiere {makFile}.MAK")
        {
            this.addMissingKommandos = addMissingKommandos;
            this.getKommandoValue = getKommandoValueIfNotInDemo;
            this.shouldReplace = shouldReplaceWithDemo;
            this.demoInstallFilePathRelative = $@"demo\install\{makFile}.MAK";
            this.installFilePathRelative = $@"install\{makFile}.MAK";
        }

        /// <summary>
        /// Splits on Environment.NewLine and maps command names to values. Non-command lines are
        /// ignored, and if a name repeats, its first occurrence wins. Names are compared
        /// case-sensitively, as with the default dictionary comparer.
        /// </summary>
        Dictionary<string, string?> CreateDictFrom(string kommandoText)
        {
            var dict = new Dictionary<string, string?>();
            var lines = kommandoText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                var kommando = ParseKommando(line);
                if (kommando is not null && !dict.ContainsKey(kommando.Name!))
                {
                    dict.Add(kommando.Name!, kommando.Value);
                }
            }
            return dict;
        }

        /// <summary>
        /// The name is the text before the first '=' and the value is the text after it, both
        /// trimmed. For example, "\Pfad = C:\x" gives name "\Pfad" and value "C:\x". A backslash
        /// line without '=' is not treated as a command.
        /// </summary>
        MakKommando? ParseKommando(string zeile)
        {
            string sZeile = zeile.Trim();
            // The line is trimmed first, so indented commands still count.
            if (sZeile.StartsWith("\\"))
            {
                var pos = sZeile.IndexOf("=");
                if (pos < 0)
                {
                    return null;
                }
                var name = sZeile.Substring(0, pos).Trim();
                var value = sZeile.Substring(pos + 1).Trim();
                return new MakKommando() { Name = name, Value = value };
            }
            return null;
        }

        /// <summary>
        /// dictInstall is built from the already rewritten text. Example: demo holds \A=1 and \B=2,
        /// install holds \A=0, shouldReplace returns true and addMissingKommandos is set. The
        /// result is "\A=1", a line break, then "\r\n\B=2", which leaves an empty line between
        /// them.
        /// </summary>
        string SyncKommandos(string demoInstallContent, string installContent)
        {
            var dictDemo = CreateDictFrom(demoInstallContent);
            if (shouldReplace is not null)
            {
                installContent = ReplaceKommandos(installContent, dictDemo);
            }
            var dictInstall = CreateDictFrom(installContent);
            if (addMissingKommandos)
            {
                installContent = installContent + GetMissingKommandosInInstall(dictDemo, dictInstall);
            }
            return installContent;
        }

        /// <summary>
        /// Rebuilds the text line by line. A command takes the demo value only when shouldReplace
        /// accepts it and the demo file has its name. Otherwise getKommandoValue, if present, sets
        /// the value, even for a command accepted by shouldReplace but missing from the demo.
        /// Rewritten lines lose their spacing: "\Pfad = C:\x" becomes "\Pfad=C:\x".
        /// </summary>
        string ReplaceKommandos(string installContent, Dictionary<string, string?> dictKommandos)
        {
            var stringBuilder = new StringBuilder();
            using var reader = new StringReader(installContent);
            string? oneLine;
            while ((oneLine = reader.ReadLine()) != null)
            {
                var kommando=ParseKommando(oneLine);
                if (kommando is not null)
                {
                    if (shouldReplace is not null && shouldReplace.Invoke(kommando) && dictKommandos.ContainsKey(kommando.Name!))
                    {
                        oneLine = FormatKommando(kommando.Name!, dictKommandos[kommando.Name!]);
                    }
                    else if (getKommandoValue is not null)
                    {
                        oneLine = FormatKommando(kommando.Name!, getKommandoValue.Invoke(kommando));
                    }
                }
                // AppendLine adds a line break after every line, including the last one. The
                // result can therefore differ from the input even when no value has changed.
                stringBuilder.AppendLine(oneLine);
            }
            return stringBuilder.ToString();            
        }

        /// <summary>
        /// Each demo command with no name in the install file is appended with a leading "\r\n", so
        /// it starts on a new line after the existing text.
        /// </summary>
        string GetMissingKommandosInInstall(Dictionary<string, string?> dictSrc, Dictionary<string, string?> dictDest)
        {
            string result = "";
            Dictionary<string, string?> missingDict = new Dictionary<string, string?>();
            foreach (var key in dictSrc.Keys)
            {
                if(!dictDest.ContainsKey(key))
                {
                    missingDict.Add(key, dictSrc[key]);
                }
            }
            foreach (var key in missingDict.Keys)
            {
                result=result+"\r\n"+FormatKommando(key, missingDict[key]);
            }
            return result;
        }

        string Format (MakKommando kommando)
        {
            return FormatKommando(kommando.Name!, kommando.Value!);
        }

        /// <summary>
        /// A null value gives "name=".
        /// </summary>
        string FormatKommando(string name, string? value)
        {
            return name + "=" + value;
        }

        protected override void ProcessMigration()
        {
            string pathInstall = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.installFilePathRelative!);
            string pathDemoInstall = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.demoInstallFilePathRelative!);

            if (File.Exists(pathInstall))
            {
                string demoInstallContent = this.ReadTextFrom(pathDemoInstall);
                string installContent = this.ReadTextFrom(pathInstall);
                string newInstallContent = this.SyncKommandos(demoInstallContent, installContent);
                // The comparison avoids rewriting a file that needs no change.
                if (newInstallContent != installContent)
                {
                    WriteTo(pathInstall, newInstallContent);
                }
            }
        }

        private static void WriteTo(string fileName, string newText)
        {
            // Writes with the same default encoding that ReadTextFrom uses, so the text is encoded
            // the same way it was read; the false argument overwrites the file rather than
            // appending.
            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default))
            {
                sw.Write(newText);
            }
        }

        private string ReadTextFrom(string fileName)
        {
            string content;
            using (StreamReader sr = new StreamReader(fileName, Encoding.Default))
            {
                content = sr.ReadToEnd();
            }
            return content;
        }

        /// <summary>
        /// The member name is used directly as the .MAK file name.
        /// </summary>
        public enum MakFile
        {
            GEORTF,
            RECHRTF
        }
    }
}
