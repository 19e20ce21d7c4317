using System;

namespace SchriftNET
{
	/// <summary>
	/// Zustand des Parsers im nicht verwalteten Speicher (RTFParser.m_parser).
	/// </summary>
	internal struct CRtfParser
	{
		/// <summary>
		/// bool3: Parser mit CALL_EDITOR beenden.
		/// </summary>
		public int call_editor;
		/// <summary>
		/// 1 nach Abort(); der Parser hält beim nächsten Kommando an.
		/// </summary>
		public int aktion_aborted;
		/// <summary>
		/// Schwacher GCHandle auf den RTFParser, dem dieser Zustand gehört.
		/// </summary>
		public IntPtr owner;
	}

	internal enum bool3
	{
		FALSEE = 0,
		TRUEE = 1
	}
}
