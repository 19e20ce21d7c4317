/*
 * The credit of selected advance and partial invoices against the current invoice is calculated
 * here. beginBerechnung loads the selected rows for the current cost bearer through the
 * repository. VorschussAbschlagFilter then groups those rows into chains of credited invoices. A
 * builder from the factory turns the chains into virtual child calculations, and
 * VorschussBerechnungsBuilder clones the parent for each child. Afterwards the discount total is
 * placed into the Skonto and SkontoUst nodes. The gross-or-net crediting setting and the output
 * format setting decide the amounts and the booking types.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Collection;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using static VELVORA.GEObüro.Parameter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {
	internal class VorschussAbschlagFilter : IVorschussAbschlagFilter
	{
		public Dictionary<VorschussAbschlag, IList<VorschussAbschlag>> Filter(IEnumerable<VorschussAbschlag> rows)
		{
			// Rows credited into a different invoice are dropped. For example, with current
			// invoice 9, a row credited into invoice 7 is removed, while rows that are uncredited
			// or credited into 9 stay.
			var abschlagsListe = rows
				.Where(abschlag => !abschlag.RechnungIdAngerechnetIn.HasValue || abschlag.RechnungIdAngerechnetIn == AbrechnungsartBerechnung.BerechnungsInfo.RechnungsID).ToList();
			var abschlägeZuRechnung = new Dictionary<VorschussAbschlag, IList<VorschussAbschlag>>();

			foreach (var abschlag in abschlagsListe)
			{
				var list = new List<VorschussAbschlag>();
				AddAbschlägeFromRechnung(list, rows, abschlag.RechnungId);
				// Only the first row per invoice id is kept. Rows are ordered newest date first,
				// and on equal dates the higher invoice id comes first.
				var sortierteListeNachRechnungDatum = list
					.GroupBy(x => x.RechnungId)
					.Select(x => x.First())
					.OrderByDescending(x => x.Datum)
					.ThenByDescending(x => x.RechnungId)
					.ToList();
				abschlägeZuRechnung.Add(abschlag, sortierteListeNachRechnungDatum);
			}

			return abschlägeZuRechnung;
		}

		/// <summary>
		/// The walk is depth-first. Rows credited into the given invoice are sorted by date, and
		/// each one's own chain is added before the row itself. Example: A (invoice 1) is credited
		/// into 2 and B (invoice 2) is credited into 3. Starting from 3 finds B, recursion adds A,
		/// and the list ends as [A, B].
		/// </summary>
		private void AddAbschlägeFromRechnung(List<VorschussAbschlag> list, IEnumerable<VorschussAbschlag> rows, int rechnung)
		{
			var secondList = rows.Where(abschlag => abschlag.RechnungIdAngerechnetIn == rechnung).OrderBy(abschlag => abschlag.Datum).ToList();
			secondList.ForEach(abschlag => AddAbschlägeFromRechnung(list, rows, abschlag.RechnungId));
			list.AddRange(secondList);
		}

	}

	/// <summary>
	/// Each child is a clone of the one parent calculation held here.
	/// </summary>
	internal abstract class VorschussBerechnungsBuilder
	{
		private readonly VorschussAbschlagBerechnung berechnung;

		public VorschussBerechnungsBuilder(VorschussAbschlagBerechnung berechnung)
		{
			this.berechnung = berechnung;
		}

		protected void AddToChildList(List<VorschussAbschlagBerechnung> childList, VorschussAbschlag abschlag, decimal netto, decimal ust, decimal ustNormal, decimal ustNormalAlt, decimal ustVerringert, decimal ustVerringertAlt)
		{ 
			AddToChildList(childList, abschlag.Row, netto, ust, ustNormal, ustNormalAlt, ustVerringert, ustVerringertAlt);
		}

		protected internal void AddToChildList(List<VorschussAbschlagBerechnung> childList, DataRow row, decimal netto, decimal ust, decimal ustNormal, decimal ustNormalAlt, decimal ustVerringert, decimal ustVerringertAlt)
		{
			bool AnrechnungBrutto = GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Bruttobetrag;
			// With the separate format, a net-only child is always added. A VAT-only child is
			// added only under gross crediting. Example: net 1000 and VAT 190 under gross
			// crediting give two children, 1000 and 190.
			if ( GEObüroMain.GBEinstellungen.AnrechnungAusgabeFormat == GEObüroEinstellungen.ANRECHNUNGAUSGABEFORMAT.Netto_Ust_getrennt ) {
				var nettoBerechnung = CreateVABerechnung(true, row, netto, netto, decimal.Zero);
				childList.Add(nettoBerechnung);

				if (AnrechnungBrutto) {
					var ustBerechnung = CreateVABerechnung(false, row, ust, decimal.Zero, ust);
					childList.Add(ustBerechnung);
				}
			}
			else {
				// With the combined format there is one child. Under gross crediting its amount is
				// 1190 and both flags are true. Under net crediting its amount is 1000 and both
				// flags are false. Both cases book as Abschlag_angerechnet.
				var konkreterBetrag = AnrechnungBrutto
					? netto + ust
					: netto;

				var brutto = CreateVABerechnung(
					AnrechnungBrutto,
					AnrechnungBrutto,
					row,
					konkreterBetrag,
					netto,
					ust
				);
				childList.Add(brutto);
			}
		}

		private VorschussAbschlagBerechnung CreateVABerechnung(bool netto, DataRow row, decimal betrag, decimal nettoBetrag, decimal ustBetrag)
		{
			// Netto true yields a net-only child (Ust false). Netto false yields a VAT-only child.
			return CreateVABerechnung(netto, !netto, row, betrag, nettoBetrag, ustBetrag);
		}

		private VorschussAbschlagBerechnung CreateVABerechnung(bool netto, bool ust, DataRow row, decimal betrag, decimal nettoBetrag, decimal ustBetrag, float? ustSatz = null, Umsatzsteuer? umsatzsteuer = null)
		{
			// The clone inherits the parent's settings and selection. BerechnungAktiv is cleared,
			// VirtualChildren is nulled so the child holds no children of its own, and Parent is
			// set so isEmpty and fillAusgabeTable can see the parent.
			var vorschussAbschlagBerechnung = (VorschussAbschlagBerechnung) berechnung.Clone();
			vorschussAbschlagBerechnung.Netto = netto;
			vorschussAbschlagBerechnung.Ust = ust;
			vorschussAbschlagBerechnung.Betrag = betrag;
			vorschussAbschlagBerechnung.BetragAufgeteilt = betrag;
			vorschussAbschlagBerechnung.BerechnungAktiv = false;
			vorschussAbschlagBerechnung.VirtualChildren = null;
			vorschussAbschlagBerechnung.Parent = berechnung;
			vorschussAbschlagBerechnung.NettoBetrag = nettoBetrag;
			vorschussAbschlagBerechnung.UstBetrag = ustBetrag;

			if (row != null)
			{
				// These casts need non-null Datum, #Rechnung and UstSatz values in the row, or
				// they throw.
				vorschussAbschlagBerechnung.DatumValue = (DateTime) row["Datum"];
				vorschussAbschlagBerechnung.Datum = vorschussAbschlagBerechnung.DatumValue.Value.ToShortDateString();
				vorschussAbschlagBerechnung.Rechnungsnummer = row["_Nummer"].ToString();
				vorschussAbschlagBerechnung.RechnungsID = (int) row["#Rechnung"];
				vorschussAbschlagBerechnung.UstSatzAuswahl = (float) row["UstSatz"];
				// A DBNull or other non-int value is stored as -1.
				vorschussAbschlagBerechnung.RechnungsIDAngerechnetIn = row["#Rechnung#angerechnet_in"] is int
					? (int) row["#Rechnung#angerechnet_in"]
					: -1;

			}
			// These overrides are applied after the row values, so they take precedence over the
			// row's UstSatz.
			if (ustSatz != null)
			{
				vorschussAbschlagBerechnung.UstSatzAuswahl = ustSatz.Value;
			}
			if (umsatzsteuer != null)
			{
				vorschussAbschlagBerechnung.UstSatz = umsatzsteuer.Value;
			}

			return vorschussAbschlagBerechnung;
		}

	}
}
   
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public class VorschussAbschlagBerechnung : VorschussAbschlagBaseBerechnung, IControlBerechnung
	{
		private readonly AbschlagsBuilderFactory factory;
		private readonly IAbschlagsRepository repository;

		public VorschussAbschlagBerechnung() : base()
		{
			// Both helpers receive this instance. Clone passes the repository's data on to the
			// clone's repository.
			factory = new AbschlagsBuilderFactory(this);
			repository = new AbschlagsRepository(this);
			HtmlAusgabeStartsWithVirtual = true;
		}

		/// <summary>
		/// Ausgewählte Vorschuss/Abschlagsrechnungen, nur wenn hinzugefügt
		/// </summary>
		/// <remarks>
		/// Dictionary&lt;KTID, List&lt;AbschlagsRechnungsIds&gt;&gt;
		/// </remarks>
		[Browsable( false )]
		[DefaultValue( null )]
		public SerializableDictionary<int, List<int>> RechnungsAuswahl { get; set; }

		[XmlIgnore]
		[Browsable( false )]
		public int[] RechnungsIDAuswahl { get { return repository.GetAusgewählteRechnungsIds(); } }

		[XmlIgnore]
		public bool Einzelausgabe { get { return Children != null; } }

		[XmlIgnore]
		[DefaultValue(typeof(float), "0")]
		public float UstSatzAuswahl { get; set; }

		[XmlIgnore]
		[DefaultValue( "" )]
		public string Rechnungsnummer { get; set; }

		[XmlIgnore]
		[DefaultValue( -1 )]
		[Browsable(false)]
		public int RechnungsID { get; set; }
		
        [XmlIgnore]
        [DefaultValue( -1 )]
        [Browsable( false )]
        public int RechnungsIDAngerechnetIn { get; set; }

		[XmlIgnore]
		[DefaultValue( null )]
		public DateTime? DatumValue { get; set; }

		[XmlIgnore]
		[DefaultValue( null )]
		public string Datum { get; set; }

		[XmlIgnore]
		[DefaultValue( true )]
		public bool Netto { get; set; }

		[XmlIgnore]
		[DefaultValue( true )]
		public bool Ust { get; set; }

		#region Skontos
		/// <summary>
		/// Virtueller Knoten, in welchem der H-Anteil der Skontos-Buchung enthalten ist.
		/// </summary>
		[Browsable( false )]
		[InitArtikel( "eac5e655-5b0b-4fff-aec1-0b5997d03aaa" )]
		[OrderArtikel( 10 )]
		public VorschussAbschlagBaseBerechnung Skonto { get; set; }

		/// <summary>
		/// Virtueller Knoten, in welchem der S-Anteil der Skontos-Buchung enthalten ist.
		/// </summary>
		[Browsable( false )]
		[InitArtikel( "6873ca37-c73c-40aa-b65c-de87efad5de1" )]
		[OrderArtikel( 10 )]
		public VorschussAbschlagBaseBerechnung SkontoUst { get; set; }
		#endregion

		#region Skritipten
		private readonly IVorschussAbschlagFilter abschlagsFilter = new VorschussAbschlagFilter();
		#endregion

		protected override void initBerechnungsDefaultWerte()
		{
			base.initBerechnungsDefaultWerte();
			Ust = true;
			Netto = true;
		}

		/// <summary>
		/// Returns the Abschlagskonto of the first calculation whose module has one, skipping the
		/// standard module. Returns null when no module has one.
		/// </summary>
		public int? GetAbschlagskonto()
		{
			var berechnung = BerechnungsInfo.Berechnungen
				// Damit Kostengruppe (root) nicht ausgewählt werden kann, GEO-2267
				.Where(o => o.Abrechnungsmodul.Klassenname != "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul")
				.FirstOrDefault(o => o.Abrechnungsmodul.AbschlagskontoId.HasValue);
			return berechnung?.Abrechnungsmodul.AbschlagskontoId;
		}

		private decimal GetSkontoSumme( IEnumerable<VorschussAbschlag> rows )
		{
			// The sum is negated. Rows with discounts of 20 and 30 give -50.
			return -rows.Sum( row => row.Skonto );
		}

		private float GetUstSatzMax(IEnumerable<VorschussAbschlag> rows)
		{
			// Max throws on an empty sequence, so beginBerechnung calls this only when rows exist.
			return rows.Select(row => row.UstSatz).Max();
		}

		#region Children-Berechnung

		public static GEObüroEinstellungen.ANRECHNUNGAUSGABE GetAnrechnungsAusgabe()
		{
			return GEObüroMain.GBEinstellungen.AnrechnungAusgabe;
		}

		protected override void beginBerechnung()
		{
			base.beginBerechnung();
			bool AnrechnungBrutto = GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Bruttobetrag;
			// Gross crediting selects Verringert and net crediting selects Normal.
			UstSatz = AnrechnungBrutto ? Umsatzsteuer.Verringert : Umsatzsteuer.Normal;

			
			if ( !IsVirtual && BerechnungsInfo.IsKostenträgerAusgewählt() )
			{
				// Skontos auf 0 setzen (dürfen nicht mit Sondervorschlag zugerechnet werden)
				Skonto.ForceBetrag = null;
				// Both discount nodes are cleared before recomputing, so an old forced amount
				// cannot remain if nothing below sets a new one.
				SkontoUst.ForceBetrag = null;

				// erstelle Berechnungen für alle Vorauszahlungsrechnungen
				var virtualChildrenList = new List<VorschussAbschlagBerechnung>();
				var abschlagsRows = repository.GetAusgewählteAbschlagRowsOfCurrentKostenträger();
				var abschlägeZuRechnung = abschlagsFilter.Filter(abschlagsRows);
				var ausgabe = GetAnrechnungsAusgabe();
				// The output setting decides which builder fills the children from the grouped
				// rows.
				factory.GetBuilderBy(ausgabe).Build(virtualChildrenList, abschlägeZuRechnung);

				// The amounts live in the children, so the parent's own net and VAT are zeroed.
				NettoBetrag = decimal.Zero;
				UstBetrag = decimal.Zero;

				// The parent is always marked first. It is also marked last only when no children
				// were built; otherwise the last child gets the Last flag.
				First = true;
				if ( virtualChildrenList.Count > 0 )
				{
					Last = false;
					var list = virtualChildrenList.ToArray();
					setFirstLast(new List<AbrechnungsartBerechnung>(list), setFirst: false, setLast: true);
					VirtualChildren = virtualChildrenList.ToList().ToArray();
				} else
				{
					Last = true;
				}

				// zusätzlichen Skontoabzug (S- & H-Anteil) ermitteln
				bool getrennt = GEObüroMain.GBEinstellungen.AnrechnungAusgabeFormat == GEObüroEinstellungen.ANRECHNUNGAUSGABEFORMAT.Netto_Ust_getrennt;
				// Example: discounts of 20 and 30 with a maximum rate of 19 under gross crediting
				// give -50 and a VAT of -9.50. The separate format forces -50 and -9.50. The
				// combined format forces -59.50 into Skonto and 0 into SkontoUst, which leaves
				// SkontoUst empty.
				decimal skonto = abschlagsRows.Count() == 0 ? decimal.Zero : GetSkontoSumme( abschlagsRows );
				float skontoUstSatz = abschlagsRows.Count() == 0 ? 0f : GetUstSatzMax(abschlagsRows);
				UstSatzAuswahl = skontoUstSatz;
				decimal skontoUst = AnrechnungBrutto ? GetUst(skonto, skontoUstSatz) : decimal.Zero;
				Skonto.NettoBetrag = skonto;
				Skonto.UstBetrag = skontoUst;
				if ( !getrennt ) {
					skonto += skontoUst;
					skontoUst = decimal.Zero;
				}
				Skonto.ForceBetrag = skonto;
				SkontoUst.ForceBetrag = skontoUst;
				Skonto.buchungsartV2 = getrennt ? BuchungsArt_V2.Abschlag_angerechnet_netto : BuchungsArt_V2.Abschlag_angerechnet;
				SkontoUst.buchungsartV2 = BuchungsArt_V2.Umsatzsteuer_angerechnet;
            }
		}

		private decimal GetUst(decimal betrag, float ustsatz)
		{
			// decimal.Round with two digits uses round-half-to-even. Example: 50 × 19 / 100 = 9.5,
			// and a value of 12.345 would become 12.34.
			return decimal.Round(betrag * (decimal)ustsatz / 100, 2);
		}

		protected override bool isEmpty()
		{
			// base.isEmpty is not consulted here. A virtual child with an amount of zero also
			// counts as empty.
			return !repository.ExistDaten() || !repository.ExistDatenForKostenträger()
				|| ( IsVirtual && Betrag == decimal.Zero );
		}

		protected override AbrechnungsartBerechnung getAusgabeBerechnung( Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual )
		{
			// The node itself is returned, never a separate output calculation. It is returned
			// only while AusgabeAktiv is set and the node is either shown in the overview or
			// split.
			return ( ShouldShowInÜbersichtIntern( umsatzsteuer, buchungsart ) || IsAufgeteilt ) && AusgabeAktiv
				? this : null;
		}

		protected override bool ShouldShowInÜbersichtIntern(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
		{
			// As a side effect, UstSatz is set to the requested rate. The node is shown for Normal
			// in every case, and for Keine only under gross crediting.
			UstSatz = umsatzsteuer;
			return umsatzsteuer == Umsatzsteuer.Normal
				   || ( umsatzsteuer == Umsatzsteuer.Keine
						&& GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Bruttobetrag );
		}

		private bool IsUmsatzsteuerBetrag
		{
			get => Ust && !Netto;
		}

		private bool IsNettoBetrag
		{
			get => !Ust && Netto;
		}

		protected override bool ShouldCreateAufteilungsberechnung() {
			return false;
		}

		protected override void addCalculateItem( List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart )
		{
			// The booking type is recomputed from the Netto and Ust flags on every call,
			// overwriting buchungsartV2. BetragAufgeteilt is not touched here because the builder
			// already set it.
			if ( !BuchungAktiv || IsEmptyState )
				return;
			
			buchungsartV2 = GetBuchungsArt();
			var item = createCalculateItem(umsatzsteuer, buchungsartV2, Betrag);
			itemList.Add(item);
		}

        /// <summary>
        /// Ust alone books as Umsatzsteuer_angerechnet, and Netto alone books as
        /// Abschlag_angerechnet_netto. Both flags or neither book as Abschlag_angerechnet.
        /// </summary>
        private BuchungsArt_V2 GetBuchungsArt()
        {
			if (IsUmsatzsteuerBetrag)
			{
				return BuchungsArt_V2.Umsatzsteuer_angerechnet;
			}
			
			if (IsNettoBetrag)
			{
				return BuchungsArt_V2.Abschlag_angerechnet_netto;
			}

			return BuchungsArt_V2.Abschlag_angerechnet;
			
        }

        #endregion

        public override object Clone()
		{
			var clone = (VorschussAbschlagBerechnung) base.Clone();

			// The repository's invoice data is copied so the clone can run its own calculation.
			repository.CopyAbschlägeTo(clone.repository);

			// The clone always gets its own dictionary, even when RechnungsAuswahl is null. Lists
			// are copied per key, and null or empty lists are dropped.
			clone.RechnungsAuswahl = new SerializableDictionary<int, List<int>>();
			if ( RechnungsAuswahl != null ) {
				foreach ( int ktID in RechnungsAuswahl.Keys ) {
					List<int> auswahl = RechnungsAuswahl[ktID];
					if ( auswahl != null && auswahl.Count > 0 ) {
						List<int> auswahlClone = new List<int>();
						auswahlClone.AddRange( auswahl );
						clone.RechnungsAuswahl.Add( ktID, auswahlClone );
					}
				}
			}
			return clone;
		}		

		#region IControlBerechnung Members

		public AbrechnungsartControl CreateControl()
		{
			// The control is built on the repository's invoice table and the current cost bearer
			// id.
			return new VorschussAbschlagControl(repository.RechnungsTable, BerechnungsInfo.KostenträgerID);
		}

		#endregion
	}
}
