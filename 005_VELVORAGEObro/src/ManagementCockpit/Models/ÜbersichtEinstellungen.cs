/*
 * Holds user-editable cockpit settings: how revenue is shown and four float thresholds. Each
 * property is a plain get/set over a private field with no checks. The DefaultValue, display name
 * and description attributes describe each property to component-model editors.
 */
using VELVORA.GEObüro.ML;
using System.ComponentModel;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	public class ÜbersichtEinstellungen
	{
		/// <summary>
		/// Each member carries an ml_Description key and default text.
		/// </summary>
		[TypeConverter(typeof(Core.ComponentModel.GenericEnumConverter))]
		public enum UmsatzAnzeigeMode
		{
			[ml_Description(5637, "geschriebene Rechnungen")]
			MitUnbezahltenRechnungen,
			[ml_Description(5638, "Zahlungseingänge")]
			OhneUnbezahlteRechnungen
		}

		/// <summary>
		/// Left uninitialised, so it starts at the first member, MitUnbezahltenRechnungen, which
		/// matches its DefaultValue.
		/// </summary>
		private UmsatzAnzeigeMode umsatzAnzeige;

		/// <summary>
		/// DefaultValue only tells tools what the default is; the actual starting value comes from
		/// the field.
		/// </summary>
		[DefaultValue(UmsatzAnzeigeMode.MitUnbezahltenRechnungen)]
		[ml_Description(5639, "Gibt an, ob der Umsatz alle geschriebenen Rechnungen beinhaltet oder nur die, zu denen Zahlungseingänge existieren.")]
		[ml_DisplayName(5640, "Umsatzanzeige")]
		public UmsatzAnzeigeMode UmsatzAnzeige
		{
			get { return umsatzAnzeige; }
			set { umsatzAnzeige = value; }
		}

		/// <summary>
		/// The initial 100000 must stay in step with the DefaultValue below, because that attribute
		/// does not set the value.
		/// </summary>
		private float criticalValueUmsatzverlustLohnkosten = 100000;

		[DefaultValue(100000)]
		[ml_Description(5641, "Gibt die monatliche Grenze zum kritischen Wert für Lohnkosten in den Angefallenen Stunden nach Schlussrechnung an.")]
		[ml_DisplayName(5642, "Kritischer Grenzwert: Angefangene Lohnkosten nach Schlussrechnung")]
		public float CriticalValueUmsatzverlustLohnkosten
		{
			get
			{
				return criticalValueUmsatzverlustLohnkosten;
			}
			set
			{
				criticalValueUmsatzverlustLohnkosten = value;
			}
		}


		/// <summary>
		/// Starts at 60, matching its DefaultValue.
		/// </summary>
		private float criticalValueUmsatzverlustStunden = 60;

		[DefaultValue(60)]
		[ml_Description(5643, "Gibt die monatliche Grenze zum kritischen Wert für Stunden in den Angefallenen Stunden nach Schlussrechnung an.")]
		[ml_DisplayName(5644, "Kritischer Grenzwert: Angefangene Stunden nach Schlussrechnung")]
		public float CriticalValueUmsatzverlustStunden
		{
			get
			{
				return criticalValueUmsatzverlustStunden;
			}
			set
			{
				criticalValueUmsatzverlustStunden = value;
			}
		}

		/// <summary>
		/// Starts at 100000, as does the next threshold, each matching its DefaultValue.
		/// </summary>
		private float criticalValueAbrechnungspotentialNebenkosten = 100000;

		[DefaultValue(100000)]
		[ml_Description(5645, "Gibt die monatliche Grenze zum kritischen Wert für Nebenkosten in den Abrechnungspotentialen.")]
		[ml_DisplayName(5646, "Kritischer Grenzwert: Abrechnungspotential Nebenkosten")]
		public float CriticalValueAbrechnungspotentialNebenkosten
		{
			get
			{
				return criticalValueAbrechnungspotentialNebenkosten;
			}
			set
			{
				criticalValueAbrechnungspotentialNebenkosten = value;
			}
		}

		private float criticalValueAbrechnungspotentialStunden = 100000;

		[DefaultValue(100000)]
		[ml_Description(5647, "Gibt die monatliche Grenze zum kritischen Wert für Stunden in den Abrechnungspotentialen.")]
		[ml_DisplayName(5648, "Kritischer Grenzwert: Abrechnungspotential Stunden")]
		public float CriticalValueAbrechnungspotentialStunden
		{
			get
			{
				return criticalValueAbrechnungspotentialStunden;
			}
			set
			{
				criticalValueAbrechnungspotentialStunden = value;
			}
		}
	}
}
