/*
 * Exposes the date, place, time and ID of one Ladung entry as template symbols. All values come
 * from the constructor and cannot change afterwards. The select is empty, and none of the symbol
 * handlers reads a data row.
 */
using System;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// Zusammenfassung für Ladung.
	/// </summary>
	public class Ladung : Objekt
	{
		/// <summary>
		/// Vorgangsart and AuftragID are stored for callers but have no symbol of their own.
		/// </summary>
		public Ladung(int grenzterminID, int vorgangsart, int auftragID, DateTime datum, string zeit, string ort)
		{
			GrenzterminVorgangID = grenzterminID;
			Vorgangsart = vorgangsart;
			AuftragID = auftragID;
			Datum = datum;
			Ort = ort;
			Zeit = zeit;
		}

		public int GrenzterminVorgangID
		{
			get; 
		}

		public int Vorgangsart
		{
			get; 
		}

		public int AuftragID
		{
			get; 
		}

		public DateTime Datum
		{
			get; 
		}

		public string Zeit
		{
			get; 
		}

		public string Ort
		{
			get; 
		}

		protected override string tablename
		{
			get { return "r"; }
		}

		protected override string select
		{
			get
			{
				return string.Empty;
			}
		}

		protected override ObjektSymbol[] Symbole
		{
			get
			{
				// Four symbols, none of which takes a parameter.
				ObjektSymbol[] os = new ObjektSymbol[]{
					new ObjektSymbol("abmdatum", new ResultFunktion(AbmDatum)),
					new ObjektSymbol("abmort", new ResultFunktion(AbmOrt)),
					new ObjektSymbol("abmzeit", new ResultFunktion(AbmZeit)),
					new ObjektSymbol("grenzterminid", new ResultFunktion(GrenzterminID))};

				return os;
			}
		}

		protected string GrenzterminID(ObjektSymbol s)
		{
			// Emits the ID as a plain decimal string, for example 42 as "42".
			return GrenzterminVorgangID.ToString();
		}

		protected string AbmDatum(ObjektSymbol s)
		{
			// Formatted with the current culture's short date pattern.
			return Datum.ToShortDateString();
		}

		protected string AbmOrt(ObjektSymbol s)
		{
			return Ort;
		}

		protected string AbmZeit(ObjektSymbol s)
		{
			return Zeit;

		}
	}
}
