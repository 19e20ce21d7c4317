/*
 * Turns one calculated item into the values an XRechnung invoice line needs: prices, quantity, tax
 * rate, name, description and the identifiers that nest child lines under their top line. The
 * constructor derives everything once, and the order of its steps matters because later helpers
 * read properties set earlier. Three kinds of calculation are reduced to one unit priced at the
 * booked amount: Abschlag bookings, calculations implementing IIgnoreAnzahlForERechnung, and
 * article calculations priced only by their booked amount.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
using VELVORA.GEObüro.Contracts;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
	public class ERechnungspositionsParameter
	{
		public string Beschreibung { get; private set; } = string.Empty;

		public AbrechnungsartBerechnung Berechnung { get; }

		public decimal Einzelpreis { get; }

		public decimal EinzelpreisRabattiert { get; }

		public decimal ArtikelAnzahl { get; }

		public decimal BerechneterArtikelBetrag { get; }

		public decimal SteuerSatz { get; }

		public string ArtikelName { get; }
		public decimal Buchungsbetrag { get; }
		public bool IsAbschlag { get; }

		public string Ident { get; }
		public string ParentIdent { get; }
		public string Position { get; }
		public string ParentName { get; }
		public bool IsTop { get; }

		ArtikelCalcOperation artikelCalculator = new ArtikelCalcOperation();

		public ERechnungspositionsParameter(
			AbrechnungsartBerechnung.CalculateItem calcItem, 
			GEObüroEinstellungen.ANRECHNUNG anrechnen)
		{
			Berechnung = calcItem.Berechnung;
            bool isAbschlagsbuchung = IsAbschlagsBuchungsart(calcItem);

            Buchungsbetrag = calcItem.Buchungsbetrag;
			// Buchungsbetrag is first the item's booked amount and is then replaced by that amount
			// plus the article's discount booking; GetAnzahl below sees the replaced value.
			var betrage = GetBeträge(Berechnung, isAbschlagsbuchung, Buchungsbetrag);
			Buchungsbetrag = betrage.buchungsbetrag;
			Einzelpreis = betrage.einzelpreis;
			EinzelpreisRabattiert = betrage.einzelpreisRabattiert;
			ArtikelAnzahl = GetAnzahl(Berechnung, isAbschlagsbuchung, Buchungsbetrag);
			BerechneterArtikelBetrag = Berechnung.BuchungsBetrag;
            SteuerSatz = GetSteuersatz(calcItem);
			ArtikelName = GetName(Berechnung);
			// Needs BerechneterArtikelBetrag, which is set above.
			IsAbschlag = isAbschlagsbuchung && !AbschlagAlsEinfachePositionBehandeln(anrechnen);
			ParentName = GetKoName(Berechnung.Owner);
			Beschreibung = GetBeschreibung(isAbschlagsbuchung);
			// IsTop must be set before Ident, ParentIdent and Position, which all branch on it;
			// ParentName likewise feeds Beschreibung.
			IsTop = IsTopBerechnung();
			Ident = GetIdent(calcItem);
			ParentIdent = GetParentIdentOrNull(calcItem);
			Position = GetPosition();
		}

		decimal GetAnzahl(AbrechnungsartBerechnung berechnung,bool isAbschlag, decimal buchungsBetrag)
		{
			// Example: Einzelpreis 0 with BuchungsBetrag 80 gives quantity 1 instead of Anzahl.
			if (IsNebenkostenOrZeiten(berechnung))
			{
				return 1;
			}

			if (VerwendeBuchungsbetrag(berechnung, isAbschlag, buchungsBetrag))
			{
				return 1;
			}

			return Convert.ToDecimal(Berechnung.Anzahl);
		}

		private bool IsNebenkostenOrZeiten(AbrechnungsartBerechnung berechnung)
		{
			return berechnung is IIgnoreAnzahlForERechnung || IsBuchungsbetragCalcedByEinzelpreis(berechnung);
		}

		private bool IsBuchungsbetragCalcedByEinzelpreis(AbrechnungsartBerechnung berechnung)
		{
			// True when there is no unit price but a booked amount exists.
			return berechnung.Einzelpreis == 0 && berechnung.BuchungsBetrag != 0;
		}

		bool IsTopBerechnung()
		{
			return Berechnung.Parent == null;
		}

		string GetPosition()
		{
			if (IsTop == false)
			{
				return null;
			}
			return Berechnung.Position;
		}

		string GetParentIdentOrNull(AbrechnungsartBerechnung.CalculateItem calcItem)
		{
			if (IsTop == false)
			{
				return GetParentIdent(calcItem);
			}
			return null;
		}

		private string GetParentIdent(AbrechnungsartBerechnung.CalculateItem calcItem)
		{
			// Child lines point to their owner's hash code, the same form a top line uses as its
			// own Ident.
			return $"{calcItem.Berechnung.Owner.GetHashCode()}";
		}

		string GetIdent(AbrechnungsartBerechnung.CalculateItem calcItem)
		{
			if (IsTop)
			{
				return GetParentIdent(calcItem);
			}
			else
			{
				// Child Idents combine the calculation's hash code, its tax value and its booking
				// type, so one calculation can yield several lines that differ in tax or booking
				// type.
				return $"{calcItem.Berechnung.GetHashCode()}!{calcItem.Umsatzsteuer}${calcItem.Buchungsart}";
			}
		}

		bool AbschlagAlsEinfachePositionBehandeln(GEObüroEinstellungen.ANRECHNUNG anrechnen)
		{
			// With the Nettobetrag setting and a nonzero calculated amount, an Abschlag booking is
			// output as an ordinary line (IsAbschlag false).
			return anrechnen == GEObüroEinstellungen.ANRECHNUNG.Nettobetrag && BerechneterArtikelBetrag != 0;
		}

		bool IsAbschlagsBuchungsart(AbrechnungsartBerechnung.CalculateItem calcItem)
		{
			return calcItem.Buchungsart == BuchungsArt_V2.Abschlag_angerechnet_netto
				|| calcItem.Buchungsart == BuchungsArt_V2.Abschlag_angerechnet;
		}

		string GetName(AbrechnungsartBerechnung abrechnungsartBerechnung)
		{
			if (abrechnungsartBerechnung is VorschussAbschlagBerechnung abschlag)
			{
				return GetAbschlagName(abschlag);
			}
			else if (IsKoBerechnung(abrechnungsartBerechnung))
			{
				return GetKoName(abrechnungsartBerechnung);
			}
			else
			{
				return abrechnungsartBerechnung.GetAnzeigeNameOrName();
			}
		}

		string GetKoName(AbrechnungsartBerechnung abrechnungsartBerechnung)
		{
			string item = abrechnungsartBerechnung.GetAnzeigeNameOrName();
			
			return $"{abrechnungsartBerechnung.Paragraph} {item}";
		}

		bool IsKoBerechnung(AbrechnungsartBerechnung abrechnungsartBerechnung)
		{
			return abrechnungsartBerechnung is KOBerechnung;
		}

		string GetAbschlagName(VorschussAbschlagBerechnung abschlag)
		{
			return $"Rechnung {abschlag.Rechnungsnummer} vom {abschlag.Datum}";
		}

		string GetBeschreibung(bool isAbschlagsbuchung)
		{
			if (isAbschlagsbuchung)
			{
				// Abschlag lines describe the calculation and non-top KO lines their owner; all
				// others get an empty description.
				return Berechnung.GetAnzeigeNameOrName();
			}
			else if (IsTop == false && IsKoBerechnung(Berechnung))
			{
				return ParentName;
			}
			return string.Empty;
		}

		(decimal einzelpreis, decimal einzelpreisRabattiert, decimal buchungsbetrag) GetBeträge(
			AbrechnungsartBerechnung berechnung,
			bool isAbschlag,
			decimal buchungsBetrag)
		{
			decimal einzelpreis = VerwendeBuchungsbetrag(berechnung, isAbschlag, buchungsBetrag)
				? buchungsBetrag
				: berechnung.Einzelpreis;

			// Only an ArtikelBerechnung with a RabattBerechnung has its own discounted price;
			// otherwise it equals the unit price.
			decimal einzelpreisRabattiert = (berechnung as ArtikelBerechnung)?.RabattBerechnung?.RabattEinzelpreis ?? einzelpreis;
			// A zero unit price falls back to the discounted price, e.g. a computed unit price of
			// 0 and RabattEinzelpreis 45 give 45 for both.
			if (einzelpreis == 0)
			{
				einzelpreis = einzelpreisRabattiert;
			}

			decimal rabattBetrag = (berechnung as ArtikelBerechnung)?.RabattBerechnung?.BuchungsBetrag ?? 0;
			// Example: booked 180 and a discount booking of 20 give 200; without a
			// RabattBerechnung the amount is unchanged.
			decimal buchungsbetrag = buchungsBetrag + rabattBetrag;

			return (einzelpreis, einzelpreisRabattiert, buchungsbetrag);
		}

		private bool VerwendeBuchungsbetrag(AbrechnungsartBerechnung berechnung, bool isAbschlag, decimal buchungsBetrag)
		{
			return isAbschlag
				|| berechnung is ArtikelBerechnung && IsBuchungsbetragCalcedByEinzelpreis(berechnung)
				|| berechnung is IIgnoreAnzahlForERechnung;
		}

		decimal GetSteuersatz(AbrechnungsartBerechnung.CalculateItem calcItem)
		{
			// The rate comes from the item's tax value and the static run setting UstAbrechnung_.
			return Convert.ToDecimal(AbrechnungsartBerechnung.GetSteuersatz(calcItem.Umsatzsteuer, AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_));
		}

		private decimal CalcArtikelBetrag(decimal anzahl, decimal einzelpreis)
		{
			return artikelCalculator.Calculate(anzahl, einzelpreis);
		}
	}
}
