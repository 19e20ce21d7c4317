using System;
using System.Runtime.InteropServices;

namespace SchriftNET
{
	/// <summary>
	/// Symbol einer Vorlage: trifft der Parser auf \\name oder \\name(p1,p2), ruft er Result() mit
	/// diesen Parametern und setzt das Ergebnis an die Stelle des Kommandos.
	/// </summary>
	public abstract class Symbol : IDisposable
	{
		/// <summary>
		/// Typ eines Parameters; Required und Optional sind Zusatzbits.
		/// </summary>
		[Flags]
		public enum ParamTypen
		{
			String = 0,
			Integer = 1,
			Double = 2,
			Money = 3,
			Boolean = 4,
			DateTime = 5,
			Required = 0x100,
			Optional = 0x200,
			// Further kinds that the symbol tables of the program name; the parser hands every
			// parameter on as text, and each symbol reads it as its kind says.
			Alphanum = 6,
			Numeric = 7,
			text = 8,
			Text = 9,
			STRING = 10,
			ANY = 11,
			any = 12,
			TabellenNummer = 13,
			TabelleArbeitsdaten = 14,
			sSTRING_MUSS = 15 | Required,
			sPARAM_FOLGEWERT_MUSS = 16 | Required,
			Int = 17,
			INTEGER = 18,
			Ganzzahl = 19,
			Nummer = 20,
			number = 21,
			zahl = 22,
			Mixed = 23,
			sINT = 24 | Required,
			sINT_OPT = 25 | Optional,
			Decimal = 26,
			Bool = 27,
			DontCare = 28,
			sBOOL_OPT = 29 | Optional,
			Date = 30,
			Datum = 31
		}

		/// <summary>
		/// Schwacher Verweis auf dieses Symbol, über den der Parser es findet (RTFParser.AddSymbol).
		/// </summary>
		internal IntPtr m_symbol;
		private string[] aktuelleParameter = new string[0];

		protected Symbol(string name, ParamTypen[] parameter)
		{
			Name = name;
			ParameterTypen = parameter;
			m_symbol = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));
		}

		public string Name { get; }

		public ParamTypen[] ParameterTypen { get; }

		/// <summary>
		/// true: das Ergebnis ist Text und wird für RTF maskiert; false: das Ergebnis ist RTF.
		/// </summary>
		public bool SpecialChars { get; set; } = true;

		public abstract string Result();

		public bool ParameterDefined(int i)
		{
			return i < aktuelleParameter.Length;
		}

		/// <summary>
		/// Parametertext des laufenden Aufrufs, "" für einen fehlenden Parameter.
		/// </summary>
		public string GetParam(int i)
		{
			return ParameterDefined(i) ? aktuelleParameter[i] : "";
		}

		/// <summary>
		/// Deklarierter Typ ohne die Zusatzbits; ohne Deklaration String.
		/// </summary>
		public ParamTypen GetParamTyp(int i)
		{
			if (ParameterTypen == null || i >= ParameterTypen.Length)
				return ParamTypen.String;
			return ParameterTypen[i] & ~(ParamTypen.Required | ParamTypen.Optional);
		}

		/// <summary>
		/// Aufruf durch den Parser: Result() mit den Parametern des Kommandos.
		/// </summary>
		internal string Auswerten(string[] parameter)
		{
			string[] vorher = aktuelleParameter;
			aktuelleParameter = parameter;
			try
			{
				return Result();
			}
			finally
			{
				aktuelleParameter = vorher;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Der Verweis wird erst vom Finalizer freigegeben: der Parser hält das Symbol in seiner
		/// Liste, es wird also erst gesammelt, wenn kein Parser es mehr nachschlagen kann.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposing && m_symbol != IntPtr.Zero)
			{
				GCHandle.FromIntPtr(m_symbol).Free();
				m_symbol = IntPtr.Zero;
			}
		}

		~Symbol()
		{
			Dispose(false);
		}
	}
}
