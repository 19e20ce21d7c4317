/*
 * Points the template reference of an RTF file at the configured GEObüro template, but only when
 * the current reference names a file that does not exist.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.IO
{
	public class RtfGEObüroDotReplacer
	{
		private readonly IGEObüroEinstellungen einstellungen;

		public RtfGEObüroDotReplacer(IGEObüroEinstellungen einstellungen)
		{
			this.einstellungen = einstellungen;
		}

		public void ReplaceGEObüroDotIn(string rtfFile)
		{
			string pathValue = einstellungen.GEObüroDotPath;

			// If no template is configured, or the configured file is missing, the RTF file is
			// left alone.
			if (string.IsNullOrEmpty(pathValue) || !File.Exists(pathValue))
			{
				return;
			}

			string text = File.ReadAllText(rtfFile, System.Text.Encoding.Default);
			text = ReplaceGEObüroDotInRtf(pathValue, text);

			// Null means the text did not contain exactly one template group, and in that case the
			// file is not rewritten.
			if (!string.IsNullOrEmpty(text))
			{
				File.WriteAllText(rtfFile, text, System.Text.Encoding.Default);
			}
		}

		private string ReplaceGEObüroDotInRtf(string path, string text)
		{
			// RTF escapes backslashes, so a path such as C:\V\a.dot becomes {\*\template
			// C:\\V\\a.dot}.
			string replacedPath = path.Replace(@"\", @"\\");
			string replaceWith = "{" + @"\*\template " + replacedPath + "}";
			string regEx = @"{" + @"\\\*\\template ([^}]*)}";

			MatchCollection matches = Regex.Matches(text, regEx);

			if (matches.Count != 1)
			{
				return null;
			}

			// The stored path is unescaped before the existence check. A reference that still
			// exists is kept as it is.
			if (!File.Exists(matches[0].Groups[1].Value.Replace(@"\\", @"\")))
			{
				text = Regex.Replace(text, regEx, replaceWith);
			}
			return text;
		}
	}
}
