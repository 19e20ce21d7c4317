using System.Runtime.InteropServices;


namespace SchriftNET
{
	/// <summary>
	/// 
	/// Parameter für Dialog-Events (wie im Client)
	/// 
	/// Wird als Byref-Parameter beim Dialog-Event mitsgegeben
	/// 
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("2998940C-35FF-48dd-9CD1-99C2DDF78E84")]
	[ProgId("SchriftNET.DialogEventParameters")]
	public class DialogEventParameters
	{
		/// <summary>
		/// Dialogtypen (kompatibel zum Reader)
		/// </summary>
		public enum DialogTypen
		{
			/// <summary>
			/// Member order fixes the numeric values 0 to 9, so inserting or reordering would break
			/// agreement with callers that pass plain numbers.
			/// </summary>
			Titel,
			Hinweis,
			Fehler,
			Frage,
			Auswahl,
			Adressauswahl,
			/// <summary>
			/// Passed by reference, so the handler writes its answer into Result and the parser
			/// reads it after the event returns.
			/// </summary>
			Eingabe,
			Anlage,
			Idauswahl,
			DatumAuswahl
		}

		/// <summary>
		/// Fragedialog Multiantwort Ja
		/// </summary>
		public bool Multi = false;

		/// <summary>
		/// Fragedialog Multiantwort Nein
		/// </summary>
		public bool Stringauswahl = false;

		/// <summary>
		/// Hinweistext im Dialogfenster.
		/// </summary>
		public string Hinweis;

		/// <summary>
		/// Ergebnis der Dialogabfrage (z.B. Datum)
		/// Dies wird im Event-Handler gesetzt.
		/// </summary>
		public string Result;

		/// <summary>
		/// Parameter
		/// 
		/// 0 : Parameter des Symbols
		/// 1 : evtl. Datum der Erstellung des RTF-Files
		/// 2 : EInrichtungsname
		/// </summary>
		public string[] Parameter;

		/// <summary>
		/// Dialogtyp
		/// </summary>
		public DialogTypen DialogTyp;
	}
}
