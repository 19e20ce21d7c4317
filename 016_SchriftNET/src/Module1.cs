using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SchriftNET
{
	/// <summary>
	/// Einstiegspunkte des Parsers, die RTFParser mit seinem CRtfParser aufruft.
	/// </summary>
	internal static unsafe class Module1
	{
		public static void* malloc(uint size)
		{
			return Marshal.AllocHGlobal((int)size).ToPointer();
		}

		/// <summary>
		/// Wertet die Vorlage infile aus und schreibt das Ergebnis nach outfile, die Meldungen nach
		/// logfile (falls angegeben). 0: ok, 1: Datei nicht lesbar/schreibbar, 2: abgebrochen.
		/// </summary>
		public static int rtfdoc(CRtfParser* parser, sbyte* infile, sbyte* outfile, sbyte* logfile)
		{
			parser->aktion_aborted = 0;
			var vorlage = new RtfVorlage(parser);
			int erg = 0;
			try
			{
				string text = vorlage.Expand(File.ReadAllText(new string(infile), RtfVorlage.Ansi));
				if (parser->aktion_aborted != 0)
					erg = 2;
				else
					File.WriteAllText(new string(outfile), text, RtfVorlage.Ansi);
			}
			catch (IOException e)
			{
				vorlage.Log.Add(e.Message);
				erg = 1;
			}
			if (logfile != null)
				File.WriteAllLines(new string(logfile), vorlage.Log, RtfVorlage.Ansi);
			return erg;
		}

		/// <summary>
		/// Wertet die Datei infile aus und legt das Ergebnis als nullterminierten ANSI-Text in buf
		/// ab (gekürzt auf size - 1 Zeichen). Der Steuerblock wird hier nicht gelesen.
		/// </summary>
		public static int include_file(CRtfParser* parser, sbyte* infile, sbyte* buf, uint size, byte* steuerung)
		{
			string text;
			try
			{
				text = File.ReadAllText(new string(infile), RtfVorlage.Ansi);
			}
			catch (IOException)
			{
				return 1;
			}
			byte[] bytes = RtfVorlage.Ansi.GetBytes(new RtfVorlage(parser).Expand(text));
			int n = Math.Min(bytes.Length, (int)size - 1);
			Marshal.Copy(bytes, 0, new IntPtr(buf), n);
			buf[n] = 0;
			return 0;
		}

		public static void AddSymbol(CRtfParser* parser, IntPtr symbol)
		{
			string name = ((Symbol)GCHandle.FromIntPtr(symbol).Target).Name.ToLower();
			Dictionary<string, IntPtr> tabelle = RtfVorlage.Owner(parser).SymbolTabelle;
			if (!tabelle.ContainsKey(name))
				tabelle.Add(name, symbol);
		}

		/// <summary>
		/// Liest die Zeilen "\name=wert" einer Makrodatei; andere Zeilen zählen nicht, ein schon
		/// bekannter Name behält seinen Wert. Eine fehlende Datei bringt keine Makros.
		/// </summary>
		public static void rtf_macro_from_file(CRtfParser* parser, sbyte* file)
		{
			string name = new string(file);
			if (!File.Exists(name))
				return;
			Dictionary<string, string> makros = RtfVorlage.Owner(parser).Makros;
			foreach (string zeile in File.ReadAllLines(name, RtfVorlage.Ansi))
			{
				string z = zeile.Trim();
				int pos = z.IndexOf('=');
				if (!z.StartsWith("\\") || pos < 0)
					continue;
				string makro = z.Substring(1, pos - 1).Trim().ToLower();
				if (!makros.ContainsKey(makro))
					makros.Add(makro, z.Substring(pos + 1).Trim());
			}
		}
	}
}
