using System;
using Autofac;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using ParamTypen = SchriftNET.Symbol.ParamTypen;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// The symbols of an advance request (Vorschussanforderung.rtf): the amount split into net,
	/// VAT and total, the invoice number, its deadline and the booking mark.
	/// </summary>
	public class Vorschuss : Objekt
	{
		private readonly decimal betrag;
		private readonly float ustSatz;
		private GBSchriftverkehrAssistent schrift;

		/// <summary>
		/// A net amount gets the VAT added; a gross amount is split into net and VAT. Amounts are
		/// rounded to cents.
		/// </summary>
		public Vorschuss(decimal betrag, bool netto, float ustSatz)
		{
			this.betrag = betrag;
			this.ustSatz = ustSatz;
			decimal faktor = (decimal)ustSatz / 100m;
			if (netto)
			{
				VorschussNetto = betrag;
				VorschussMwSt = Math.Round(betrag * faktor, 2);
			}
			else
			{
				VorschussNetto = Math.Round(betrag / (1m + faktor), 2);
				VorschussMwSt = betrag - VorschussNetto;
			}
		}

		public decimal VorschussNetto { get; }

		public decimal VorschussMwSt { get; }

		public decimal VorschussSumme => VorschussNetto + VorschussMwSt;

		public DateTime RechFrist { get; set; }

		/// <summary>
		/// Given before the letter is written; 0 in a preview.
		/// </summary>
		public long RechnungsNummer { get; set; }

		/// <summary>
		/// Set when the template asks for it (buchzeichen); null until then.
		/// </summary>
		public string BuchungsZeichen { get; private set; }

		/// <summary>
		/// The assistant that writes the letter: the booking mark is asked for through it.
		/// </summary>
		public void Init(GBSchriftverkehrAssistent ass)
		{
			schrift = ass;
		}

		protected override string tablename => null;

		protected override string select => null;

		protected override ObjektSymbol[] Symbole => new ObjektSymbol[]
		{
			new ObjektSymbol("vorschuss", s => MoneyFormat(VorschussNetto)),
			new ObjektSymbol("vorschussb", s => MoneyFormat(betrag)),
			new ObjektSymbol("vormwst", s => MoneyFormat(VorschussMwSt)),
			new ObjektSymbol("vorsumme", s => MoneyFormat(VorschussSumme)),
			new ObjektSymbol("ustproz", s => ustSatz.ToString()),
			new ObjektSymbol("rechnr", s => RechnungsNummer.ToString()),
			new ObjektSymbol("rechfrist", new ResultFunktion(GetRechFrist), ParamTypen.Optional | ParamTypen.Datum | ParamTypen.Int),
			new ObjektSymbol("buchzeichen", new ResultFunktion(GetBuchungsZeichen), ParamTypen.Optional | ParamTypen.String),
		};

		/// <summary>
		/// A date sets the deadline, a number sets it that many days from today.
		/// </summary>
		private string GetRechFrist(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				object frist = s.GetParameter(0);
				RechFrist = frist is DateTime datum ? datum : DateTime.Today.AddDays(Convert.ToInt32(frist));
			}
			return RechFrist.ToShortDateString();
		}

		/// <summary>
		/// The template's value wins; else the finance export works the mark out for this letter
		/// and invoice number, as for an invoice. Worked out once.
		/// </summary>
		private string GetBuchungsZeichen(ObjektSymbol s)
		{
			if (BuchungsZeichen == null)
			{
				if (s.ParameterDefined(0))
				{
					BuchungsZeichen = s.GetParameter(0).ToString();
				}
				else
				{
					var builder = new ContainerBuilder();
					builder.RegisterModule(new DataExportModule(true));
					builder.RegisterModule(new SFibuExportModule(GEObüroMain.LizenzManager, GEObüroMain.GBEinstellungen.SFibuFormat));
					builder.Register<ISchriftverkehrsParameter>(c => new SchriftverkehrsParameter(schrift ?? s.Schrift, RechnungsNummer));
					using (IContainer container = builder.Build())
					{
						BuchungsZeichen = container.Resolve<ISFibuInfo>().GetBuchzeichen();
					}
				}
			}
			return BuchungsZeichen;
		}
	}
}
