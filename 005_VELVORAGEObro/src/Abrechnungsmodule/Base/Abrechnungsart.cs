/*
 * Abstract base for one billing line item: it holds quantity, price, format and display data, and
 * acts as its own type descriptor for the property grid. Property lists from TypeDescriptor pass
 * through a filter that drops properties whose DynamicBrowsableAttribute reports them disabled.
 * Subclasses decide visibility through the virtual propertyBrowsable and the two protected flags,
 * adjust print state in the beforeDruck hook, and choose which values persist through the
 * Serialize* flags read by the ShouldSerialize methods. Two properties read global settings from
 * GEObüroMain.GBEinstellungen: Icon is hidden when icons are off, and RealerWert and Wertspanne
 * follow the Tabellenwerte choice.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Collections;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;


using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.GEObüro.Xml;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	#region Abrechnungsart

	/// <summary>
	/// Abrechnungsart
	/// </summary>
	[Serializable()]
	public abstract class Abrechnungsart : ICustomTypeDescriptor, IDynamicBrowsable
	{
		#region Konstanten


		public const string AbrechnungsmodulSpaltenName			= "#Abrechnungsmodul";
		public const string AnzahlSpaltenName					= "Anzahl";
		public const string AnzeigeSpaltenName					= "Name";
		public const string ArtikelstammSpaltenName				= "#Artikelstamm";
		public const string AufteilungSpaltenName				= "Aufteilung";
		public const string AusgabeBerechnungsSpaltenName		= "_AusgabeBerechnung";
		public const string BerechnungsSpaltenName				= "_AbrechnungsartBerechnung";
		public const string BetragSpaltenName					= "Betrag";
		/// <summary>
		/// Built from another constant, so the value is "_Zwischensumme" and follows any rename of
		/// ZwischenSummenSpaltenName.
		/// </summary>
		public const string BetragsSummenSpaltenName			= "_" + ZwischenSummenSpaltenName;
		public const string BezeichnungSpaltenName				= "Bezeichnung";
		public const string BuchungsartSpaltenName				= "Buchungsart";								
		public const string EbeneSpaltenName					= "Ebene";
		public const string EinheitSpaltenName					= "Einheit";
		public const string EinkaufspreisSpaltenName			= "Einkaufspreis";
		public const string EinzelpreisSpaltenName				= "Einzelpreis";
		public const string ErlöskontoSpaltenName				= "#Erlöskonto";
		public const string FarbeSpaltenName					= "Farbe";
		public const string FormatSpaltenName					= "Format";
		public const string GesamtpreisSpaltenName				= "Gesamtpreis";
        public const string GuidSpaltenName						= "GUID";
		public const string HTMLSpaltenName						= "HTML";
		public const string IconSpaltenName						= "Icon";
		public const string IsArtikelStartSpaltenName			= "IsArtikelStart";
		public const string IstSummeSpaltenName					= "IstSumme";
		public const string IstZwSummeSpaltenName				= "IstZwSumme";
		public const string IsÜbernahmegebührNeKoSpaltenName	= "_IsÜbernahmeNeKo";
		public const string IsÜbernahmegebührSpaltenName		= "_IsÜbernahme";
		public const string IsUnterlagengebührNeKoSpaltenName	= "_IsUnterlageNeKo";
		public const string IsUnterlagengebührSpaltenName		= "_IsUnterlage";
		public const string KlassennameSpaltenName				= "Klassenname";
		public const string ListenpreisSpaltenName				= "Listenpreis";
		public const string MaterialanteilSpaltenName			= "Materialanteil";
		public const string ParagraphSpaltenName				= "Paragraph";
		public const string PositionSpaltenName					= "Position";
		public const string PosnrSpaltenName					= "Posnr";
		public const string PostentypSpaltenName				= "Postentyp";
		public const string RabattAusgabeSpaltenName			= "Rabattausgabe";
		public const string RabattSpaltenName					= "Rabatt";
		public const string RechnungsdatenSpaltenName			= "#Rechnungsdaten";
		public const string RechnungsmodulSpaltenName			= "#Rechnungsmodul";
		public const string RohertragSpaltenName				= "Rohertrag";		
		public const string SortierungSpaltenName				= "Sortierung";
		public const string TextSpaltenName						= "Text";
		public const string UmsatzsteuerSpaltenName				= "Umsatzsteuer";
		public const string UstBetragsSummenSpaltenName			= "_UstZwischensumme";
		public const string UstSatzSpaltenName					= "UstSatzProzent";
		public const string WarnungSpaltenName					= "Warnung";
		public const string XMLDatenSpaltenName					= "XMLDaten";
		public const string ZwischenSummenSpaltenName			= "Zwischensumme";
		public const string ArtikelGuidSpaltenName				= "ArtikelGuid";
		public const string FormatGuidSpaltenName				= "FormatGuid";
		public const string UnitCodeSpaltenName					= "#UnitCode#ERechnungsEinheit";

		#endregion

		#region Membervariablen

		/// <summary>
		/// Backing field for Ausgegeben; every instance starts as not yet output.
		/// </summary>
		bool ausgegeben = false;
		/// <summary>
		/// Backing field for Format; null or empty means the item uses DefaultFormat, as
		/// AusgabeFormat handles it.
		/// </summary>
		string format;
		/// <summary>
		/// Stored bytes stay here even while the Icon getter hides them under the global setting.
		/// </summary>
		byte[] icon = null;

        /// <summary>
        /// Returned by propertyBrowsable for the "UstSatz" property; subclasses set it to false to
        /// hide the VAT rate in the editor.
        /// </summary>
        protected bool browsableUstSatz = true;
		/// <summary>
		/// Shared switch in propertyBrowsable for Name, "Einkaufswert", Einzelpreis and Posten, so
		/// one assignment shows or hides all four.
		/// </summary>
		protected bool editProperties = true;
		#endregion

		#region Properties


		[ml_Category(342, "Artikel")]
		[XmlIgnore]
		public abstract string				Name				{ get; }

		[ml_Category(342, "Artikel")]
		[DefaultValue(0)]
		[AnzahlNachkommastellenKommando]
		public virtual float				Anzahl				{ get; set; } = 0;
		
		
		
		[Browsable(false)]
		[XmlIgnore]
		[DefaultValue(-1)]
		public int						ArtikelstammID   			{ get; set; } = -1;

		/// <summary>
		/// Only a deviation from DefaultFormat is stored. With DefaultFormat "A", setting "A"
		/// leaves Format null and reading returns "A". Setting "B" stores "B" and reading returns
		/// "B".
		/// </summary>
		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		[XmlIgnore]
		public string					AusgabeFormat
		{
			get
			{
				// Empty is treated like null, so a deserialized empty Format also falls back to
				// the default.
				if (Format == string.Empty || Format == null)
					return DefaultFormat;

				return Format;
			}
			set
			{
				// Storing null instead of a copy of the default means a later change to
				// DefaultFormat still reaches this item.
				if (value == DefaultFormat)
					Format = null;
				else
					Format			= value;
			}
		}
		
		[XmlIgnore]
		[Browsable(false)]
		public virtual bool				Ausgegeben
		{
			get { return ausgegeben; }
			set { ausgegeben = value; }
		}

		[XmlIgnore]
		public virtual decimal			Betrag						{ get; set; } = 0;

		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		[XmlIgnore]
		public string					DefaultFormat					{ get; set; }

		/// <summary>
		/// Read-only format for printing that gives subclasses one chance to prepare state before
		/// the format is read.
		/// </summary>
		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		[XmlIgnore]
		public virtual string			DruckFormat
		{
			get
			{
				// Must run before AusgabeFormat is read, so that anything the hook changes, such
				// as DefaultFormat or Format, shows up in the result.
				beforeDruck();
				return AusgabeFormat;
			}
		}

		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		public virtual int				Ebene						{ get; set; } = 0;

		[XmlIgnore]
		[DynamicBrowsable]
		[ml_Category(342, "Artikel")]
		public string					Einheit						{ get; set; }

		[XmlIgnore]
		[DynamicBrowsable]
		[ml_Category(342, "Artikel")]
		public decimal					Einkaufspreis					{ get; set; } = 0;

		[ml_Category(342, "Artikel")]
		[MoneyNachkommastellenKommando]
		public virtual decimal			Einzelpreis						{ get; set; } = 0;

        [Browsable(false)]
		[XmlIgnore]
        [ml_DisplayName(1506, "Erlöskonto")]
        public virtual Guid				ErlösKontoID					{ get; set; }

		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		[DefaultValue(null)]
		[Browsable(false)]
        public int?						Farbe							{ get; set; } = null;

		/// <summary>
		/// Unlike AusgabeFormat and DefaultFormat, Format has no XmlIgnore, so only an explicit
		/// override of the default is persisted.
		/// </summary>
		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		public string					Format
		{ 
			get { return format; }
			set { format = value; }
		}

		[DynamicBrowsable]
		[ml_Category(342, "Artikel")]
		[Browsable(false)]
		public Guid						GUID							{ get; set; } = Guid.Empty;

		[DynamicBrowsable]
		[ml_Category(342, "Artikel")]
		[Browsable(false)]
		[DefaultValue(null)]
		public Guid?					FormatGUID						{ get; set; } = null;

		/// <summary>
		/// Getter depends on a global setting, so the same stored bytes can read as null in one
		/// session and as data in another.
		/// </summary>
		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		[DefaultValue(null)]
		[Browsable(false)]
		public byte[]					Icon
		{
			get
			{
				// With icons switched off, null is returned but the field is not cleared, so
				// turning the setting back on restores the icon.
				if (!GEObüroMain.GBEinstellungen.ArtikelIconsAnzeigen)
					return null;
				return icon;
			}
			set { icon = value; }
		}

		[XmlIgnore]
		[Browsable(false)]
		public bool						IsHTMLAusgabe					{ get; set; } = false;

		[DynamicBrowsable]
		[ml_Category(342, "Artikel")]
		[XmlIgnore]
		public string					Kurzname						{ get; set; }

		[DynamicBrowsable]
		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		public string					Paragraph						{ get; set; }

		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		public virtual string			Position						{ get; set; }
		
		[DynamicBrowsable]
		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		[ml_DisplayName(47, "Position")]
		[DefaultValue(0)]
		public int						PosNr							{ get; set; } = 0;

		[DynamicBrowsable]
		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		public virtual Postentyp		Posten							{ get; set; } = Postentyp.Normal;

		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		public virtual bool				Rabatt							{ get; set; } = false;

		[Browsable(false)]
		[XmlIgnore]
		[DefaultValue(-1)]
		public int						RechnungsdatenArtikelstammID	{ get; set; } = -1;

		[Browsable(false)]
		[XmlIgnore]
		[DefaultValue(-1)]
		public int						RechnungsdatenID				{ get; set; } = -1;

		[XmlIgnore]
		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		public int						Sortierung						{ get; set; } = 0;

		[Browsable(false)]
		[ml_Category(342, "Artikel")]
		public string					Text							{ get; set; } = string.Empty;

		[XmlIgnore]
		[ml_Category(342, "Artikel")]
		[DynamicBrowsable]
		[ml_DisplayName(1501, "Umsatzsteuer")]
		public virtual Umsatzsteuer		UstSatz							{ get; set; }

		[XmlIgnore]
		public decimal					UstZwischensumme				{ get; set; } = 0;

		/// <summary>
		/// True when the global Tabellenwerte setting is Realer_Wert or the combined value; false
		/// for Wertspanne or when no setting exists.
		/// </summary>
		[XmlIgnore]
		public virtual bool				RealerWert
		{
			get
			{
				return IsTabellenwertAusgabeActive(TABELLENWERTE.Realer_Wert, GEObüroMain.GBEinstellungen.Tabellenwerte);
			}
		}
		
		/// <summary>
		/// True when the global setting is Wertspanne or the combined value, by the same rule as
		/// RealerWert.
		/// </summary>
		[XmlIgnore]
		public virtual bool				Wertspanne
		{
			get
			{
				return IsTabellenwertAusgabeActive(TABELLENWERTE.Wertspanne, GEObüroMain.GBEinstellungen.Tabellenwerte);
			}
		}

		[XmlIgnore]
		[DefaultValue(false)]
		public bool						ShowFooter 						{ get; set; } = false;
		[XmlIgnore]
		[DefaultValue(false)]
		public bool						IsFooter 						{ get; set; } = false;
		[XmlIgnore]
		public decimal						Zwischensumme				{ get; set; } = 0;


		/// <summary>
		/// Flags read by the ShouldSerialize methods below. Anzahl and Einzelpreis are written by
		/// default; Ebene and Einheit only when a subclass switches them on.
		/// </summary>
		protected bool					SerializeAnzahl					{ get; set; } = true;
		protected bool					SerializeEinzelpreis			{ get; set; } = true;
		protected bool					SerializeEbene					{ get; set; } = false;
		protected bool					SerializeEinheit				{ get; set; } = false;
		#endregion
		#region Methoden allgemein

		/// <summary>
		/// Follows the ShouldSerializeX naming pattern that the component model and XmlSerializer
		/// look up by name, so the method name must match the property name.
		/// </summary>
		public bool							ShouldSerializeEinheit()
		{
			return SerializeEinheit;
		}

		public bool							ShouldSerializeAnzahl()
		{
			return SerializeAnzahl;
		}

		public bool							ShouldSerializeEinzelpreis()
		{
			return SerializeEinzelpreis;
		}

		
		
		public bool							ShouldSerializeEbene()
		{
			return SerializeEbene;
		}

		#endregion

		#region Custom Props
		#region Enums

		/// <summary>
		/// The third member stands for both of the first two; IsTabellenwertAusgabeActive treats it
		/// as enabling each of them.
		/// </summary>
		[TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
		public enum			TABELLENWERTE
		{
			[Description("Realer Wert")]
			Realer_Wert,
			[Description("Wertspanne")]
			Wertspanne,
			[Description("Realer Wert und Wertspanne")]
			Realer_Wert_und_Wertspanne
		}

		#endregion
		#endregion

		#region ICustomTypeDescriptor Member

		/// <summary>
		/// The true argument makes TypeDescriptor skip this custom descriptor and use the default
		/// reflection-based one, which prevents calling back into these methods endlessly; the
		/// other delegating members below rely on the same argument.
		/// </summary>
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Both GetProperties overloads return the filtered list, so the property grid never sees
		/// properties that getEnabledProps drops.
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);
			return this.getEnabledProps(baseProps);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, attributes, true);
			return this.getEnabledProps(baseProps);
		}

		/// <summary>
		/// Every descriptor handed out belongs to this object itself, with no wrapped or nested
		/// owner.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		/// <summary>
		/// Public entry to the virtual propertyBrowsable, so subclasses change the decision by
		/// overriding that method rather than this one.
		/// </summary>
		public bool PropertyBrowsable(PropertyDescriptor pd)
		{
			return this.propertyBrowsable(pd);
		}

		#endregion

		#region Enabled Properties Helper

		/// <summary>
		/// Builds a new collection in the original order. A property without
		/// DynamicBrowsableAttribute is always kept; one with it is kept only when the attribute's
		/// Enabled check returns true for this instance.
		/// </summary>
		PropertyDescriptorCollection getEnabledProps(PropertyDescriptorCollection baseProps)
		{
			PropertyDescriptorCollection enabledProps = new PropertyDescriptorCollection(null);

			foreach (PropertyDescriptor baseProp in baseProps)
			{
				bool enabled = true;

				foreach (Attribute a in baseProp.Attributes)
				{
					if (a is DynamicBrowsableAttribute b)
					{
						// Only the first DynamicBrowsableAttribute found decides; any further one
						// is ignored because of the break.
						enabled = b.Enabled(this, baseProp);		
						break;
					}
				}
				if (enabled)
					enabledProps.Add(baseProp);
			}
			return enabledProps;
		}

		#endregion

		#region sonstige Helper

		/// <summary>
		/// True when actual equals expected or is the combined value. Example: expected Wertspanne
		/// with actual Realer_Wert_und_Wertspanne gives true; with actual Realer_Wert it gives
		/// false; a null actual never matches and gives false.
		/// </summary>
		protected bool IsTabellenwertAusgabeActive(TABELLENWERTE expected, TABELLENWERTE? actual)
		{
			return expected.Equals(actual) || (TABELLENWERTE.Realer_Wert_und_Wertspanne.Equals(actual));
		}

		#endregion


		#region Hooks
		/// <summary>
		/// Empty by default; called by DruckFormat right before the format is returned.
		/// </summary>
		protected virtual void			beforeDruck(){}
		#endregion

		#region Methoden

		#region enabled Props
		/// <summary>
		/// Prüft, ob die Property pd im Eigenschaftseditor angezeigt (also 'browsable') werden kann.
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		protected virtual bool propertyBrowsable(PropertyDescriptor pd)
		{

			// Decides by property name alone. "UstSatz" follows browsableUstSatz; Name,
			// "Einkaufswert", Einzelpreis and Posten follow editProperties.
			switch (pd.Name)
			{
				case "UstSatz":
					return browsableUstSatz;

				case AnzeigeSpaltenName:
				case "Einkaufswert":
				case EinzelpreisSpaltenName:
				case "Posten":
					return editProperties;
			}
			// Every other name is reported as not browsable unless a subclass override returns
			// something else.
			return false;
		}
		#endregion

		#endregion

	}

	#endregion
	
}
