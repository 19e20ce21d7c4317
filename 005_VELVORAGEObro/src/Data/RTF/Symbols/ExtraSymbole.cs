/*
 * Supplies the template language with general-purpose symbols that are not tied to a single
 * record: text slicing, formatting, SQL lookups, user dialogs and printing. Symbole maps each
 * symbol name to one of the handler methods below and declares its parameter types. Each handler
 * receives the calling ObjektSymbol, reads arguments through GetParameter or GetParam, and returns
 * the text to substitute. The sql symbol joins rows with "\n", and feld and feldgröße split on
 * that same character, so those three are meant to be chained.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data.RTF.Symbols {
	/// <summary>
	/// Zusätzliche Symbole im Schriftverkehr
	/// </summary>
	public class ExtraSymbole : Objekt {
		/// <summary>
		/// Muster für die Objektinitialisierung
		/// </summary>
		protected override String select {
			// This object loads no record of its own, so the select pattern and the table name are
			// empty strings.
			get { return ""; }
		}
		/// <summary>
		/// Tabellen für das Standard Insert Statemebt
		/// </summary>
		protected override string tablename {
			get {
				return "";
			}
		}

		/// <summary>
		/// Liefert eine Liste mit zusätzlichen Symbolen, die nicht an ein
		/// einzelnes Objekt gekoppelt sind.
		/// </summary>
		protected override ObjektSymbol[] Symbole {
			get {
				// A new array is built on every read. Each entry binds a lower-case symbol name to
				// its handler and to the parameter types the handler expects, in order.
				return new ObjektSymbol[] {
											  new ObjektSymbol("idauswahl", new ResultFunktion(IDAuswahl), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.zahl }),
											  new ObjektSymbol("datumauswahl", new ResultFunktion(DatumAuswahl), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.zahl }),
											  new ObjektSymbol("sql", new ResultFunktion(Statement), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text }),
											  new ObjektSymbol("feld", new ResultFunktion(Feld), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.number }),
											  new ObjektSymbol( "feldgröße", new ResultFunktion( FeldGroesse), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text}),
											  new ObjektSymbol("vorlagenpfad", new ResultFunktion(Vorlagenpfad),new SchriftNET.Symbol.ParamTypen[] {}),
											  new ObjektSymbol("left", new ResultFunktion(Left), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.number }),
											  new ObjektSymbol("mid", new ResultFunktion(Mid), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.number, SchriftNET.Symbol.ParamTypen.number }),
											  new ObjektSymbol("right", new ResultFunktion(Right), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text, SchriftNET.Symbol.ParamTypen.number }),
											  new ObjektSymbol("len", new ResultFunktion(Len), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.zahl }),
											  new ObjektSymbol("druckedokument", new ResultFunktion(DruckeDokument), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.number }),
											  new ObjektSymbol("tostring", new ResultFunktion(tostring), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.any, SchriftNET.Symbol.ParamTypen.zahl }),
											  new ObjektSymbol("stringsplit", new ResultFunktion(stringsplit), new SchriftNET.Symbol.ParamTypen[] { SchriftNET.Symbol.ParamTypen.text,SchriftNET.Symbol.ParamTypen.text,SchriftNET.Symbol.ParamTypen.number})
										  };
			}
		}

		/// <summary>
		/// String teilen
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String stringsplit(ObjektSymbol s) {
			// Without a position there is nothing to pick, so the result is empty.
			if (s.GetParameter(2) == null)
				return string.Empty;
			try {
				var text = s.GetParameter(0).ToString();
				// Only the first character of the separator argument is used. For "a;b;c" with ";"
				// and 2, the split gives {"a","b","c"}.
				var res = text.Split(s.GetParameter(1).ToString()[0]);
				var r = (int)s.GetParameter(2);
				// The position is 1-based, so 2 selects "b". A position outside the parts, an
				// empty separator or a non-int position falls into the catch and yields an empty
				// string.
				return res[r - 1].ToString();
			} catch (Exception) {
				return string.Empty;
			}
		}

		/// <summary>
		/// Wandelt Objekt in String
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String tostring(ObjektSymbol s) {
			// The second argument is an optional format string. When it is missing, DateTime
			// values fall back to dd.MM.yyyy, and other values use their default ToString. Decimal
			// values also get a space and the current culture's currency symbol appended.
			string format = s.GetParameter(1) == null ? string.Empty : s.GetParameter(1).ToString();
			object value = s.GetParameter(0);
			if (value == null)
				return string.Empty;
			else if (value is DateTime) {
				if (format == string.Empty)
					format = "dd.MM.yyyy";
				return ((DateTime)value).ToString(format);
			} else if (value is decimal)
				return ((decimal)value).ToString(format) + " " + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
			else if (value is int)
				return ((int)value).ToString(format);
			else if (value is double)
				return ((double)value).ToString(format);
			else if (value is string) {
				try {
					// A string that parses as a date is reformatted like a DateTime. Any parse
					// failure is swallowed so the plain-text path below runs.
					DateTime d = Convert.ToDateTime(value);
					if (format == string.Empty)
						format = "dd.MM.yyyy";
					return d.ToString(format);
				} catch { }
				// For a non-date string, the format acts as a composite format. For example, "abc"
				// with "<{0}>" gives "<abc>".
				return format == string.Empty ? (string)value : string.Format(format, (string)value);
			} else
				return value.ToString();
		}


		/// <summary>
		/// Teilstring Left von String
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Left(ObjektSymbol s) {
			String param1 = s.GetParameter(0).ToString();
			int param2 = (int)s.GetParameter(1);
			// A count beyond the text length returns the whole text instead of throwing.
			if (param1.Length < param2)
				return param1;
			return param1.Substring(0, param2);
		}

		/// <summary>
		/// Teilstring Mid
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Mid(ObjektSymbol s) {
			String param1 = s.GetParameter(0).ToString();
			// The start is 1-based, like Basic's Mid, and values below 1 are clamped to the first
			// character.
			int start = ((int)s.GetParameter(1)) - 1;
			if (start < 0)
				start = 0;
			int length = (int)s.GetParameter(2);
			if (length < 0)
				length = 0;
			if (param1.Length <= start)
				return string.Empty;
			// The length is cut to what remains. For "abcdef", start 3 and length 10, the index is
			// 2 and the length is min(4, 10) = 4, giving "cdef".
			length = Math.Min(param1.Length - start, length);
			return param1.Substring(start, length);
		}

		/// <summary>
		/// Laenge vom String
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Len(ObjektSymbol s) {
			// A missing argument counts as length 0. Otherwise the length of the value's string
			// form is returned.
			if (s.GetParameter(0) == null)
				return "0";
			return s.GetParameter(0).ToString().Length.ToString();
		}

		/// <summary>
		/// Teilstring Right von String
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Right(ObjektSymbol s) {
			String param1 = s.GetParameter(0).ToString();
			int param2 = (int)s.GetParameter(1);
			if (param1.Length < param2)
				return param1;
			// The result takes the last count characters, so "abcdef" with 2 gives Substring(4) =
			// "ef".
			return param1.Substring(param1.Length - param2);
		}

		/// <summary>
		/// Drucken eines Vorgangs
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String DruckeDokument(ObjektSymbol s) {
			int VID = (int)s.GetParameter(0);
			object AID = null;
			object AdrID = null;
			// The order and address ids come from the process row of the given document. With no
			// row or a NULL column, null is passed on to the print manager.
			using (var reader = GBDB.Instance.CreateCommand("select #Auftrag, #Adresse from gbvorgang where #Dokument=" + VID.ToString()).ExecuteReader()) {
				if (reader.Read()) {
					if (!reader.IsDBNull(0))
						AID = reader.GetInt32(0);
					if (!reader.IsDBNull(1))
						AdrID = reader.GetInt32(1);
				}
			}
			IO.DruckManager.Instance.Drucke(VID, AID, AdrID);
			// Printing is a side effect, and the symbol yields null as its text.
			return null;
		}

		/// <summary>
		/// Abfragen einer ID aus einer Liste
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String IDAuswahl(ObjektSymbol s) {
			SchriftNET.DialogEventParameters p = new SchriftNET.DialogEventParameters();
			p.DialogTyp = SchriftNET.DialogEventParameters.DialogTypen.Idauswahl;
			p.Hinweis = (String)s.GetParameter(0);
			p.Parameter = new String[] { (string)s.GetParameter(1), s.GetParam(2) };
			// The dialog handler is expected to fill p.Result before OnDialog returns, because the
			// result is read right after the call. The second and third arguments go to the dialog
			// as strings.
			s.Schrift.OnDialog(p);
			return p.Result;
		}
		/// <summary>
		/// Datumsauswahl
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String DatumAuswahl(ObjektSymbol s) {
			SchriftNET.DialogEventParameters p = new SchriftNET.DialogEventParameters();
			p.DialogTyp = SchriftNET.DialogEventParameters.DialogTypen.DatumAuswahl;
			p.Hinweis = (String)s.GetParameter(0);
			// The second argument is optional, and Parameter is set only when it was given.
			if (s.ParameterDefined(1)) {
				p.Parameter = new String[] { s.GetParam(1) };
			}
			s.Schrift.OnDialog(p);
			return p.Result;
		}

		/// <summary>
		/// Durchführen eines Statements
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Statement(ObjektSymbol s) {
			String rc = string.Empty;
			try {
				// The wait view is shown during the query, and the finally block hides it again
				// even when the query throws.
				VELVORA.Core.Forms.Views.WaitView.WaitController.Show("Schriftverkehr", "\\SQL Abfrage ausführen", null);
				String sql = (String)s.GetParameter(0);
				using (var command = GBDB.Instance.CreateCommand(sql))
					using (var reader = command.ExecuteReader()) {
						// Rows are joined by "\n" and columns by a space. Rows (1,"A") and (2,"B")
						// give "1 A\n2 B", which feldgröße counts as 2 and feld splits back into
						// lines.
						bool firstrecord = true;
						while (reader.Read()) {
							if (!firstrecord)
								rc += "\n";
							else firstrecord = false;
							object[] values = new object[reader.FieldCount];
							reader.GetValues(values);
							for (int i = 0; i < values.Length; i++) {
								if (i > 0)
									rc += " ";
								rc += Convert.ToString(values[i]);
							}
						}
					}
			} finally {
				// This runs on success and on failure, so the wait view never stays open.
				VELVORA.Core.Forms.Views.WaitView.WaitController.Hide();
			}
			return rc;
		}

		/// <summary>
		/// Feldgrenzen abfragen
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String FeldGroesse(ObjektSymbol s) {
			String param1 = (String)s.GetParameter(0);
			char[] c = { '\n' };
			// The result is the number of "\n"-separated lines. An empty string still splits into
			// one element, so it reports 1.
			return Convert.ToString(param1.Split(c).Length);
		}

		/// <summary>
		/// Teilfeld vom Ergebnis
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Feld(ObjektSymbol s) {
			String param1 = (String)s.GetParameter(0);
			int index = (int)s.GetParameter(1);
			char[] c = { '\n' };
			String[] zeilen = param1.Split(c);
			// The index is 0-based, unlike stringsplit and mid. For "1 A\n2 B", index 1 gives "2
			// B", and an index past the end gives an empty string.
			if (index < zeilen.Length) {
				return zeilen[index];
			}
			return "";
		}

		/// <summary>
		/// Vorlagenpfad abfragen
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public String Vorlagenpfad(ObjektSymbol s) {
			// The search path of the document currently being processed is returned unchanged.
			return s.Schrift.Suchpfad;
		}
	}
}
