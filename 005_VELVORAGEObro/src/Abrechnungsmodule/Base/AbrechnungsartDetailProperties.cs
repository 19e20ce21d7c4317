/*
 * Exposes one billing calculation (AbrechnungsartBerechnung) and the expense and hours tables of
 * its order as an object for a property grid. SetRechnungsdaten must run before most properties
 * are read, because most getters and setters use currentBerechnung without a null check. Setters
 * write through to the calculation and raise PropertyChanged. The ICustomTypeDescriptor members
 * delegate to TypeDescriptor, but both GetProperties overloads pass the result through
 * getEnabledProps, which can hide properties marked DynamicBrowsable. The expense and hours totals
 * are recomputed on every read from the rows of each table's DefaultView whose "Auswahl" column is
 * true.
 */
using System;
using System.ComponentModel;
using System.Data;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[TypeConverter(typeof(ExtendedPropertyConverter))]
	public class AbrechnungsartDetailProperties : ICustomTypeDescriptor, GEObüro.ComponentModel.IDynamicBrowsable, IRechnungsdatenFilterParameter, INotifyPropertyChanged
	{
		/// <summary>
		/// Null until SetRechnungsdaten supplies it; while null, the row counts return null and the
		/// sums and assignment counts return zero.
		/// </summary>
		private DataTable nebenkostenTable = null;
		private DataTable stundenTable = null;
		/// <summary>
		/// The calculation that almost every editable property reads and writes; only
		/// SetRechnungsdaten assigns it.
		/// </summary>
		private AbrechnungsartBerechnung currentBerechnung = null;
		/// <summary>
		/// Split calculation held apart from currentBerechnung; it is set only through the
		/// AufteilungsBerechnung property and SetRechnungsdaten does not touch it.
		/// </summary>
		private AufteilungsBerechnung icl = null;

		public event PropertyChangedEventHandler PropertyChanged;

		#region Artikel
		[GEObüro.ML.ml_Category(342, "Artikel")]
		[GEObüro.ML.ml_DisplayName(5723, "Artikelgruppe")]
		[GEObüro.ML.ml_Description(4351, "Die Artikelgruppe dieses Artikels.")]
		[TypeConverter(typeof(Base.ArtikelKontoConverter))]
		public System.Guid Artikelkonto
		{
			get { return currentBerechnung.GetErlöskontoGuid(); }
			set
			{
				if (Artikelkonto == value) return;
				// The serialised value takes any Guid, including Guid.Empty, but ErlösKontoID is
				// overwritten only by a non-empty Guid, so clearing the selection leaves the
				// previous account ID there.
				currentBerechnung.ErlöskontoIDSerialisiert = value;
				if (value != Guid.Empty)
					currentBerechnung.ErlösKontoID = value;
				OnPropertyChanged("Artikelkonto");
			}
		}

		[GEObüro.ML.ml_Category(342, "Artikel")]
		[GEObüro.ML.ml_DisplayName(1501, "Umsatzsteuer")]
		[GEObüro.ML.ml_Description(4352, "Die für den Artikel geltende Umsatzsteuer.")]
		[GEObüro.ComponentModel.DynamicBrowsable]
		[TypeConverter(typeof(Base.UmsatzsteuerOhneKeineConverter))]
		public Umsatzsteuer Umsatzsteuer
		{
			get
			{
				// A serialised rate, when present, takes precedence over UstSatz; the setter
				// writes both, so after an edit they agree.
				if (currentBerechnung.UstSatzSerialisiert.HasValue)
					return currentBerechnung.UstSatzSerialisiert.Value;
				else return currentBerechnung.UstSatz;
			}
			set
			{
				if (Umsatzsteuer == value) return;
				currentBerechnung.UstSatzSerialisiert = value;
				currentBerechnung.UstSatz = value;
				OnPropertyChanged("Umsatzsteuer");
			}
		}
		[Category("E-Rechnung")]
		[DisplayName("Einheit (BT-130)")]
		[GEObüro.ComponentModel.DynamicBrowsable]
		public s2industries.ZUGFeRD.QuantityCodes? Einheit
		{
			get
			{
				// The unit is stored as a nullable int and cast to the QuantityCodes enum; null
				// stays null, and the setter performs the reverse cast.
				return currentBerechnung.UnitCodeInt.HasValue ? (s2industries.ZUGFeRD.QuantityCodes)currentBerechnung.UnitCodeInt.Value : default(s2industries.ZUGFeRD.QuantityCodes?);
			}
			set
			{
				if (Einheit == value) return;
				currentBerechnung.UnitCodeInt =
					value.HasValue ? (int)value.Value : default(int?);
				OnPropertyChanged("Einheit");
			}
		}

		[GEObüro.ML.ml_Category(342, "Artikel")]
		[Description("Zu verwendendes Abrechnungsmodul")]
		[TypeConverter(typeof(Base.ÖrfModulConverter))]
		[GEObüro.ComponentModel.DynamicBrowsable]
		public string Abrechnungsmodul
		{
			get { return currentBerechnung.AbrechnungsmodulKlassenNameOverride; }
			set
			{
				if (this.Abrechnungsmodul == value) return;
				currentBerechnung.AbrechnungsmodulKlassenNameOverride = value;
				OnPropertyChanged("Abrechnungsmodul");
			}
		}

		[GEObüro.ML.ml_Category(342, "Artikel")]
		[DisplayName("ÖRF Prüfung")]
		[Description("Die Leistung wird mit dem Standardmodul abgerechnet.")]
		[TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
		[GEObüro.ComponentModel.DynamicBrowsable]
		[DefaultValue(true)]
		public bool ÖRFPrüfung
		{
			// True exactly when no override class name is set, so this flag and Abrechnungsmodul
			// read the same field.
			get { return currentBerechnung.AbrechnungsmodulKlassenNameOverride == null; }
			set
			{
				if (ÖRFPrüfung != value)
				{
					// Only calculations implementing IVariableÖrfPrüfung may change the flag; for
					// any other calculation the value stays as it was.
					if (currentBerechnung is IVariableÖrfPrüfung)
					{
						// True clears the override, and false stores the standard module's class
						// name, which also changes what Abrechnungsmodul returns.
						if (value)
							currentBerechnung.AbrechnungsmodulKlassenNameOverride = null;
						else
							currentBerechnung.AbrechnungsmodulKlassenNameOverride = StandardAbrechnungsmodul.Instance.Klassenname;
					}
				}
				// Raised whenever the setter runs, even when the value was equal or the change was
				// refused.
				OnPropertyChanged("ÖRFPrüfung");
			}
		}
		#endregion

		#region Aufteilung
		[Browsable(false)]
		public AufteilungsBerechnung AufteilungsBerechnung
		{
			get
			{
				return icl;
			}
			set
			{
				// Gesamt and Verteilung are also announced because both are computed from this
				// split.
				if (object.Equals(icl, value)) return;
				icl = value;
				OnPropertyChanged("Gesamt");
				OnPropertyChanged("Verteilung");
				OnPropertyChanged("AufteilungsBerechnung");
			}
		}
		[GEObüro.ML.ml_Category(37, "Aufteilung")]
		[GEObüro.ML.ml_DisplayName(2167, "Art")]
		[GEObüro.ML.ml_Description(4353, "Art der für den Ansatz definierten Aufteilung.")]
		public AufteilungsManager.AUFTEILUNGSART? AufteilungsArt
		{
			get { return AufteilungsManager.AufteilungsArt; }
		}
		[GEObüro.ML.ml_Category(37, "Aufteilung")]
		[GEObüro.ML.ml_DisplayName(2002, "Gesamt")]
		[GEObüro.ML.ml_Description(4354, "Anzahl der Anteile.")]
		public float? Gesamt
		{
			get
			{
				// Null when there is no split or its Art is Keine; otherwise the total number of
				// shares.
				return (AufteilungsBerechnung != null && AufteilungsBerechnung.Art != AufteilungsManager.AUFTEILUNGSART.Keine) ? AufteilungsBerechnung.Gesamtanteil : default(float?);
			}
		}
		[GEObüro.ML.ml_Category(37, "Aufteilung")]
		[GEObüro.ML.ml_DisplayName(4355, "Verteilung")]
		[GEObüro.ML.ml_Description(4356, "Gibt an, ob die Anteile unter den Kostenträger gleichmäßig verteilt sind.")]
		public BaseAufteilung.VERTEILUNG Verteilung
		{
			// Falls back to Keine when either the split or its Aufteilung is missing.
			get { return (AufteilungsBerechnung != null && AufteilungsBerechnung.Aufteilung != null) ? AufteilungsBerechnung.Aufteilung.Verteilung : BaseAufteilung.VERTEILUNG.Keine; }
		}
		#endregion

		#region Filter
		[GEObüro.ML.ml_Category(395, "Filter")]
		[GEObüro.ML.ml_DisplayName(1665, "Datum von")]
		[GEObüro.ML.ml_Description(4357, "Gibt das Datum an von welchem aus die Nebenkosten- und Stundeneinträge berücksichtigt werden sollen.")]
		public DateTime? DatumVon
		{
			get
			{
				return currentBerechnung.DatumVon;
			}
			set
			{
				if (DatumVon == value) return;
				currentBerechnung.DatumVon = value;
				OnPropertyChanged("DatumVon");
			}
		}
		[GEObüro.ML.ml_Category(395, "Filter")]
		[GEObüro.ML.ml_DisplayName(1666, "Datum bis")]
		[GEObüro.ML.ml_Description(4358, "Gibt das Datum an bis zu welchem die Nebenkosten- und Stundeneinträge berücksichtigt werden sollen.")]
		public DateTime? DatumBis
		{
			get
			{
				return currentBerechnung.DatumBis;
			}
			set
			{
				if (DatumBis == value) return;
				currentBerechnung.DatumBis = value;
				OnPropertyChanged("DatumBis");
			}
		}
		[GEObüro.ML.ml_Category(395, "Filter")]
		[GEObüro.ML.ml_DisplayName(4359, "Nebenkostenzeilen")]
		[GEObüro.ML.ml_Description(4360, "Gibt an wieviele Nebenkosteneinträge für den Auftrag vorliegen (ohne Filter).")]
		public int? Nebenkostenzeilen
		{
			get
			{
				// Counts every row of the table, ignoring any filter on its DefaultView, whereas
				// the assignment counts below use the view.
				return this.nebenkostenTable != null ? this.nebenkostenTable.Rows.Count : default(int?);
			}
		}
		[GEObüro.ML.ml_Category(395, "Filter")]
		[GEObüro.ML.ml_DisplayName(4361, "Stundenzeilen")]
		[GEObüro.ML.ml_Description(4362, "Gibt an wieviele Stundeneinträge für den Auftrag vorliegen (ohne Filter).")]
		public int? Stundenzeilen
		{
			get
			{
				return this.stundenTable != null ? this.stundenTable.Rows.Count : default(int?);
			}
		}
		#endregion

		#region Nebenkosten
		[GEObüro.ML.ml_Category(33, "Nebenkosten")]
		[GEObüro.ML.ml_DisplayName(4363, "Automatisch zuordnen")]
		[GEObüro.ML.ml_Description(4364, "Gibt an, ob die gefilterten Nebenkosten des Auftrages automatisch diesem Artikel zugeordnet werden.")]
		[TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
		[DefaultValue(false)]
		public bool NebenkostenAutomatik
		{
			// Reads false while no calculation is set.
			get { return this.currentBerechnung != null && this.currentBerechnung.AutomatischZuordnen; }
			set
			{
				if (this.NebenkostenAutomatik == value) return;
				// Without a calculation the assignment is dropped and no event is raised.
				if (this.currentBerechnung != null && this.currentBerechnung.AutomatischZuordnen != value)
				{
					this.currentBerechnung.AutomatischZuordnen = value;
					OnPropertyChanged("NebenkostenAutomatik");
				}
			}
		}

		[GEObüro.ML.ml_Category(33, "Nebenkosten")]
		[GEObüro.ML.ml_DisplayName(1073, "Betrag")]
		[GEObüro.ML.ml_Description(4365, "Gibt den Gesamtbetrag der mit dieser Leistung abgerechneten Nebenkosten an.")]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.MoneyConverter))]
		public decimal NebenkostenBetrag
		{
			get
			{
				decimal retValue = 0m;
				if (nebenkostenTable != null)
				{
					// Only rows visible through the DefaultView count, and only those whose
					// Auswahl is the boolean true (false and DBNull are skipped). Example: visible
					// rows with Betrag 10, 20 and 5 and Auswahl true, false and DBNull give 10.
					// Unboxing with (decimal) requires a decimal column.
					foreach (DataRowView row in nebenkostenTable.DefaultView)
					{
						if (true.Equals(row["Auswahl"]))
							retValue += (decimal)row["Betrag"];
					}
				}
				return retValue;
			}
		}
		[GEObüro.ML.ml_Category(33, "Nebenkosten")]
		[GEObüro.ML.ml_DisplayName(4366, "Zugewiesen")]
		[GEObüro.ML.ml_Description(4367, "Gibt an wieviele Nebenkostenzeilen zugewiesen wurden.")]
		public int NebenkostenZugewiesen
		{
			get
			{
				int anzahl = 0;
				if (nebenkostenTable != null)
				{
					foreach (DataRowView row in nebenkostenTable.DefaultView)
						anzahl += true.Equals(row["Auswahl"]) ? 1 : 0;
				}
				return anzahl;
			}
		}

		[GEObüro.ML.ml_Category(33, "Nebenkosten")]
		[GEObüro.ML.ml_DisplayName(4368, "Nicht Zugewiesen")]
		[GEObüro.ML.ml_Description(4369, "Gibt an wieviele Nebenkostenzeilen noch nicht zugewiesen wurden.")]
		public int NebenkostenNichtZugewiesen
		{
			get
			{
				// Visible rows minus selected ones; example: the view shows 5 rows, 2 with Auswahl
				// true, so 3 are returned.
				return nebenkostenTable != null ? nebenkostenTable.DefaultView.Count - NebenkostenZugewiesen : 0;
			}
		}
		#endregion

		#region Stunden
		[GEObüro.ML.ml_Category(153, "Stunden")]
		[GEObüro.ML.ml_DisplayName(4370, "Geleistet")]
		[GEObüro.ML.ml_Description(4371, "Gibt den Gesamtbetrag der mit dieser Leistung abgerechneten Stunden an.")]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.ZeitConverter))]
		public float StundenGeleistet
		{
			get
			{
				float retValue = 0f;
				if (stundenTable != null)
				{
					// Sums the actual duration "_Ist#Dauer" of the selected, visible rows;
					// unboxing with (float) requires a Single column.
					foreach (DataRowView row in stundenTable.DefaultView)
					{
						if (true.Equals(row["Auswahl"]))
							retValue += (float)row["_Ist#Dauer"];
					}
				}
				return retValue;
			}
		}

		[GEObüro.ML.ml_Category(153, "Stunden")]
		[GEObüro.ML.ml_DisplayName(4372, "Abzurechnen")]
		[GEObüro.ML.ml_Description(4371, "Gibt den Gesamtbetrag der mit dieser Leistung abgerechneten Stunden an.")]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.ZeitConverter))]
		public float StundenAbzurechnen
		{
			get
			{
				float retValue = 0f;
				if (stundenTable != null)
				{
					// Same as StundenGeleistet but sums the planned duration "Soll#Dauer".
					foreach (DataRowView row in stundenTable.DefaultView)
					{
						if (true.Equals(row["Auswahl"]))
							retValue += (float)row["Soll#Dauer"];
					}
				}
				return retValue;
			}
		}

		[GEObüro.ML.ml_Category(153, "Stunden")]
		[GEObüro.ML.ml_DisplayName(4366, "Zugewiesen")]
		[GEObüro.ML.ml_Description(4373, "Gibt an wieviele Stundenzeilen zugewiesen wurden.")]
		public int StundenZugewiesen
		{
			get
			{
				int anzahl = 0;
				if (stundenTable != null)
				{
					foreach (DataRowView row in stundenTable.DefaultView)
						anzahl += true.Equals(row["Auswahl"]) ? 1 : 0;
				}
				return anzahl;
			}
		}

		[GEObüro.ML.ml_Category(153, "Stunden")]
		[GEObüro.ML.ml_DisplayName(4368, "Nicht Zugewiesen")]
		[GEObüro.ML.ml_Description(4374, "Gibt an wieviele Stundenzeilen noch nicht zugewiesen wurden.")]
		public int StundenNichtZugewiesen
		{
			get
			{
				return stundenTable != null ? stundenTable.DefaultView.Count - StundenZugewiesen : 0;
			}
		}
		#endregion
		/// <summary>
		/// Replaces all three references at once and raises no PropertyChanged; the split held in
		/// icl is left unchanged.
		/// </summary>
		public void SetRechnungsdaten(AbrechnungsartBerechnung berechnung, DataTable nebenkostenTable, DataTable stundenTable)
		{
			this.currentBerechnung = berechnung;
			this.nebenkostenTable = nebenkostenTable;
			this.stundenTable = stundenTable;
		}

		/// <summary>
		/// Per-name visibility rules: Umsatzsteuer is hidden when the calculation's UstSatz is
		/// Keine (and shown while there is no calculation), Abrechnungsmodul is shown only for the
		/// free-text or expense GUIDs and needs a calculation to be set, ÖRFPrüfung is shown only
		/// for IVariableÖrfPrüfung calculations, and any other name is visible.
		/// </summary>
		private bool propertyBrowsable(PropertyDescriptor pd)
		{
			switch (pd.Name)
			{
				case "Umsatzsteuer":
					return currentBerechnung != null ? currentBerechnung.UstSatz != Umsatzsteuer.Keine : true;
				case "Abrechnungsmodul":
					string guid = currentBerechnung.GUID.ToString();
					return
						StandardAbrechnungsmodul.IsFreierTextGuid(guid) ||
						StandardAbrechnungsmodul.IsNebenkostenGuid(guid);
				case "ÖRFPrüfung":
					return currentBerechnung is IVariableÖrfPrüfung;
				default:
					return true;
			}
		}
		#region ICustomTypeDescriptor
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// The true argument makes TypeDescriptor skip this object's own ICustomTypeDescriptor,
		/// which keeps these delegating calls from recursing back into this class.
		/// </summary>
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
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

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
			return getEnabledProps(props);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
			return getEnabledProps(props);
		}

		/// <summary>
		/// Properties without a DynamicBrowsableAttribute are always kept. For the rest, the first
		/// such attribute's Enabled(this, pd) decides. Example: Gesamt carries no attribute and
		/// always appears, while Umsatzsteuer appears only when Enabled returns true.
		/// </summary>
		private PropertyDescriptorCollection getEnabledProps(PropertyDescriptorCollection baseProps)
		{
			PropertyDescriptorCollection newProps = new PropertyDescriptorCollection(null);

			foreach (PropertyDescriptor pd in baseProps)
			{
				bool browsable = true;
				foreach (Attribute att in pd.Attributes)
				{
					if (att is GEObüro.ComponentModel.DynamicBrowsableAttribute)
					{
						browsable = ((GEObüro.ComponentModel.DynamicBrowsableAttribute)att).Enabled(this, pd);
						break;
					}
				}
				if (browsable) newProps.Add(pd);
			}
			return newProps;
		}
		/// <summary>
		/// Every descriptor is owned by this object, so the grid reads and writes values here.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public bool PropertyBrowsable(PropertyDescriptor pd)
		{
			return propertyBrowsable(pd);
		}
		#endregion ICustomTypeDescriptor

		#region IRechnungsdatenFilterParameter Member

		[Browsable(false)]
		public int? RechnungsdatenArtikelstammID
		{
			// Needs SetRechnungsdaten first, because the calculation is dereferenced without a
			// check.
			get { return currentBerechnung.RechnungsdatenArtikelstammID; }
		}

		#endregion
	}
}
