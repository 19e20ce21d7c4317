using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SchriftNET
{
	public unsafe partial class RTFParser
	{
		/// <summary>
		/// Symbole nach kleingeschriebenem Namen; der erste Eintrag eines Namens gilt.
		/// </summary>
		internal readonly Dictionary<string, IntPtr> SymbolTabelle = new Dictionary<string, IntPtr>();
		/// <summary>
		/// Makros der Makrodateien (\name=wert) nach kleingeschriebenem Namen.
		/// </summary>
		internal readonly Dictionary<string, string> Makros = new Dictionary<string, string>();

		/// <summary>
		/// Erhält jedes Kommando, das weder Tabellenkommando, Makro noch Symbol ist.
		/// </summary>
		public CommandHandler CommandHandler { get; set; }

		/// <summary>
		/// Liefert die Datensätze für \\tabelle und \\spalte.
		/// </summary>
		public TableHandler TableHandler { get; set; }

		/// <summary>
		/// RTF, die ein Symbol während seiner Auswertung einfügt (Bild, RTF-Baustein); sie folgt im
		/// Dokument unmaskiert auf den Text des Symbols.
		/// </summary>
		private readonly System.Text.StringBuilder einzufügendesRtf = new System.Text.StringBuilder();

		public void InsertRtf(string rtf)
		{
			einzufügendesRtf.Append(rtf);
		}

		internal string TakeInsertedRtf()
		{
			string rtf = einzufügendesRtf.ToString();
			einzufügendesRtf.Clear();
			return rtf;
		}

		public RTFParser()
		{
			Symbole = new ArrayList();
			m_parser = (CRtfParser*)Module1.malloc((uint)sizeof(CRtfParser));
			*m_parser = new CRtfParser();
			m_parser->owner = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));
		}

		private void RTF_cleanup()
		{
			if (m_parser == null)
				return;
			GCHandle.FromIntPtr(m_parser->owner).Free();
			Marshal.FreeHGlobal(new IntPtr(m_parser));
			m_parser = null;
		}
	}
}
