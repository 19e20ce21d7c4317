/*
 * Collects the options of one billing run and the ledger bookings it produces. Values are either
 * set directly through the properties or, once LeseBuchungsFile has read a key=value file into
 * VariablenHash and switched on file mode, loaded on demand by the getters and kept in their
 * backing fields. LeseBuchungen turns the tab-joined "buchung" entries into bookings by looking
 * each revenue kind up in the erlösarten table. AddBuchung merges bookings that share kind,
 * account, rate and VAT flag. SetERechnungFields copies e-invoice values into the XRechnung
 * properties.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using s2industries.ZUGFeRD;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace VELVORA.GEObüro.Data
{
	public class RechnungsOptionenBase : IRechnungsOptionen
	{
		public bool AlteVersion { get; protected set; } = true;

		public int RechnungsdatenID { get; } = -1;

		/// <summary>
		/// Keys are the lowercased, trimmed names from the file; a key that appears on several
		/// lines holds all its values joined with tabs.
		/// </summary>
		public Hashtable VariablenHash { get; } = new Hashtable();

        /// <summary>
        /// AddBuchung and the Replace methods cast every entry to Buchung, so an entry of another
        /// ISchriftverkehrsBuchung type throws InvalidCastException there.
        /// </summary>
        public List<ISchriftverkehrsBuchung> Buchungen { get; } = new List<ISchriftverkehrsBuchung>();

        /// <summary>
        /// Set only by LeseBuchungsFile; while it is false the getters below never read
        /// VariablenHash and just return their backing fields.
        /// </summary>
        protected bool dateiOptionen;
        protected bool voransicht;
        private bool örf;
        private bool ustAlt;
        private bool istVzaNetto;
        private string rechnungsartName;
        private string koLand;
        private string koDatum;
        private string zählerAnteil;
        private string nennerAnteil;
        private string rechnungsnummer;
        private string formular;
        private string vza;
        private readonly IRechnungsOptionenKonfiguration einstellungen;
        /// <summary>
        /// Rows are read by position: column 0 is the revenue kind id, column 1 its account and
        /// column 2 the booking code, plus a "geokonto" column for Select. This class never assigns
        /// it, so it must hold a value (for example from an Init override) before LeseBuchungen
        /// runs.
        /// </summary>
        protected Lazy<DataTable> erlösarten;
        /// <summary>
        /// Searched by its "GUID" column; the account sits in the "#Konto" column.
        /// </summary>
        protected Lazy<DataTable> erlösKontoTable;
        /// <summary>
        /// In file mode the getters treat int.MinValue, -1, null and the MinValue defaults in these
        /// fields as not yet loaded, replace them once from VariablenHash and then keep the loaded
        /// value.
        /// </summary>
        private int adressID = int.MinValue;
        private int ansatz = int.MinValue;
        private int auftragsID = -1;
        private int abschnittVon = -1;
        private int abschnittBis = -1;
        private double ustSatz = double.MinValue;
        private DateTime rechnungsDatum = DateTime.MinValue;
        private DateTime abrechnenVon = new DateTime(1900, 1, 1);
        /// <summary>
        /// Today's date doubles as the not-loaded marker for AbrechnenDatumBis.
        /// </summary>
        private DateTime abrechnenBis = DateTime.Today;

        /// <summary>
        /// Providers are wrapped in Lazy, so each is only created at its first date lookup; the key
        /// used is einstellungen.Leistungsdatum.
        /// </summary>
        protected Dictionary<LeistungsdatumSource, Lazy<ILeistungsdatumProvider>> leistungsdatumDict = new Dictionary<LeistungsdatumSource, Lazy<ILeistungsdatumProvider>>();

        /// <summary>
        /// Options without a stored record: RechnungsdatenID stays -1 and AlteVersion is true.
        /// </summary>
        protected RechnungsOptionenBase(IRechnungsOptionenKonfiguration einstellungen)
		{
			this.einstellungen = einstellungen;
			this.AlteVersion = true;
            AuftragsartErlöskonto = -1;
            // Init runs after the fields above are set, so an override can change
            // AuftragsartErlöskonto; as a virtual call from a base constructor it runs before the
            // derived constructor's own body.
            this.Init();
        }

		/// <summary>
		/// Options tied to a stored record id; AlteVersion is false here.
		/// </summary>
		protected RechnungsOptionenBase(IRechnungsOptionenKonfiguration einstellungen, int rechnungsdatenID)
		{
			this.einstellungen = einstellungen;
			this.RechnungsdatenID = rechnungsdatenID;
			this.AlteVersion = false;
            AuftragsartErlöskonto = -1;
            this.Init();
        }

		protected virtual void Init()
        {

        }

        public void SetERechnungFields(IERechnungFields eRechnungFields)
        {
            ERechnungFields = eRechnungFields;

            // GetBt reads a value by its XRechnung business term number taken from the enum; the
            // payment terms text is read twice, into XRechnungZahlungsbedingungen and
            // ERechnungZahlungsbedingung.
            XRechnungAbrechnungszeitraumVon = eRechnungFields.GetBt<DateTime?>((int)FirmenkundenbezogeneDefines.XRechnungBT.AbrechnungszeitraumVon);
            XRechnungAbrechnungszeitraumBis = eRechnungFields.GetBt<DateTime?>((int)FirmenkundenbezogeneDefines.XRechnungBT.AbrechnungszeitraumBis);
            XRechnungProjektnummer = eRechnungFields.BT11_Projektnummer;
            XRechnungProjektname = eRechnungFields.BT11_Projektname;
            XRechnungGeschäftsnummer = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.HandlingCode);
            XRechnungBemerkung = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.FreierText);
            XRechnungZahlungsbedingungen = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.ZahlungsbedingungenText);
            XRechnungVerwendungszweck = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.Verwendungszweck);
            XRechnungVergabenummer = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.Vergabenummer);
            XRechnungBestellnummer = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.BestellnummerBestellungReferenz);
            XRechnungBemerkungsart = eRechnungFields.GetBt<XRechnungBemerkungsart>((int)FirmenkundenbezogeneDefines.XRechnungBT.FreierTextBezeichnung);
            XRechnungVertragsnummer = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.VertragskennungVertragBezug);
            XRechnungAuftragsnummer = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.AuftragskennungVertrieb);
            ERechnungFormat = eRechnungFields.BuyerXRechnungAusgabeFormat;
            ERechnungZahlungsbedingung = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.ZahlungsbedingungenText);
            XRechnungLieferinfoName = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferAnsprechpartner);
            XRechnungLieferinfoKennungOrt = eRechnungFields.BT71_LieferinfoKennungOrt;
            XRechnungLieferinfoKennungOrtID = eRechnungFields.BT71_LieferinfoKennungOrtID;
            XRechnungLieferinfoStraßeHausnummer = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferstraßeHausnummer);
            XRechnungLieferinfoPlz = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferPlz);
            XRechnungLieferinfoOrt = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferOrt0);
            XRechnungLieferinfoLand = eRechnungFields.GetBt<CountryCodes?>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferLaendercode);
            XRechnungLieferinfoAdressZusatz1 = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferAdressenZusatz);
            XRechnungLieferinfoAdressZusatz2 = eRechnungFields.GetBt<string>((int)FirmenkundenbezogeneDefines.XRechnungBT.LieferAdressenZusatz2);
        }

        public int[] AbzurechnendeNebenkostenIDs { get; set; }
		public int[] AbzurechnendeTagezeilenIDs { get; set; }
        public bool ÜberZwischenempfänger { get; set; }

        public int AdressID
		{
			get
			{
				// A missing "adresse" key throws at ToString, and non-numeric text throws in
				// Convert.ToInt32.
				if (dateiOptionen && adressID == int.MinValue)
				{
					adressID = Convert.ToInt32(VariablenHash["adresse"].ToString());
				}
				return this.adressID;
			}
			set
			{
				this.adressID = value;
			}
		}

		public int AbschnittVon
		{
			get
			{
				if (dateiOptionen && abschnittVon == -1)
				{
					// Convert.ToInt32(null) gives 0, so a missing "abschnitt" yields 0 instead of
					// failing; a stored -1 is read again on every access.
					abschnittVon = Convert.ToInt32(VariablenHash["abschnitt"]);
				}
				return this.abschnittVon;
			}
			set
			{
				this.abschnittVon = value;
			}
		}

		public int AbschnittBis
		{
			get
			{
				if (dateiOptionen && abschnittBis == -1)
				{
					abschnittBis = Convert.ToInt32(VariablenHash["abschnittbis"]);
				}
				return this.abschnittBis;
			}
			set
			{
				this.abschnittBis = value;
			}
		}

        public int AuftragsartErlöskonto { get; set; }


        public int AuftragID
		{
			get
			{
				if (dateiOptionen && auftragsID == -1)
				{
					// A missing "auftrag" key throws at ToString.
					auftragsID = Convert.ToInt32(VariablenHash["auftrag"].ToString());
				}
				return this.auftragsID;
			}
			set
			{
				this.auftragsID = value;
			}
		}

		public DateTime AbrechnenDatumVon
		{
			get
			{
                // Parsed again on every read, with no caching; a missing or unparsable "abrechvon"
                // leaves the earlier value in place.
                if (dateiOptionen && VariablenHash.Contains("abrechvon") && DateTime.TryParse(VariablenHash["abrechvon"].ToString(), Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out DateTime parsedDate))
                {
                    abrechnenVon = parsedDate;
                }
				return abrechnenVon;
			}
		}

		public DateTime AbrechnenDatumBis
		{
			get
			{
				// Loads only while the field still equals today's date; Convert.ToDateTime with
				// the current culture throws on text that does not parse.
				if (dateiOptionen && abrechnenBis == DateTime.Today && VariablenHash.Contains("abrechbis"))
				{
					abrechnenBis = Convert.ToDateTime(VariablenHash["abrechbis"], Thread.CurrentThread.CurrentCulture);
				}
				return this.abrechnenBis;
			}
			set
			{
				this.abrechnenBis = value;
			}
		}

		public bool IstVzaNetto
		{
			get
			{
				// Read again on each access in file mode, so a value given to the setter is
				// replaced; only "J" or "j" gives true, and a missing key throws.
				if (dateiOptionen)
				{
					istVzaNetto = VariablenHash["ist_vza_netto"].ToString().ToUpper() == "J";
				}
				return istVzaNetto;
			}
			set
			{
				this.istVzaNetto = value;
			}
		}

		public string Vza
		{
			get
			{
				if (dateiOptionen && vza == null)
				{
					// A missing key gives null, so the lookup is repeated on the next access.
					vza = (string)VariablenHash["vza"];
				}
				return vza;
			}
			set
			{
				this.vza = value;
			}
		}

		public DateTime RechnungsDatum
		{
			get
			{
				if (dateiOptionen && rechnungsDatum == DateTime.MinValue)
				{
					// Goes through the RechnungsDatumString setter, which parses with the current
					// culture; a missing "rechdat" makes DateTime.Parse throw.
					RechnungsDatumString = (string)VariablenHash["rechdat"];
				}
				return this.rechnungsDatum;
			}
			set
			{
				this.rechnungsDatum = value;
			}
		}

        public string RechnungsDatumString
        {
            // Reads through RechnungsDatum, so it triggers the file load too.
            get { return RechnungsDatum.ToShortDateString(); }
            set { rechnungsDatum = DateTime.Parse(value, Thread.CurrentThread.CurrentCulture); }
        }

        public DateTime? Leistungsdatum
		{
			get
            {
                // Computed on every access and never cached.
                return GetLeistungsdatumFromProvider(leistungsdatumDict, Rechnungsart, AuftragID, einstellungen);
            }
        }

        /// <summary>
        /// Only Nebenrechnung, Abschlagsrechnung and Schlußrechnung have a service date; every other kind
        /// gives null. The configured LeistungsdatumSource must be in the dictionary, or the lookup
        /// throws. The time part is cut off.
        /// </summary>
        public static DateTime? GetLeistungsdatumFromProvider(Dictionary<LeistungsdatumSource, System.Lazy<ILeistungsdatumProvider>> leistungsdatumDict, RechnungsArten rechnungsart, int auftragID, IRechnungsOptionenKonfiguration einstellungen)
        {
            switch (rechnungsart)
            {
                case RechnungsArten.Nebenrechnung:
                case RechnungsArten.Abschlagsrechnung:
                case RechnungsArten.Schlußrechnung:
                    // The provider result is cut to its date; auftragID comes from AuftragID,
                    // which may itself load from the file.
                    return leistungsdatumDict[einstellungen.Leistungsdatum].Value.GetDateFrom(auftragID, -1).Date;
            }

            return null;
        }

        public string LeistungsdatumString
        {
            // Empty text for kinds that have no service date.
            get { return Leistungsdatum?.ToShortDateString() ?? string.Empty; }
        }

        public string XRechnungAbrechnungszeitraumVonString
        {
            // Null when no billing period start has been set.
            get { return XRechnungAbrechnungszeitraumVon?.ToShortDateString(); }
        }

        public string XRechnungAbrechnungszeitraumBisString
        {
            get { return XRechnungAbrechnungszeitraumBis?.ToShortDateString(); }
        }

        public decimal VuInfoBetrag { get; set; } = 0.0M;

        public string ZählerAnteil
		{
			get
			{
				if (dateiOptionen && zählerAnteil == null)
				{
					zählerAnteil = (string)VariablenHash["anteil_zaehler"];
				}
				return this.zählerAnteil;
			}
			set
			{
				this.zählerAnteil = value;
			}
		}

		public string NennerAnteil
		{
			get
			{
				if (dateiOptionen && nennerAnteil == null)
				{
					nennerAnteil = (string)VariablenHash["anteil_nenner"];
				}
				return this.nennerAnteil;
			}
			set
			{
				this.nennerAnteil = value;
			}
		}

        public string KoDatumGesetz { get; set; }
        public string KoGVBLDatum { get; set; }

		public string KoDatum
		{
			get
			{
				if (dateiOptionen && koDatum == null)
				{
					// "ko" holds the country in its first two characters and the date from index
					// 3; the character at index 2 is skipped. Example: "ab-xyz" gives KoLand "ab"
					// and KoDatum "xyz"; text shorter than three characters throws.
					koDatum = ((string)VariablenHash["ko"]).Substring(3);
				}
				return this.koDatum;
			}
			set
			{
				this.koDatum = value;
			}
		}

		public string KoLand
		{
			get
			{
				if (dateiOptionen && koLand == null)
				{
					koLand = ((string)VariablenHash["ko"]).Substring(0, 2);
				}
				return this.koLand;
			}
			set
			{
				this.koLand = value;
			}
		}

		public string RechnungsartName
		{
			get
			{
				if (dateiOptionen && rechnungsartName == null)
				{
					rechnungsartName = (string)VariablenHash["art"];
				}
				return this.rechnungsartName;
			}
			set
			{
				this.rechnungsartName = value;
			}
		}

		public double UstSatz
		{
			get
			{
				if (dateiOptionen && ustSatz == double.MinValue)
				{
					string str = VariablenHash["ustsatz"].ToString();
					// The file stores the rate scaled by 10000: "1900" gives 0.0001 × 1900 = 0.19.
					ustSatz = 0.0001 * Convert.ToDouble(str);
				}
				return this.ustSatz;
			}
			set
			{
				this.ustSatz = value;
			}
		}

		public double UstSatzVerringert { get; set; }

		public string Angebotsnummer { get; set; }
		public string Rechnungsnummer
		{
			get
			{
				// A missing "rechnr" leaves the field null instead of throwing.
				if (dateiOptionen && rechnungsnummer == null && VariablenHash.Contains("rechnr"))
				{
					rechnungsnummer = (string)VariablenHash["rechnr"];
				}
				return this.rechnungsnummer;
			}
			set
			{
				this.rechnungsnummer = value;
			}
		}

		public RechnungsArten Rechnungsart { get; set; }

		public bool Voransicht
		{
			get
			{
				// Read again on each access when the key exists; only an upper-case "J" counts,
				// unlike UstAlt.
				if (dateiOptionen && VariablenHash.Contains("voransicht"))
				{
					voransicht = VariablenHash["voransicht"].ToString() == "J";
				}
				return this.voransicht;
			}
			set
			{
				this.voransicht = value;
			}
		}

		public bool ÖRF
		{
			get
			{
				if (dateiOptionen && VariablenHash.Contains("örf"))
				{
					örf = VariablenHash["örf"].ToString() == "J";
				}
				return this.örf;
			}
			set
			{
				this.örf = value;
			}
		}

		public string Formular
		{
			get
			{
				if (dateiOptionen && formular == null)
				{
					// A missing "formular" key throws at ToString.
					formular = VariablenHash["formular"].ToString();
				}
				return this.formular;
			}
			set
			{
				this.formular = value;
			}
		}

		public bool UstAlt
		{
			get
			{
				if (dateiOptionen)
				{
					// Lowercased before the comparison, so "J" and "j" both give true; read again
					// on every access and throws if the key is missing.
					ustAlt = VariablenHash["ust_alt"].ToString().ToLower() == "j";
				}
				return this.ustAlt;
			}
			set
			{
				this.ustAlt = value;
			}
		}

		public int Ansatz
		{
			get
			{
				if (dateiOptionen && ansatz == int.MinValue)
				{
					// A missing "ansatz" gives 0 through Convert.ToInt32(null).
					ansatz = Convert.ToInt32(VariablenHash["ansatz"]);
				}
				return this.ansatz;
			}
			set
			{
				this.ansatz = value;
			}
		}

		public string Ansatzname { get; set; }
		public string Buchzeichen { get; set; }
		public string XRechnungVergabenummer { get; set; }
		public string XRechnungBestellnummer { get; set; }
		public string XRechnungGeschäftsnummer { get; set; }
		public string XRechnungBemerkung { get; set; }
		public string XRechnungZahlungsbedingungen { get; set; }
		public string XRechnungVerwendungszweck { get; set; }
		public XRechnungBemerkungsart XRechnungBemerkungsart { get; set; }
		public string XRechnungLieferinfoName { get; set; }
		public GlobalIDSchemeIdentifiers? XRechnungLieferinfoKennungOrt { get; set; }
		public string XRechnungLieferinfoKennungOrtID { get; set; }
		public string XRechnungLieferinfoStraßeHausnummer { get; set; }
		public string XRechnungLieferinfoPlz { get; set; }
		public string XRechnungLieferinfoOrt { get; set; }
		public CountryCodes? XRechnungLieferinfoLand { get; set; }
		public string XRechnungLieferinfoAdressZusatz1 { get; set; }
		public string XRechnungLieferinfoAdressZusatz2 { get; set; }
		public AusgabeFormat? ERechnungFormat { get; set; }

        public string GetERechnungFormatString()
        {
            if (!ERechnungFormat.HasValue) return string.Empty;

            // Gives whatever text the converter registered for AusgabeFormat produces for the
            // chosen value.
            return TypeDescriptor.GetConverter(typeof(AusgabeFormat)).ConvertToString(ERechnungFormat);
        }

        public string ERechnungZahlungsbedingung { get; set; }
		public string XRechnungVertragsnummer { get; set; }
        public string XRechnungAuftragsnummer { get; set; }
		public string XRechnungProjektnummer { get; set; }
		public string XRechnungProjektname { get; set; }

		public DateTime? XRechnungAbrechnungszeitraumVon { get; set; }
		public DateTime? XRechnungAbrechnungszeitraumBis { get; set; }
		public IERechnungFields ERechnungFields { get; private set; }

		/// <summary>
		/// Merges into an existing booking when kind, account, rate and VAT flag all match.
		/// Example: (100, 19, 5, Erlös, true) and then (50, 19, 5, Erlös, true) leave one booking
		/// of 150. Rates are compared as doubles, so 19 and 19.0000001 stay separate.
		/// </summary>
		public void AddBuchung(decimal betrag, double ustsatz, int konto, BuchungsArt_V2 buchungsart, bool ustPflichtig)
		{
			bool gefunden = false;
            foreach (Buchung buchung in this.Buchungen)
            {
                if ((buchung.Buchungsart == buchungsart) && (buchung.KontoID == konto) && (buchung.UstSatz == ustsatz) && (buchung.UstPfllichtig == ustPflichtig))
                {
                    buchung.Betrag += betrag;
                    gefunden = true;
                    break;
                }

            }

			if (!gefunden)
			{
				Buchung Buch = new Buchung(betrag, ustsatz, konto, buchungsart, ustPflichtig);
				Buchungen.Add(Buch);
			}
		}

		public void AddBuchungErlösKonto(decimal betrag, double ustsatz, Guid erlösKontoGuid, BuchungsArt_V2 buchungsart, bool ustPflichtig, int? modulKonto, Lazy<string> fehlerMeldungKeinKonto)
        {
			// The account is resolved in steps: the "#Konto" of the GUID's row, else modulKonto,
			// else AuftragsartErlöskonto for revenue and credited kinds, else -1.
			var kontoRow = this.GetKontoRow(erlösKontoGuid);
			var artikelKonto = this.GetArtikelKonto(kontoRow, modulKonto);
			var kontoId = this.GetKontoId(artikelKonto, buchungsart);
			if (kontoId > -1)
			{
				// In preview the booking is stored with account -1; amounts of zero are dropped.
				var usedKontoId = this.voransicht ? -1 : kontoId;
				if (betrag != 0M)
                {
                    AddBuchung(betrag, ustsatz, usedKontoId, buchungsart, ustPflichtig);
				}
			}
			else if ((buchungsart != BuchungsArt_V2.Abschlag_angerechnet) && (buchungsart != BuchungsArt_V2.Abschlag_angerechnet_netto) && (buchungsart != BuchungsArt_V2.Umsatzsteuer_angerechnet))
			{
				throw new ApplicationException(fehlerMeldungKeinKonto.Value);
			}
		}

		/// <summary>
		/// Adds missing keys so later reads find them; the default "-1,0" is one entry of revenue
		/// kind -1 with amount 0 in the format LeseBuchungen parses.
		/// </summary>
		public void CheckRechnungsVariablen()
		{
			if (!this.VariablenHash.Contains("buchung"))
			{
				this.VariablenHash.Add("buchung", "-1,0");
			}
			foreach (string str in new string[]
			{
				"auszuege_brutto",
				"auszuege_netto",
				"auszuege_ust",
				"uebernahmegeb",
				"uebernahmeinfo"
			})
			{
				if (!this.VariablenHash.Contains(str))
				{
					this.VariablenHash.Add(str, string.Empty);
				}
			}
		}

		/// <summary>
		/// Gives null for an empty Guid, for a Guid with no row, and for a "#Konto" that is not an
		/// int.
		/// </summary>
		public int? GetBuchungskonto(Guid ErlöskontoId)
		{
			if (ErlöskontoId == Guid.Empty)
			{
				return null;
			}
			var kontoRow = this.GetKontoRow(ErlöskontoId);
			return kontoRow?["#Konto"] as int?;
		}

		public void LeseBuchungen(int auftragsartID)
		{
			// Splits on tabs, the separator LeseBuchungsFile uses to join repeated "buchung"
			// lines.
			var data = ((string)this.VariablenHash["buchung"]).Split(new char[] { '\t' });
			this.LeseBuchungen(data, auftragsartID);
		}

		public void LeseBuchungen(string[] buch, int auftragsartID)
		{
			object modulKornto = null;
			// The special account only counts when exactly one row has geokonto -2 and its account
			// column is not null; the same rule holds for -9 below.
			var rows = this.erlösarten.Value.Select("geokonto=-2");
			if (rows.Length == 1 && !rows[0].IsNull(1))
			{
				modulKornto = rows[0][1];
			}

			object steuerfreiKonto = null;
			rows = this.erlösarten.Value.Select("geokonto=-9");
			if (rows.Length == 1 && !rows[0].IsNull(1))
			{
				steuerfreiKonto = rows[0][1];
			}

			foreach (var s in buch)
			{
				// Each entry is "kind,amount" with an optional "EUR", parsed with the invariant
				// culture: "3,12.50EUR" gives kind 3 and amount 12.50. A decimal comma would split
				// the entry, and parts after the second are ignored.
				var vb = s.Split(new char[] { ',' });
				var geoErlösart = Convert.ToInt32(vb[0]);
				var betrag = decimal.Parse(vb[1].Replace("EUR", string.Empty), CultureInfo.InvariantCulture);
				object konto = null;
				BuchungsArt_V2 buchungsArt = BuchungsArt_V2.Invalid;
				// With country "HO" the kind starts as revenue, so a kind that has no row is
				// booked as revenue instead of failing.
				if (this.KoLand.ToUpper() == "HO")
				{
					buchungsArt = BuchungsArt_V2.Erlös;
				}

				// The rate is passed on in percent: UstSatz 0.19 gives 19.
				var ausweisUmsatzsteuer = this.UstSatz * 100d;
				var zeilenUstPflichtig = false;

				foreach (DataRow dataRow in this.erlösarten.Value.Rows)
				{
					// object.Equals against a boxed int only matches when column 0 holds Int32
					// values; the first matching row is used.
					if (dataRow[0].Equals(geoErlösart))
					{
						if (!dataRow.IsNull(1))
						{
							konto = dataRow[1];
						}
						// ERL, AUSP and VAN mark the line as VAT-liable; ERLF, AUSF, VNAN and MAHN
						// set its rate to 0; UST, NUST and VUST keep the run's rate without the
						// liable flag.
						switch ((string)dataRow[2])
						{
							case ("ERL"):
							{
									buchungsArt = BuchungsArt_V2.Erlös;
									if (ausweisUmsatzsteuer == 0 && steuerfreiKonto != null) // sonderfall: da die Steuern dem Kunden rückerstattet werden, werden die Erlöse auf Steuerkonto verbucht 
									{
										konto = steuerfreiKonto;
									}
									zeilenUstPflichtig = true;
									break;
							}
							case ("ERLF"):
							{
									buchungsArt = BuchungsArt_V2.Erlös;
									ausweisUmsatzsteuer = 0d;
									break;
							}
							case ("AUSP"):
							{
									buchungsArt = BuchungsArt_V2.Auslagen;
									zeilenUstPflichtig = true;
									break;
							}
							case ("AUSF"):
							{
									buchungsArt = BuchungsArt_V2.Auslagen;
									ausweisUmsatzsteuer = 0d;
									break;
							}
							case ("VNAN"):
                            {
									buchungsArt = BuchungsArt_V2.Abschlag_angerechnet_netto;
									ausweisUmsatzsteuer = 0d;
									break;
							}
							case ("UST"):
							{
									buchungsArt = BuchungsArt_V2.Umsatzsteuer;
									break;
							}
							case ("NUST"):
							{
									buchungsArt = BuchungsArt_V2.Umsatzsteuer_nachgefordert;
									break;
							}
							case ("VUST"):
							{
									buchungsArt = BuchungsArt_V2.Umsatzsteuer_angerechnet;
									break;
							}
							case ("VAN"):
							{
									buchungsArt = BuchungsArt_V2.Abschlag_angerechnet;
									zeilenUstPflichtig = true;
									break;
							}
							case ("MAHN"):
                            {
									buchungsArt = BuchungsArt_V2.Mahngebühren;
									ausweisUmsatzsteuer = 0d;
									break;
							}
							default:
							{
								throw new ApplicationException("ungültige Buchungsart in GBErlösart: " + dataRow[2]);
							}
						}
						break;
					}
				}

				// A kind still at the enum's zero value after the lookup stops the whole read with
				// an error naming the revenue kind.
				if (buchungsArt == 0)
				{
					throw new ApplicationException(string.Format("Erlösgruppe {0} ist nicht definiert !", geoErlösart));
				}
				// Modulkonto für spezielle Belegung verwenden 
				if ((this.Rechnungsart == RechnungsArten.Abschlagsrechnung) && (buchungsArt == BuchungsArt_V2.Erlös) && (modulKornto != null))
				{
					konto = modulKornto;
					geoErlösart = -2;
				}
				// ein Erlöskonto ohne Eintrag
				if (konto == null)
				{
					konto = -1;
				}
				// The unboxing cast requires the account column to hold Int32 values, or it throws
				// InvalidCastException.
				this.AddBuchung(betrag, ausweisUmsatzsteuer, (int)konto, buchungsArt, zeilenUstPflichtig);
			}
		}

		protected DataRow GetKontoRow(Guid erlösKontoGuid)
		{
			// The Guid is written into the filter text; with several matches the first row wins.
			var erlösKonto = this.erlösKontoTable.Value.Select($"GUID='{erlösKontoGuid}'");
			if (erlösKonto.Length == 0)
			{
				return null;
			}
			return erlösKonto[0];
		}

		protected int? GetArtikelKonto(DataRow row, int? modulKonto)
        {
			// A DBNull or any non-int "#Konto" also falls back to modulKonto.
			if ((row == null) || !(row["#Konto"] is int))
			{
				return modulKonto;
			}

			return (int)row["#Konto"];
		}

		protected int GetKontoId(int? kontoId, BuchungsArt_V2? buchungsart)
        {
            // Example: no account and kind Erlös gives AuftragsartErlöskonto, which is -1 unless
            // changed, so AddBuchungErlösKonto then throws.
            return kontoId
                ?? ((buchungsart == BuchungsArt_V2.Erlös) || IsAngerechnet(buchungsart) ? AuftragsartErlöskonto : -1);
        }

        public void LeseBuchungsFile()
		{
			// Only the table and bookings are cleared; backing fields already loaded or set keep
			// their values, because the getters only load while a field holds its marker.
			VariablenHash.Clear();
            Buchungen.Clear();
            dateiOptionen = true;

			using (var file = new StreamReader(einstellungen.GetFilePathFor("Buchung"), Encoding.Default))
			{
				string line = null;
				while ((line = file.ReadLine()) != null)
				{
					// pos > 0 skips lines without "=" and lines that start with it; the value
					// keeps its spaces.
					var pos = line.IndexOf("=");
					if (pos > 0)
					{
						var key = line.Substring(0, pos).ToLower().Trim();
						var val = line.Substring(pos + 1);
						if (VariablenHash.Contains(key))
						{
							VariablenHash[key] = VariablenHash[key]?.ToString() + "\t" + val;
						}
						else
						{
							VariablenHash.Add(key, val);
						}
					}
				}
			}

			// A missing "art" or any other text throws.
			var rechnungsart = (string)VariablenHash["art"];
			// The comparison is exact and case-sensitive.
			if (rechnungsart == "Angebot")
			{
				Rechnungsart = RechnungsArten.Angebot;
			}
			else if (rechnungsart == "Auftragsbestätigung")
			{
				Rechnungsart = RechnungsArten.Auftragsbestätigung;
			}
			else if (rechnungsart == "Lieferschein")
			{
				Rechnungsart = RechnungsArten.Lieferschein;
			}
			else if (rechnungsart == "Schlußrechnung")
			{
				Rechnungsart = RechnungsArten.Schlußrechnung;
			}
			else if (rechnungsart == "Nebenrechnung")
			{
				Rechnungsart = RechnungsArten.Nebenrechnung;
			}
			else if (rechnungsart == "Abschlagsrechnung")
			{
				Rechnungsart = RechnungsArten.Abschlagsrechnung;
			}
			else if (rechnungsart == "Dokument")
			{
				Rechnungsart = RechnungsArten.Dokument;
			}
			else if (rechnungsart == "Ansatz")
			{
				Rechnungsart = RechnungsArten.Ansatz;
			}
			else
			{
				throw new ApplicationException("ungültige Rechnungsart: " + (string)VariablenHash["art"]);
			}
		}

        /// <summary>
        /// Moves all bookings of the three credited kinds to one account; bookings that now share
        /// their keys are not merged.
        /// </summary>
        public void ReplaceKontenInAbschlägen(int abschlagskontoId)
        {
            foreach (Buchung buchung in this.Buchungen)
            {
                if (this.IsAngerechnet(buchung.Buchungsart))
                {
                    buchung.KontoID = abschlagskontoId;
                }
            }
        }

        /// <summary>
        /// Moves only Erlös bookings to the given account.
        /// </summary>
        public void ReplaceKontoInErlösen(int abschlagskontoId)
        {
            foreach (Buchung buchung in this.Buchungen)
            {
                if (buchung.Buchungsart == BuchungsArt_V2.Erlös)
                {
                    buchung.KontoID = abschlagskontoId;
                }
            }
        }

        protected bool IsAngerechnet(BuchungsArt_V2? buchungsart)
        {
            // Groups the three credited kinds: credited VAT, credited down payment and credited
            // net down payment.
            return (buchungsart == BuchungsArt_V2.Umsatzsteuer_angerechnet) || (buchungsart == BuchungsArt_V2.Abschlag_angerechnet) || (buchungsart == BuchungsArt_V2.Abschlag_angerechnet_netto);
        }
    }
}
