using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;


namespace SchriftNET
{
	/// <summary>
	/// 
	/// Function delegates
	/// 
	/// </summary>
	public delegate int DialogEventHandler(DialogEventParameters p);

	/// <summary>
	/// 
	/// Klasse zum Aufruf des Parsers
	/// 
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("85FD5533-7948-4b89-AB29-A5A27E8725E0")]
	[ProgId("SchriftNET.RTFParser")]
	public unsafe partial class RTFParser : IDisposable
	{
		/// <summary>
		/// 
		/// Returnstatus des Parser (analog dem Programm selbst)
		/// 
		/// </summary>
		public enum ParserStatus
		{
			Normal = 0, // alles ok
			Wiederholen = 1, // nach "Retry" starten
			Abbruch = 2, // nach "Cancel" oder "Ok"
			Eingabe = 3, // Parser mit 'CALL_EDITOR' beenden
			Error = 4 // fehlgeschlagen
		};

		/// <summary>
		/// Dialog-Event handler
		/// </summary>
		private DialogEventHandler dialogHandler;
		/// <summary>
		/// Bereits interpretierte Makro des Files (CKommunikation)
		/// </summary>
		private ArrayList Symbole;
		/// <summary>
		/// Status des Parsers vor und nach einem Parser-Call.
		/// </summary>
		public ParserStatus Status;
		/// <summary>
		/// Nativer Parser
		/// </summary>
		private CRtfParser* m_parser;

		#region Methoden

		/// <summary>
		/// Rtf-Datei durch Parser jagen (Aufruf des Parsers)
		/// 
		/// Infile:		Tempfile (Bearbeitung)
		/// Outfile:	Erstellte .doc-Datei
		/// Logfile:	Logreportdatei
		/// </summary>
		public int DoRtfFile(string infile, string outfile, string logfile)
		{
			// Status is reset first so that a non-zero result is only marked as Error when no
			// Abort or handler already set a more specific status.
			int erg;

			Status = ParserStatus.Normal;

			// The three ANSI copies live in unmanaged memory and are freed after rtfdoc returns; a
			// null logfile gives a null pointer.
			sbyte* p = (sbyte*)Marshal.StringToHGlobalAnsi(logfile).ToPointer();
			sbyte* q = (sbyte*)Marshal.StringToHGlobalAnsi(outfile).ToPointer();
			sbyte* u = (sbyte*)Marshal.StringToHGlobalAnsi(infile).ToPointer();

			erg = Module1.rtfdoc(m_parser, u, q, p);

			if (erg != 0)
				if (Status == ParserStatus.Normal)
					Status = ParserStatus.Error;

			// The flag is copied from the native parser before returning, because native code may
			// set call_editor during the run.
			CallEditor = ( m_parser->call_editor == 1 ? true : false);

			Marshal.FreeHGlobal(new IntPtr(u));
			Marshal.FreeHGlobal(new IntPtr(q));
			Marshal.FreeHGlobal(new IntPtr(p));

			// Keeps this object alive until here so the finalizer cannot clean up m_parser while
			// native code still uses it.
			GC.KeepAlive(this);

			return erg;
		}

		/// <summary>
		/// Runs without a log file.
		/// </summary>
		public int DoRtfFile(string infile, string outfile)
		{
			return DoRtfFile(infile, outfile, null);
		}

		public int IncludeFile(string infile, string outfile)
		{
			int erg;

			sbyte* p = (sbyte*)Marshal.StringToHGlobalAnsi(infile).ToPointer();
			// The 8192-byte buffer and its size are passed together to include_file.
			sbyte* b = (sbyte*)Module1.malloc(8192u);
			byte* q = (byte*)Module1.malloc(2u);
			// Two-byte control block, first byte 1 and second byte a space.
			q[0] = 1;
			q[1] = ((byte)' ');

			erg = Module1.include_file(m_parser, p, b, 8192u, q);

			Marshal.FreeHGlobal(new IntPtr(p));
			GC.KeepAlive(this);

			return erg;
		}


		/// <summary>
		/// Symbol im Parser vorbelegen
		/// </summary>
		/// <param name="psymbol"></param>
		public void AddSymbol(Symbol psymbol)
		{
			Module1.AddSymbol(m_parser,psymbol.m_symbol);
			// The Symbol is also kept in Symbole, so it stays reachable as long as the native
			// parser may use its m_symbol.
			Symbole.Add(psymbol);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Add a library of macros to global macro list
		/// </summary>
		/// <param name="Filename">Path of library</param>
		public void AddMacroFile(string Filename)
		{
			sbyte* p = (sbyte*)Marshal.StringToHGlobalAnsi(Filename).ToPointer();
			Module1.rtf_macro_from_file(m_parser, p);
			Marshal.FreeHGlobal(new IntPtr(p));

			GC.KeepAlive(this);
		}

		public void Abort()
		{
			// Only sets the native flag and the status, so a running rtfdoc stops at its next
			// check, and DoRtfFile then keeps Abbruch instead of Error.
			m_parser->aktion_aborted = 1;
			Status = ParserStatus.Abbruch;
		}

		#endregion

		#region Events
		/// <summary>
		/// Add event handler for Dialog events
		/// </summary>
		public event DialogEventHandler Dialog
		{
			// Synchronized locks on this, so adding and removing handlers from different threads
			// cannot lose a delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				dialogHandler = (DialogEventHandler)Delegate.Combine(dialogHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				dialogHandler = (DialogEventHandler)Delegate.Remove(dialogHandler, value);
				GC.KeepAlive(this);
			}
		}
		#endregion
		#region Properties

		protected int raise_Dialog(DialogEventParameters parameters)
		{

			// Copying to a local first means a handler removed at the same moment cannot make the
			// call fail on null.
			DialogEventHandler handler = null;
		    handler = this.dialogHandler;
			if (handler != null)
			{
				int erg;
                erg  = handler(parameters);
				GC.KeepAlive(this);
				return erg;
			}
			else
            {
				GC.KeepAlive(this);
                // With no subscriber every dialog returns 0.
                return 0;
            }
		}
		/// <summary>
		/// Public entry through which a dialog request raises the Dialog event and passes back the
		/// handler's return value.
		/// </summary>
		public int DoDialog(DialogEventParameters e)
		{
			return raise_Dialog(e);
        }

        /// <summary>
        /// Prty: CallEditor
        /// Wird im Abfrage des Parserstatus per CALL_EDITOR bei gesetztem Flag return WM_CLOSE
        /// SCHRIFT.EXE geht sonst mit einem Fehler weg
        /// </summary>
        public bool CallEditor
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                return ( (m_parser->call_editor == 1 ? true : false) );
            }
            [param:MarshalAs(UnmanagedType.U1)]
            set
            {
                // Stores the native bool3 values rather than a plain 1 or 0.
                m_parser->call_editor = (value == true ? (int)bool3.TRUEE : (int)bool3.FALSEE);
            }
        }

		#endregion

		#region Konstruktor/Dekonstruktor
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Native cleanup only happens on an explicit Dispose, never on the false path.
			if (A_0)
			{
				this.RTF_cleanup();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
			System.GC.KeepAlive(this);
		}

		#endregion
		#endregion
	}
}
