/*
 * Advance and partial-payment invoices are read here as typed rows, and each one's credit becomes
 * a single booking line. VorschussAbschlag wraps one DataRow and reads each column through
 * GetValue. Only AdressId and Auswahl can be written, and both raise change notifications.
 * VorschussAbschlagBaseBerechnung is a calculation node that keeps a separate net and VAT amount.
 * It books its whole Betrag as one item under the booking type in buchungsartV2. The node counts
 * as empty when its parent is virtual or when no nonzero ForceBetrag has been set.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {

	/// <summary>
	/// Keys that start with "#" are read through a separate columnName argument, for example
	/// "#Rechnung" read as RechnungId.
	/// </summary>
	public class VorschussAbschlag : VELVORA.Core.Data.DataRowItem {

		public int? AdressId {
			get { return GetValue<int?>( "#Adresse", columnName: "AdressId" ); }
			set {
				// Returning early on an unchanged value means no row write happens and no
				// PropertyChanged event is raised.
				if ( AdressId == value ) return;
				SetValue( "#Adresse", value, args: "AdressId" );
				OnPropertyChanged(nameof(AdressId));
			}
		}

		public bool? Auswahl {
			get { return GetValue<bool?>( "Auswahl", columnName: "Auswahl" ); }
			set { 
				if ( Auswahl == value ) return;
				SetValue( "Auswahl", value, args: "Auswahl" );
				OnPropertyChanged(nameof(Auswahl));
			}
		}

		public int ID
		{
			get { return GetValue<int>( "ID" ); }
		}
		
		public int VorgangsartId
		{
			get { return GetValue<int>( "#Vorgangsart", columnName: "VorgangsartId" ); }
		}
		
		public DateTime Datum
		{
			get { return GetValue<DateTime>( "Datum" ); }
		}
		
		public DateTime Ende
		{
			get { return GetValue<DateTime>( "Ende" ); }
		}
		
		public int RechnungId  // Hilfsinfo, um zusammenhängende Abschlagsreihenfolgen nach Datum zu sortieren
		{
			get { return GetValue<int>( "#Rechnung", columnName: "RechnungId" ); }
		}
        /// <summary>
        /// Null means the invoice has not yet been credited against any other invoice.
        /// VorschussAbschlagFilter follows this value to build chains of credited invoices.
        /// </summary>
        public int? RechnungIdAngerechnetIn
        {
            get { return GetValue<int?>( "#Rechnung#angerechnet_in", columnName: "RechnungIdAngerechnetIn" ); }
        }
		
		public string RechnungsNummer
		{
			get { return GetValue<string>( "_Nummer" ); }
		}
		
		public string Abschnitt
		{
			get { return GetValue<string>( "Abschnitt" ); }
		}
		
		public bool Stornierung
		{
			get { return GetValue<bool>( "_Stornierung" ); }
		}
		
		public decimal Forderungsbetrag
		{
			get { return GetValue<decimal>( "_Forderungsbetrag" ); }
		}
		
		public decimal Gezahlt
		{
			get { return GetValue<decimal>( "Gezahlt" ); }
		}
		
		public decimal NettoBetrag
		{
			get { return GetValue<decimal>("Nettobetrag"); }
		}

		public decimal Umsatzsteuerbetrag
		{
			get { return GetValue<decimal>("Umsatzsteuerbetrag"); }
		}

		public decimal UmsatzsteuerbetragNormal
		{
			get { return GetValue<decimal>("UmsatzsteuerbetragNormal"); }
		}
		
		public decimal UmsatzsteuerbetragNormalAlt
		{
			get { return GetValue<decimal>("UmsatzsteuerbetragNormalAlt"); }
		}

		public decimal UmsatzsteuerbetragVerringert
		{
			get { return GetValue<decimal>("UmsatzsteuerbetragVerringert"); }
		}

		public decimal UmsatzsteuerbetragVerringertAlt
		{
			get { return GetValue<decimal>("UmsatzsteuerbetragVerringertAlt"); }
		}
		
		public decimal UmsatzsteuerbetragSonstige
		{
			get { return GetValue<decimal>("UmsatzsteuerbetragSonstige"); }
		}
		
		/// <summary>
		/// The gross amount is derived rather than read from a column. For example, net 1000 plus
		/// VAT 190 gives 1190.
		/// </summary>
		public decimal BruttoBetrag
		{
			get { return this.NettoBetrag + this.Umsatzsteuerbetrag; }
		}

		public decimal Skonto
		{
			get { return GetValue<decimal>("Skonto"); }
		}
		
		public float UstSatz
		{
			get { return GetValue<float>("UstSatz"); }
		}
		
		public decimal FehlBetrag
		{
			get { return GetValue<decimal>( "FehlBetrag" ); }
		}
		
		public VorschussAbschlag( System.Data.DataRow row ) : base( row ) 
		{
		}
	}

	/// <summary>
	/// Base-Klasse für Vorschuss-/Abschlagsberechnung (inkl Skonto) (GEO-1163) und Einbeziehung der USt. (GEO-1313).
	/// </summary>
	public class VorschussAbschlagBaseBerechnung : StandardAbrechnungsartBerechnung, INettoUstBetrag
	{

		/// <summary>
		/// This amount is excluded from XML, so it is refilled on every calculation.
		/// initBerechnungsDefaultWerte resets it to zero.
		/// </summary>
		[XmlIgnore]
		[DefaultValue( typeof( decimal ), "0" )]
		public decimal NettoBetrag { get; set; }

		[XmlIgnore]
		[DefaultValue( typeof( decimal ), "0" )]
		public decimal UstBetrag { get; set; }

		/// <summary>
		/// The sign is dropped for output only. A net amount of -500 is shown as 500, while
		/// NettoBetrag keeps the sign for booking.
		/// </summary>
		[XmlIgnore]
		public decimal NettoBetragAusgabe => Math.Abs(NettoBetrag);

		[XmlIgnore]
		public decimal UstBetragAusgabe => Math.Abs(UstBetrag);

		/// <summary>
		/// Das anzugebende Buchungsart_V2.
		/// </summary>
		public BuchungsArt_V2 buchungsartV2;

		/// <summary>
		/// The node is never split across cost units. The constructor clears aufteilen to match.
		/// </summary>
		public override bool IsAufteilbar => false;

		public VorschussAbschlagBaseBerechnung( ) : base( )
		{
			aufteilen = false;
		}

		/// <summary>
		/// The buchungsart argument is ignored. One item is added for the full Betrag, and
		/// BetragAufgeteilt is set to equal Betrag because nothing is split.
		/// </summary>
		protected override void addCalculateItem( List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart )
		{
			if ( IsEmptyState ) return;

			var item = createCalculateItem(umsatzsteuer, buchungsartV2, Betrag);
			itemList.Add(item);
			BetragAufgeteilt = Betrag;
		}

		protected override void initBerechnungsDefaultWerte()
		{
			base.initBerechnungsDefaultWerte();

			NettoBetrag = decimal.Zero;
			UstBetrag = decimal.Zero;
		}

		protected override bool isEmpty()
		{
			// A null ForceBetrag counts as zero. The Skonto nodes are cleared to null at the start
			// of each calculation, so they stay empty unless a nonzero discount is forced.
			return base.isEmpty() || Parent.IsVirtual || ( ForceBetrag ?? decimal.Zero ) == decimal.Zero;
		}


		protected override void fillAusgabeTable( Umsatzsteuer umsatzsteuer, System.Data.DataTable table, System.Data.DataRow shortlistRow, System.Collections.ArrayList htmlZeilenListe )
		{
			// Output rows are written only in three cases: the split type is not Gesamtsumme,
			// BaseAufteilung.KtIDs has exactly one entry, or the parent is a split
			// VorschussAbschlagBerechnung. Otherwise the table stays unchanged.
			if ( AufteilungsManager.AufteilungsArt != AufteilungsManager.AUFTEILUNGSART.Gesamtsumme
				|| BaseAufteilung.KtIDs.Length == 1
				// Fallunterscheidung für VorschussAbschlagBerechnung IN VorschussAbschlagBerechnung (siehe getAusgabeBerechnung())
				|| ( ( Parent as VorschussAbschlagBerechnung )?.IsAufgeteilt ?? false ) )
			{
				base.fillAusgabeTable( umsatzsteuer, table, shortlistRow, htmlZeilenListe );
			}
		}

		protected override string getFehlermeldung()
		{
			// Null means this node never reports an error message.
			return null;
		}
	}
}
