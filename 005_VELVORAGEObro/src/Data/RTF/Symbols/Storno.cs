using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Windows.Forms;
using ParamTypen = SchriftNET.Symbol.ParamTypen;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// The symbols of a cancellation (Storno.rtf). ID is the Vorgang of the cancelled invoice, so
	/// the base symbols (rechnr, land, örf, buchzeichen, ...) read the cancelled invoice; the
	/// cancellation's own number, the booked amounts and the VAT rates are set by the caller.
	/// </summary>
	public class Storno : MahnStorno
	{
		private decimal erlöse, mahnGebühr, ust, ustFrei, vzaNetto, vzaUst, ustFreiErlöse;

		/// <summary>
		/// The e-invoice output format of the cancelled invoice, as text.
		/// </summary>
		public string AusgabeFormatText { get; set; }

		public IEnumerable<IXRechnungRechnungsposition> Rechnungspositionen { get; set; }

		/// <summary>
		/// The VAT rates of the cancelled invoice's bookings, highest first.
		/// </summary>
		public float[] Ustsaetze { get; set; } = new float[0];

		public decimal Ust => ust;

		/// <summary>
		/// The number of the cancellation; 0 until one is given (not in a preview).
		/// </summary>
		public long StornoRechnungsNr { get; private set; }

		public int StornoRechnungsId { get; set; }

		public DateTime Datum { get; set; }

		public int StornierteRechnungsId { get; set; }

		public DateTime StornierteRechnungsDatum { get; set; }

		public string StornierteRechnungsNummer { get; set; }

		/// <summary>
		/// Takes the next invoice number of the firm for the cancellation.
		/// </summary>
		public void SetNextStornoRechnungsNr(int firma)
		{
			StornoRechnungsNr = GEObüroMain.GBEinstellungen.GetNextRechnungsNummer(firma);
		}

		/// <summary>
		/// The sums of the cancelled invoice's bookings: all of them, revenues, dunning fees, VAT,
		/// VAT-free expenses, credited advances (net and VAT) and VAT-free revenues.
		/// </summary>
		public void SetBeträge(decimal betrag, decimal erlöse, decimal mahnGebühr, decimal ust, decimal ustFrei, decimal vzaNetto, decimal vzaUst, decimal ustFreiErlöse)
		{
			this.betrag = betrag;
			this.erlöse = erlöse;
			this.mahnGebühr = mahnGebühr;
			this.ust = ust;
			this.ustFrei = ustFrei;
			this.vzaNetto = vzaNetto;
			this.vzaUst = vzaUst;
			this.ustFreiErlöse = ustFreiErlöse;
		}

		protected override ObjektSymbol[] Symbole
		{
			get
			{
				var symbole = new List<ObjektSymbol>(base.Symbole)
				{
					new ObjektSymbol("gutnr", s => StornoRechnungsNr.ToString()),
					new ObjektSymbol("rechdatum", s => StornierteRechnungsDatum.ToShortDateString()),
					new ObjektSymbol("erloese", s => MoneyFormat(erlöse)),
					new ObjektSymbol("mahngeb", s => MoneyFormat(mahnGebühr)),
					new ObjektSymbol("ust", s => MoneyFormat(ust)),
					new ObjektSymbol("ustfrei", s => MoneyFormat(ustFrei)),
					new ObjektSymbol("ustfreierloese", s => MoneyFormat(ustFreiErlöse)),
					new ObjektSymbol("vza_netto", s => MoneyFormat(vzaNetto)),
					new ObjektSymbol("vza_ust", s => MoneyFormat(vzaUst)),
					new ObjektSymbol("vza_sum", s => MoneyFormat(vzaNetto + vzaUst)),
					new ObjektSymbol("rechnetto", s => MoneyFormat(betrag - ust)),
					new ObjektSymbol("rechust", s => MoneyFormat(ust)),
					new ObjektSymbol("rechsum", s => MoneyFormat(betrag)),
					new ObjektSymbol("ustsatz", new ResultFunktion(GetUstSatz), ParamTypen.Optional | ParamTypen.Int),
					new ObjektSymbol("erechnungformat", s => AusgabeFormatText ?? string.Empty),
				};
				return symbole.ToArray();
			}
		}

		/// <summary>
		/// The n-th VAT rate (from 0, highest first); empty where the invoice has fewer.
		/// </summary>
		private string GetUstSatz(ObjektSymbol s)
		{
			int index = s.ParameterDefined(0) ? Convert.ToInt32(s.GetParameter(0)) : 0;
			return index >= 0 && index < Ustsaetze.Length ? Ustsaetze[index].ToString() : string.Empty;
		}
	}
}
