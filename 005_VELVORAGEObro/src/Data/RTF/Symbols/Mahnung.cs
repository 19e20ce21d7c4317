/*
 * Builds the placeholder symbols for a dunning letter: the base symbols plus extra ones for
 * deadlines, reminder dates, fees, interest and amounts. SetBeträge and SetLimit load the amounts
 * and deadline, and each symbol handler then formats a value from them. MahnZinsen and MahnGeb
 * write to the shared fields zinsen and mahngeb, which Zuschlag, Mahnkosten, _getzinsen and
 * _getmahngeb read back. Because of this, evaluation order matters. The mahnzins symbol must run
 * before the NW fee cap applies. The mahnzinserhebung symbol must run before mahngeb for its BR
 * override to take effect.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;
using SchriftNET;
using ParamTypen=SchriftNET.Symbol.ParamTypen;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// Zusammenfassung für Mahnung.
	/// </summary>
	public class Mahnung : MahnStorno
	{
		private GBSchriftverkehrAssistent schrift;

		/// <summary>
		/// The four rates are read from the settings each time an instance is built. They are
		/// stored as fractions (percent / 100), split by old versus current rate and by normal
		/// versus OV level.
		/// </summary>
		double zinssatz=GBZinssatz(false,false);
		double zinssatzalt=GBZinssatz(true,false);
		double zinssatzOV=GBZinssatz(false,true);
		double zinssatzaltOV=GBZinssatz(true,true);
		DateTime altbis;
		DateTime altbisOV;
		bool erhebeMahnzinsen;

		public decimal Mahnkosten
		{
			// Sum of the values last computed by the mahngeb and mahnzins symbols; both are 0
			// until those symbols have run.
			get {return mahngeb+zinsen;}
		}

		private DateTime frist;
		private decimal rest,urbetrag,zinsen,mahngeb;

		public Mahnung (GBSchriftverkehrAssistent ass)
		{
			schrift=ass;

			altbis=GEObüroMain.GBEinstellungen.VerzugszinsenAltBis;
			altbisOV=GEObüroMain.GBEinstellungen.VerzugszinsenAltBisOV;
		}

		protected override Objekt.ObjektSymbol[] Symbole
		{
			get
			{
				Objekt.ObjektSymbol[] symbols=base.Symbole;
				// These entries are appended after the inherited symbols, so the returned array
				// keeps the base order first. A new array is built on every get.
				Objekt.ObjektSymbol[] more=new Objekt.ObjektSymbol[] 
				{
					new Objekt.ObjektSymbol("mahnid",new Objekt.ResultFunktion(ControlID),new ParamTypen[]{ParamTypen.Optional|ParamTypen.Int}),
					new Objekt.ObjektSymbol("frist", new Objekt.ResultFunktion(Frist)),
					new Objekt.ObjektSymbol("mahnfrist", new Objekt.ResultFunktion(MahnDaten),new ParamTypen[]{ParamTypen.Optional|ParamTypen.Int}),
					new Objekt.ObjektSymbol("mahndatum", new Objekt.ResultFunktion(MahnDaten),new ParamTypen[]{ParamTypen.Optional|ParamTypen.Int}),
					new Objekt.ObjektSymbol("mahnzins", new Objekt.ResultFunktion(MahnZinsen),new ParamTypen[]{ParamTypen.Date,ParamTypen.Optional|ParamTypen.Int}),
					new Objekt.ObjektSymbol("mahngeb", new Objekt.ResultFunktion(MahnGeb),new ParamTypen[]{ParamTypen.Optional|ParamTypen.Text,ParamTypen.Optional|ParamTypen.Decimal}),
					new Objekt.ObjektSymbol("urbetrag",new Objekt.ResultFunktion(UrBetrag)),
					new Objekt.ObjektSymbol("rest",new Objekt.ResultFunktion(Rest)),
					new Objekt.ObjektSymbol("_getmahngeb", new Objekt.ResultFunktion(GetMahngeb)),
					new Objekt.ObjektSymbol("_getzinsen", new Objekt.ResultFunktion(GetZinsen)),
					new Objekt.ObjektSymbol("zuschlag",new Objekt.ResultFunktion(Zuschlag)),
					new Objekt.ObjektSymbol("zinssatz",new Objekt.ResultFunktion(ZinsSatz), new ParamTypen[]{ParamTypen.Optional|ParamTypen.Text,ParamTypen.Optional|ParamTypen.Int}),
					new Objekt.ObjektSymbol("mahnzinserhebung",new Objekt.ResultFunktion(ErhebeMahnzinen))
				};
				Objekt.ObjektSymbol[] ret=new Objekt.ObjektSymbol[symbols.Length+more.Length];
				symbols.CopyTo(ret,0);
				more.CopyTo(ret,symbols.Length);
				return ret;
			}
		}

		public void SetBeträge(decimal Betrag,decimal Urbetrag,decimal Rest)
		{
			betrag=Betrag;
			urbetrag=Urbetrag;
			rest=Rest;
			// Clears the fee and interest from any earlier letter so stale values don't leak into
			// Mahnkosten or Zuschlag.
			mahngeb =zinsen= 0;
		}

		public void SetLimit(object limit)
		{
			// Any argument that is not a DateTime, including null, sets today as the deadline.
			frist = limit is DateTime ? (DateTime)limit : DateTime.Today;
		}

		private string Frist(Objekt.ObjektSymbol s)
		{
			return frist.ToShortDateString();
		}

		private string UrBetrag(Objekt.ObjektSymbol s)
		{
			return Objekt.MoneyFormat(urbetrag);
		}
		private string Rest(Objekt.ObjektSymbol s)
		{
			return Objekt.MoneyFormat(rest);
		}
		private string Zuschlag(Objekt.ObjektSymbol s)
		{
			// Adds the fee and interest computed now to the fees already booked (betrag -
			// urbetrag). Example: fee 5, interest 3.20, betrag 1100, urbetrag 1000 gives 108.20.
			return Objekt.MoneyFormat(mahngeb+zinsen+(betrag-urbetrag));
		}
		private string GetMahngeb(Objekt.ObjektSymbol s)
		{
			return Objekt.MoneyFormat(mahngeb);
		}
		private string GetZinsen(Objekt.ObjektSymbol s)
		{
			return Objekt.MoneyFormat(zinsen);
		}

		private string MahnDaten(Objekt.ObjektSymbol s)
		{
			// The reminder row holds numbered columns datum0..datum3 and matching ones such as
			// frist0..frist3. Without an index parameter, the highest index whose datum is filled
			// is used. Example: datum0 and datum1 set gives index 1, so mahnfrist reads column
			// frist1.
			int index=0; //Position in Mahntabelle, die den Datensatz enthält
			string field; //Spaltenname in Mahntabelle
			object wert; //Tabelleninhalt

			//Indexparameter entgegennehmen,wenn er angegeben ist,
			//sonst einfach den letzten nicht leeren Eintrag nehmen
			if (s.ParameterDefined(0))
				index=(int)s.GetParameter(0);
			else
				for (int i=0;i<4;i++)
					if (dr["datum"+i] !=System.DBNull.Value)
						index=i;

			//Feldname in der Mahntabelle bestimmen
			switch (s.Name.ToUpper())
			{
				case "INVOICEREMINDERDEADLINE":
					field="Frist"; break;
				case "INVOICEREMINDERDATE":
					field="Datum"; break;
				// For mahnfrist and mahndatum, removing the four-character prefix leaves "frist"
				// or "datum", the column stem.
				default:
					field=s.Name.Substring(4); break;
			}

			wert=dr[field+index];

			// Non-date contents such as DBNull print as an empty string.
			return wert is System.DateTime?((DateTime)wert).ToShortDateString():"";
		}

		// Mahnzins nach § 288 BGB. wenn im Brief das Symbol {SYMBOL=MAHNZINSERHEBUNG} vorkommt
		private string ErhebeMahnzinen(Objekt.ObjektSymbol s)
		{
			// Only sets a flag and prints nothing. The flag forces the BR fee to 5 in MahnGeb.
			erhebeMahnzinsen = true;
			return string.Empty;
		}

		private string MahnGeb(Objekt.ObjektSymbol s)
		{
			// Starting value is the configured fee. A second symbol parameter replaces it, and the
			// land rules below then override both, except SN, which only clamps it.
			decimal dMahngeb = GEObüroMain.GBEinstellungen.Mahngebühr;
			//für second und further mahnings die übergebene mahngeb nehmen
			if (s.ParameterDefined(1))
                dMahngeb = (decimal)s.GetParameter(1);

			if (örf)
			{
				switch (land)
				{
					case "BR": // nicht angepasst 04.03.2010 wenn unbedingt gebraucht und richtig wäre besser aus RVG extern berechnen
						// Rounds rest down to a multiple of 10, then takes 1% of it, clamped to
						// 5..100. Example: rest 1234.56 gives 1230, then 12.30.
						dMahngeb = (int)(rest / 10) * 10;// erstmal auf 10er abrunden
						dMahngeb = dMahngeb * 0.01m;
				        if (dMahngeb < 5)
							dMahngeb = 5;

						if (dMahngeb > 100)	//521 - Maximal 100€
							dMahngeb = 100;

                        if(erhebeMahnzinsen) // §288 BGB
						    dMahngeb = 5;

						break;
					case "HE":// nicht angepasst 17.07.2009 wenn unbedingt gebraucht und richtig, wäre besser aus RVG extern berechnen
						if (rest <= 500)
							dMahngeb = 11;
						else if (rest <= 1000)
							dMahngeb = 15;
						else if (rest <= 5000)
							dMahngeb = 25;
						else if (rest <= 10000)
							dMahngeb = 30;
						else if (rest <= 100000)
							dMahngeb = 50;
						else if (rest <= 1000000)
							dMahngeb = 100;
						else if (rest <= 10000000)
							dMahngeb = 200;
						else
							dMahngeb = 300;
						break;

					case "MV": // geprüft 16.07.2009
						// 0.50 plus 1/200 of the amount above 50, rounded up to the next 0.10 and
						// clamped to 2.50..50. Example: rest 851 gives 4.505, then (int)(45.05 +
						// 0.999) = 46, then 4.60.
						dMahngeb = 0.50m;

						if(rest>50)
							dMahngeb += (rest - 50m) / 200m;
						
						dMahngeb = 0.1m * (int) (dMahngeb * 10 + 0.999m);
						dMahngeb = Math.Min(50, dMahngeb);
						dMahngeb = Math.Max(2.5m, dMahngeb);

						break;
					case "NW": // geprüft 16.07.2009 und 16.09.2014
						dMahngeb = CalcMahnGebForNw();
						break;
					case "NS": // geprüft 16.07.2009
						if (rest <= 50)
							dMahngeb = 4;
						else if (rest <= 100)
							dMahngeb = 6;
						else if (rest <= 500)
							dMahngeb = 9;
						else if (rest <= 1000)
							dMahngeb = 14;
						else 
							dMahngeb = 20;
						
						break;
					case "SN": // geprüft 16.07.2009
						dMahngeb = Math.Min(dMahngeb, 25);
						dMahngeb = Math.Max(dMahngeb, 5);
						break;
					case "ST": // geprüft 11.04.2011
						if (rest <= 250)
							dMahngeb = 5m;
						else if (rest <= 500)
							dMahngeb = 10m;
						else if (rest <= 2500)
							dMahngeb = 22.50m;
						else if (rest <= 5000)
							dMahngeb = 37.50m;
						else
							dMahngeb = 37.50m+(22.5m*(int)((rest-5000+4999.99m)/5000.0m));

						break;	
					case "TH": // geprüft 16.04.2010
						if (rest <= 150)
							dMahngeb = 5;
						else if (rest <= 300)
							dMahngeb = 7.5m;
						else if (rest <= 500)
							dMahngeb = 10;
						else if (rest <= 1000)
							dMahngeb = 13.5m;
						else if (rest <= 1500)
							dMahngeb = 17.5m;
						else if (rest <= 2000)
							dMahngeb = 21;
						else if (rest <= 2500)
							dMahngeb = 25;
						else if (rest <= 3000)
							dMahngeb = 28.50m;
						else if (rest <= 3500)
							dMahngeb = 32.50m;
						else if (rest <= 4000)
							dMahngeb = 36m;
						else if (rest <= 4500)
							dMahngeb = 40;
						else if (rest <= 5000)
							dMahngeb = 43.50m;
						else
							dMahngeb = 43.50m +(5.0m*(int)((rest-5000+999.99m)/1000.0m));
						break;
				}
			}

			//Wert setzen,falls er nicht übergeben wurde
			if(! s.ParameterDefined(0))
				mahngeb = (decimal) dMahngeb;

			return Objekt.MoneyFormat(dMahngeb);
		}

		private decimal CalcMahnGebForNw()
		{
			decimal mahngeb = 6.0m;
			if (RestForderung > 50.0m)
				mahngeb += (decimal)(((int)RestForderung - 50) / 100); // auf volle € abgerundet

			// The cap only applies when interest was already computed on this instance before the
			// fee.
			if (zinsen != 0.0m)
				mahngeb = Math.Min(mahngeb, 52.0m);
			return mahngeb;
		}

		decimal GebuchteMahnGeb
		{
			get 
			{
				// Fees already booked on top of the original amount. Example: betrag 1100,
				// urbetrag 1000, rest 600 gives 100 booked fees, 500 payments, Forderung 500 and
				// RestForderung 500.
				return betrag-urbetrag;
			}
		}

		decimal GebuchteZahlungen
		{
			get 
			{
				return betrag-rest;
			}
		}

		decimal Forderung
		{
			get 
			{
				return urbetrag- GebuchteZahlungen;
			}
		}

		decimal RestForderung
		{
			get 
			{
				return rest- GebuchteMahnGeb;
			}
		}

		/// <summary>
		/// Berechnung der Mahnzinsen. Parameter: 1. Zinsstart, 2.Mahnstufe
		/// </summary>
		private string MahnZinsen(Objekt.ObjektSymbol s)
		{
			// Parameter 0 is required and must be a DateTime; the level defaults to 1.
			DateTime start=(DateTime)s.GetParameter(0);
			int mahnstufe=1;
			if (s.ParameterDefined(1)) mahnstufe= (int) s.GetParameter(1);
			
			int tage=DateTime.Today.Subtract(start).Days;
			decimal rest = RestForderung;
			bool berechnungLand = false;

			if (örf)
			{
				// Counts started 30-day periods. Example: 45 days gives 2.
				int maxtage = (tage/30)+1;
				berechnungLand = true;

				switch (land)
				{
					case "HE":
						#region Hessen
						// HE rounds rest down to a multiple of 100 and charges 1% per period.
						// Example: 1234 over 2 periods gives 1200, then 24.
						rest = (int)(rest / 100) * 100;
						zinsen = (rest / 100.00m) * maxtage;
						#endregion
						break;
					case "NW":
					case "MV":
					case "TH":
					case "ST":
					case "BR":
					case "NS":
					case "SN":
						// Abrunden auf volle 50 €
						if (rest >= 50)
						{
							// Below 50 nothing is assigned here, so zinsen keeps whatever value it
							// had before.
							rest = (int)(rest / 50) * 50;
							zinsen = (rest / 100.00m) * maxtage;
						}
						break;
					default:
						berechnungLand = false;
						break;
				}
			}

			if (!berechnungLand)
			{
				//Prüfen,ob die Tage vor der Stichtagsgrenze liegen
				//Wenn ja dann die umgekehrte Anzahl der Tage (alt Tage)
				//auf der alten Basis berechnen.
				bool ov = mahnstufe == 2;
				// Level 2 uses the OV boundary and rates.
				DateTime altGrenze=ov ? altbisOV : altbis;
				int maxTage = altGrenze.Subtract(start).Days;
				// When the old-rate boundary lies after the start, the days up to the boundary use
				// the old rate and the remaining days use the current rate. Example: start 100
				// days ago with the boundary 40 days after start gives 60 days new plus 40 days
				// old, each as rest * rate * days / 365.
				if (maxTage>0) //Grenze liegt im Zeitbereich
				{
					tage-=maxTage;
				}
				else 
				{
					maxTage=0;
				}
				zinsen=(decimal)((double) rest*Zinssatz(false,ov)*tage/365+(double) rest*Zinssatz(true,ov)*maxTage/365);
			}

			return Objekt.MoneyFormat(zinsen);
		}

		private double Zinssatz(bool alt, bool ov)
		{
			const string PCL = "NS ST NW MV HE BR TH";

			// Listed lands, when örf is set, get a fixed 12% instead of the configured rates.
			if (örf && PCL.IndexOf(land) >= 0)
			{
				return 0.12; // mindestsatz für pcl+he
			}

			if (!alt)
			{
				return ov? zinssatzOV:zinssatz;
			}
			
			return ov? zinssatzaltOV:zinssatzalt;
		}


		/// <summary>
		/// Statische Methode für GBZinssatz (bank)
		/// </summary>
		private static double GBZinssatz(bool alt,bool ov)
		{
			// Settings hold percentages; dividing by 100 turns them into the fractions used in the
			// interest formula.
			float retzinssatz;
			if (alt)
				retzinssatz = (ov ? GEObüroMain.GBEinstellungen.VerzugszinsenAltOV : GEObüroMain.GBEinstellungen.VerzugszinsenAlt) / 100f;
			else
				retzinssatz = (ov ? GEObüroMain.GBEinstellungen.VerzugszinsenOV : GEObüroMain.GBEinstellungen.Verzugszinsen) / 100f;

			return retzinssatz; 
		}

        private string ZinsSatz(Objekt.ObjektSymbol s)
		{
			bool proTag=false;
			int mahnstufe=1;

			if (s.ParameterDefined(0)) 
				proTag =((string) s.GetParameter(0))=="m";
			if (s.ParameterDefined(1)) 
				mahnstufe =(int) s.GetParameter(1);

			// Prints the current, non-old rate as a percentage with two decimals. Example: 0.0812
			// gives "8.12", or "0.68" with "m".
			double zins=100*Zinssatz(false,mahnstufe==2);
			
			if (proTag) zins=zins/12.0;
			return zins.ToString("f2");
		}
	}
}
