/*
 * Wraps one booking row of an incoming invoice and keeps its amounts consistent. Most properties
 * read and write row columns and report each change with its old and new value through
 * OnPropertyChanged. Netto, Ust and Brutto live only in fields and are derived from the stored
 * booking amount when the object is built. Setting Brutto or the tax rate recomputes Netto and Ust
 * from Brutto, and setting Netto recomputes Ust and Brutto. OnPropertyChanged then pushes a
 * changed Brutto into BuchungsBetrag and, for Buchungsart 11, a changed Netto into
 * NebenkostenBetrag. These setters call each other, and the chain ends once a setter meets an
 * unchanged value.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Domain;
using System;
using System.Data;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
	/// <summary>
	/// Repräsentiert eine Eingangsrechnungsposition.
	/// </summary>
	public class EingangsRechnungPosition : DataRowItem, IEingangsRechnungPosition
	{
		/// <summary>
		/// Set while OnBuchungsBetragChanged copies BuchungsBetrag into Brutto, so that the Brutto
		/// notification does not write the same value back into BuchungsBetrag.
		/// </summary>
		private bool blockBuchungsBetragUpdate;
		/// <summary>
		/// Netto, Ust and Brutto are not row columns, so they are gone with the object and the
		/// constructor rebuilds them from BuchungsBetrag.
		/// </summary>
		private decimal netto;
		private decimal ust;
		private decimal brutto;

		public DateTime? Datum
		{
			get
			{
				return GetValue<DateTime?>("Datum");
			}

			set
			{
				// Each setter returns early on an equal value, so no notification is raised and no
				// follow-up recalculation starts; before and after are read back through the
				// getter, so they show the value as stored.
				if (Datum == value)
					return;

				var before = Datum;
				SetValue("Datum", value);
				var after = Datum;
				OnPropertyChanged("Datum", before, after);
			}
		}

		public int? AuftragsId
		{
			get
			{
				return GetValue<int?>("#Auftrag");
			}

			set
			{
				if (AuftragsId == value)
					return;

				var before = AuftragsId;
				SetValue("#Auftrag", value);
				var after = AuftragsId;
				OnPropertyChanged("AuftragsId", before, after);
			}
		}

		public int? NebenkostenArtId
		{
			get
			{
				return GetValue<int?>("#Nebenkostenart");
			}

			set
			{
				if (NebenkostenArtId == value)
					return;

				var before = NebenkostenArtId;
				SetValue("#Nebenkostenart", value);
				var after = NebenkostenArtId;
				OnPropertyChanged("NebenkostenArtId", before, after);
			}
		}

		public int? KontoId
		{
			get
			{
				return GetValue<int?>("#Konto");
			}

			set
			{
				if (KontoId == value)
					return;

				var before = KontoId;
				SetValue("#Konto", value);
				var after = KontoId;
				OnPropertyChanged("KontoId", before, after);
			}
		}

		public int? KostenstelleId
		{
			get
			{
				return GetValue<int?>("#Kostenstelle");
			}

			set
			{
				if (KostenstelleId == value)
					return;

				var before = KostenstelleId;
				SetValue("#Kostenstelle", value);
				var after = KostenstelleId;
				OnPropertyChanged("KostenstelleId", before, after);
			}
		}
		public int? GegenKontoId
		{
			get
			{
				return GetValue<int?>("#Konto#Gegenkonto");
			}

			set
			{
				if (GegenKontoId == value)
					return;

				var before = GegenKontoId;
				SetValue("#Konto#Gegenkonto", value);
				var after = GegenKontoId;
				OnPropertyChanged("GegenKontoId", before, after);
			}
		}

		public int? FirmaId
		{
			get
			{
				return GetValue<int?>("#Firma");
			}

			set
			{
				if (FirmaId == value)
					return;

				var before = FirmaId;
				SetValue("#Firma", value);
				var after = FirmaId;
				OnPropertyChanged("FirmaId", before, after);
			}
		}

		public int? BuchungsArtId
		{
			get
			{
				return GetValue<int?>("#Buchungsart");
			}

			set
			{
				if (BuchungsArtId == value)
					return;

				var before = BuchungsArtId;
				SetValue("#Buchungsart", value);
				var after = BuchungsArtId;
				OnPropertyChanged("BuchungsArtId", before, after);
			}
		}

		public float? UstSatz
		{
			get
			{
				return GetValue<Single?>("UstSatz");
			}
			set
			{
				if (UstSatz == value)
					return;

				// Recomputes from the existing Brutto with the new rate and also reports Brutto
				// and UstSatzIntern, since both can change. Example: Brutto 119 at 19 percent
				// switched to 7 gives Netto 119 / 1.07 = 111.2149, rounded to 111.21, Ust 7.78 and
				// Brutto 118.99.
				var ustSatzBefore = UstSatz;
				var ustSatzIntBefore = UstSatzIntern;
				var bruttoBefore = this.Brutto;
				SetValue("UstSatz", value);
				OnBruttoChanged();
				var bruttoAfter = this.Brutto;
				OnPropertyChanged("Brutto", bruttoBefore, bruttoAfter);
				var ustSatzIntAfter = UstSatzIntern;
				OnPropertyChanged("UstSatzIntern", ustSatzIntBefore, ustSatzIntAfter);
				var ustSatzAfter = UstSatz;
				OnPropertyChanged("UstSatz", ustSatzBefore, ustSatzAfter);

			}
		}

		/// <summary>
		/// A missing rate counts as 0, so Netto then equals Brutto and Ust is 0.
		/// </summary>
		private float UstSatzIntern =>
			UstSatz.GetValueOrDefault();
		

		public decimal NebenkostenBetrag
		{
			get
			{
				return GetValue<decimal>("NebenkostenBetrag");
			}
			set
			{
				if (NebenkostenBetrag == value)
				{
					return;
				}

				var nebenkostenBetragBefore = NebenkostenBetrag;
				// Stored rounded to two places, so reading it back can differ from the assigned
				// value.
				SetValue("NebenkostenBetrag", Round(value));
				var nebenkostenBetragAfter = NebenkostenBetrag;
				OnPropertyChanged("NebenkostenBetrag", nebenkostenBetragBefore, nebenkostenBetragAfter);
			}
		}

		public string NebenkostenText
		{
			get
			{
				return GetValue<string>("NebenkostenText");
			}
			set
			{
				if (NebenkostenText == value)
					return;

				var before = NebenkostenText;
				SetValue("NebenkostenText", value);
				var after = NebenkostenText;
				OnPropertyChanged("NebenkostenText", before, after);
			}
		}

		public decimal Netto
		{
			get
			{
				return netto;
			}
			set
			{
				if (netto == value)
					return;

				var before = Netto;
				netto = value;
				// OnNettoChanged runs before the Netto notification, so Ust and Brutto are already
				// updated when listeners see it.
				OnNettoChanged();
				var after = Netto;
				OnPropertyChanged("Netto", before, after);
			}
		}

		public decimal Ust
		{
			get
			{
				return ust;
			}
			set
			{
				if (ust == value)
					return;
				
				var before = Ust;
				ust = value;
				var after = Ust;
				OnPropertyChanged("Ust", before, after);
			}
		}

		public decimal Brutto
		{
			get
			{
				return brutto;
			}
			set
			{
				if (brutto == value)
					return;

				var before = Brutto;
				brutto = value;
				OnBruttoChanged();
				var after = Brutto;
				OnPropertyChanged("Brutto", before, after);
			}
		}

		public decimal BuchungsBetrag
		{
			get
			{
				// The Betrag column holds the amount with the opposite sign: a BuchungsBetrag of
				// 119 reads Betrag -119, and setting 119.005 stores -119.01.
				return -GetValue<decimal>("Betrag");
			}
			set
			{
				if (BuchungsBetrag == value)
					return;

				var before = BuchungsBetrag;
				SetValue("Betrag", -Round(value));
				// Fills Brutto only while it is still zero; an existing Brutto is kept.
				OnBuchungsBetragChanged();
				var after = BuchungsBetrag;
				OnPropertyChanged("BuchungsBetrag", before, after);
			}
		}

		public string BuchungsText
		{
			get
			{
				return GetValue<string>("Buchungstext");
			}
			set
			{
				if (BuchungsText == value)
					return;

				var before = BuchungsText;
				SetValue("Buchungstext", value);
				OnBuchungsTextChanged();
				var after = BuchungsText;
				OnPropertyChanged("BuchungsText", before, after);
			}
		}

		public int? Belegnr
		{
			get
			{
				return GetValue<int?>("Belegnr");
			}

			set
			{
				if (Belegnr == value)
					return;

				var before = Belegnr;
				SetValue("Belegnr", value);
				var after = Belegnr;
				OnPropertyChanged("Belegnr", before, after);
			}
		}

		public string RechnungsNummer
		{
			get
			{
				return GetValue<string>("Rechnungsnr");
			}

			set
			{
				if (RechnungsNummer == value)
					return;

				var before = RechnungsNummer;
				SetValue("Rechnungsnr", value);
				var after = RechnungsNummer;
				OnPropertyChanged("RechnungsNummer", before, after);
			}
		}

		public bool Buchen
		{
			get
			{
				return GetValue<bool>("buchen");
			}

			set
			{
				if (Buchen == value)
					return;

				var before = Buchen;
				SetValue("buchen", value);
				var after = Buchen;
				OnPropertyChanged("Buchen", before, after);
			}
		}

		public bool? Unverändert
		{
			get
			{
				return GetValue<bool?>("Unverändert");
			}

			set
			{
				if (Unverändert == value)
					return;

				var before = Unverändert;
				SetValue("Unverändert", value);
				var after = Unverändert;
				OnPropertyChanged("Unverändert", before, after);
			}
		}

		public string Validate()
		{
			// Returns the first failing rule as a message, or an empty string when all rules pass.
			// Auftrag and Nebenkostenart must be set together or both left empty, and a tax rate
			// is required.
			if (!AuftragsId.HasValue && NebenkostenArtId.HasValue)
				return "Sie müssen für die Nebenkosten noch einen Auftrag angeben.";
			if (AuftragsId.HasValue && !NebenkostenArtId.HasValue)
				return "Sie müssen für die Nebenkosten noch eine Nebenkostenart angeben.";
			if (!UstSatz.HasValue)
				return "Sie müssen für die Nebenkosten noch einen Ust-Satz angeben.";

			return String.Empty;
		}

		public EingangsRechnungPosition(DataRow row)
			: base(row)
		{
			// Derives Brutto, Netto and Ust from the stored amount, because those fields start at
			// zero in every new object.
			OnBuchungsBetragChanged();
		}

		private void OnBuchungsTextChanged()
		{
			// Copies the booking text only into an empty NebenkostenText, so text entered there is
			// kept.
			if (String.IsNullOrEmpty(NebenkostenText))
				NebenkostenText = BuchungsText;
		}

		private void OnBuchungsBetragChanged()
		{
			// A Brutto of zero means nothing has been derived yet. A Buchungsart of -1 leaves it
			// at zero, while a missing Buchungsart counts as 0 and is filled.
			this.blockBuchungsBetragUpdate = true;
			if (Brutto == Decimal.Zero)
			{
				if (BuchungsArtId.GetValueOrDefault() != -1)
					Brutto = BuchungsBetrag;
			}
			this.blockBuchungsBetragUpdate = false;
		}

		private void OnBruttoChanged()
		{
			// Netto is derived from Brutto, then Brutto is replaced by Netto + Ust. Example:
			// Brutto 10 at 19 percent gives Netto 10 / 1.19 = 8.4034, rounded to 8.40, then Ust
			// 1.596, rounded to 1.60, and Brutto 10.00 again.
			Netto = CalcNetto(Brutto);
			Ust = CalcUst();
			Brutto = Netto + Ust;
		}

		private decimal CalcNetto(decimal value)
		{
			// Divides by rate / 100 + 1; a rate of 19 divides by 1.19.
			return Round(value / (((Decimal)UstSatzIntern) / 100M + Decimal.One));
		}

		private decimal CalcUst()
		{
			return Round(Netto * ((Decimal)UstSatzIntern) / 100M);
		}

		private void OnNettoChanged()
		{
			Ust = CalcUst();
			Brutto = Netto + Ust;

			// Fills an empty NebenkostenBetrag from Netto for Buchungsart 11. If the row was
			// Unchanged before, AcceptChanges keeps this derived value from marking it modified.
			if (NebenkostenBetrag == Decimal.Zero && BuchungsArtId.GetValueOrDefault() == 11)
			{
				var isUnchanged = Row.RowState == DataRowState.Unchanged;
				NebenkostenBetrag = Netto;

				if (isUnchanged)
					Row.AcceptChanges();
			}
		}

		/// <summary>
		/// Rounds to two decimal places with halves away from zero: 2.345 gives 2.35 and -2.345
		/// gives -2.35.
		/// </summary>
		private decimal Round(decimal value) =>
			Math.Round(value, 2, MidpointRounding.AwayFromZero);
		

		public void OnPropertyChanged(string propertyName, object before, object after)
		{
			// For Buchungsart 11, a NebenkostenBetrag that still equalled the old Netto follows
			// the new one; for example, Netto going from 100 to 120 moves NebenkostenBetrag from
			// 100 to 120. A differently entered amount is left alone.
			if(propertyName == "Netto" && before != null && before.Equals(NebenkostenBetrag) && BuchungsArtId.GetValueOrDefault() == 11)
			{
				var unchanged = Row.RowState == DataRowState.Unchanged;
				NebenkostenBetrag = (decimal)after;
				if (unchanged)
					Row.AcceptChanges();
			}
			else if(propertyName == "Brutto" && !blockBuchungsBetragUpdate && 
				(before.Equals(BuchungsBetrag) || BuchungsBetrag == Decimal.Zero))
			{
				// Brutto is copied into BuchungsBetrag when BuchungsBetrag is zero or still
				// matched the old Brutto, unless OnBuchungsBetragChanged is copying the other way.
				BuchungsBetrag = (decimal)after;
			}

			OnPropertyChanged(propertyName);
		}
	}
}
