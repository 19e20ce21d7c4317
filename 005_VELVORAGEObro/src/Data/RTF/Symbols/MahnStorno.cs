/*
 * Provides the invoice data used for a dunning cancellation as template symbols. The select joins
 * each invoice to its invoice process. It then left-joins the processes that share its
 * correspondence number and have process kinds 6, 7 and 8, giving the dates and deadlines
 * datum0–datum3 and frist0–frist3. When the ID changes, OnIdChanged caches the cost-rules country
 * and the public-law flag from the row; the other symbols read the row directly.
 */
using System;
using ParamTypen = SchriftNET.Symbol.ParamTypen;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// Zusammenfassung für MahnStorno.
	/// </summary>
	public class MahnStorno : Objekt
	{
		protected string land;
		protected bool örf;
		protected decimal betrag;

		public bool IsÖrf
		{
			get { return örf; }
		}
		public decimal Betrag
		{
			get { return betrag; }
		}
		public string Land
		{
			get { return land; }
		}
		public DateTime? KostenordnungsDatum
		{
			// The "as" cast yields null for a DBNull column, so a missing cost-rules date becomes
			// null instead of throwing.
			get { return dr["koDatum"] as DateTime?; }
		}
		protected override string tablename
		{
			get { return "r"; }
		}

		protected override string select
		{
			get
			{
				// Because the three dunning joins are left joins, a dunning level with no matching
				// process leaves its datumN and fristN columns null.
				return "\r\nselect\r\n" +
					"\tgbrechnung.*,\r\n" +
					"\tr.datum datum0,\r\n" +
					"\tm1.datum datum1,\r\n" +
					"\tm2.datum datum2,\r\n" +
					"\tm3.datum datum3,\r\n" +
					"\tr.frist frist0,\r\n" +
					"\tm1.frist frist1,\r\n" +
					"\tm2.frist frist2,\r\n" +
					"\tm3.frist frist3\r\n" +
					"from gbrechnung\r\n" +
					"join gbvorgang r on gbrechnung.#vorgang=r.id\r\n" +
					"left join gbvorgang m1 on m1.korrespondenznr=r.korrespondenznr and m1.#vorgangsart=6\r\n" +
					"left join gbvorgang m2 on m2.korrespondenznr=r.korrespondenznr and m2.#vorgangsart=7\r\n" +
					"left join gbvorgang m3 on m3.korrespondenznr=r.korrespondenznr and m3.#vorgangsart=8\r\n";
			}
		}

		protected override ObjektSymbol[] Symbole
		{
			get
			{
				ObjektSymbol[] os = new ObjektSymbol[]{
														  new ObjektSymbol("mahnstornoid", new ResultFunktion(ControlID), ParamTypen.Optional | ParamTypen.Int),
														  new ObjektSymbol("_kodatum", new ResultFunktion(GetKostenordnungsDatum)),
														  new ObjektSymbol("land", new ResultFunktion(GetKostenordnungsLand), ParamTypen.Optional | ParamTypen.String),
														  new ObjektSymbol("örf", new ResultFunktion(isÖrf)),
														  new ObjektSymbol("rechnr", new ResultFunktion(GetRechnungsNummer)),
														  new ObjektSymbol("betrag", new ResultFunktion(GetBetrag)),
														  new ObjektSymbol("buchzeichen", new ResultFunktion(GetBuchzeichen))};

				return os;
			}
		}

		/// <summary>
		/// Runs when a new ID is loaded. The country and flag are read from the new row before the
		/// base handler runs.
		/// </summary>
		protected override void OnIdChanged(EventArgs e)
		{

			land = dr["koLand"].ToString();
			// The column must be non-null; a DBNull value would make this cast throw.
			örf = (bool)dr["öffentlich_rechtlich"];

			base.OnIdChanged(e);
		}

		protected string GetBetrag(ObjektSymbol s)
		{
			return MoneyFormat(betrag);
		}

		protected string GetKostenordnungsDatum(ObjektSymbol s)
		{
			// Returns an empty string when no cost-rules date is stored.
			if (KostenordnungsDatum != null)
				return ((DateTime)KostenordnungsDatum).ToShortDateString();
			return "";
		}

		protected string GetKostenordnungsLand(ObjektSymbol sy)
		{
			bool kurzname = false;
			if (sy.ParameterDefined(0))
			{
				// The parameter "k", in either case, returns the stored country code; otherwise
				// the code is used as a key into the cost-rules manager's name table to get the
				// full name.
				kurzname = ((string)sy.GetParameter(0)).ToLower() == "k";
			}

			string ret = land;
			if (!kurzname)
				ret = (string)VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.KostenordnungsManager.KONamen[ret];
			return ret;
		}

		protected string isÖrf(ObjektSymbol s)
		{
			// Emits a lower-case "j" or "n", unlike the upper-case J/N used by the Benutzer
			// symbols.
			return örf ? "j" : "n";
		}

		protected string GetRechnungsNummer(ObjektSymbol s)
		{
			return dr["nummer"].ToString();
		}
		public string Buchzeichen
		{
			// Reads the Buchungszeichen column of the current invoice row; the "buchzeichen"
			// symbol returns this value unchanged.
			get { return dr["Buchungszeichen"].ToString(); }
		}
		private string GetBuchzeichen(ObjektSymbol s)
		{
			return Buchzeichen;
		}
	}
}
