/*
 * Holds the options of a billing module as a bag of properties for a property grid: travel costs,
 * unassigned hours and information amounts. Attributes give each property a localized category and
 * label, a display position and a converter for its unit. The constructor passes each new instance
 * to an initializer.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[TypeConverter(typeof(ExtendedPropertyConverter))]
	public class AbrechnungsmodulOptionen
	{
		/// <summary>
		/// The four-digit numbers in the ml_ attributes pair with the German fallback text. The
		/// PropertyOrder values run from 1 to 9, so they fix the display sequence across all three
		/// categories.
		/// </summary>
		[ml_Category(4423, "Fahrt- und Reisekosten")]
		[ml_DisplayName(4424, "Außendienst-Tage:")]
		[DefaultValue(0)]
		[PropertyOrder(1)]
		public int AussendienstTage { get; set; }

		[ml_Category(4423, "Fahrt- und Reisekosten")]
		[ml_DisplayName(4425, "km (Nebenkosten):")]
		[DefaultValue(0f)]
		[PropertyOrder(2)]
		[TypeConverter(typeof(KmConverter))]
		public float NebenkostenKm { get; set; }

		/// <summary>
		/// Reuses label 4426 to pair with the kilometre value above. Both values go through
		/// KmConverter.
		/// </summary>
		[ml_Category(4423, "Fahrt- und Reisekosten")]
		[ml_DisplayName(4426, "berechnen:")]
		[DefaultValue(0f)]
		[PropertyOrder(3)]
		[TypeConverter(typeof(KmConverter))]
		public float NebenkostenKmBerechnen { get; set; }

		/// <summary>
		/// This property has no ml_DisplayName, unlike its neighbours, so its label is not set
		/// here.
		/// </summary>
		[ml_Category(4423, "Fahrt- und Reisekosten")]
		[DefaultValue(typeof(decimal), "0")]
		[PropertyOrder(4)]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.MoneyConverter))]
		public decimal Tagegelder { get; set; }

		[ml_Category(4423, "Fahrt- und Reisekosten")]
		[ml_DisplayName(4426, "berechnen:")]
		[DefaultValue(typeof(decimal), "0")]
		[PropertyOrder(5)]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.MoneyConverter))]
		public decimal TagegelderBerechnen { get; set; }

		/// <summary>
		/// Hour values go through StdConverter. Inside and outside hours are kept apart.
		/// </summary>
		[ml_Category(4427, "Nicht zugeordnete Stunden")]
		[ml_DisplayName(4428, "innen:")]
		[DefaultValue(0f)]
		[PropertyOrder(6)]
		[TypeConverter(typeof(StdConverter))]
		public float NichtZugeordneteStundenInnen { get; set; }

		[ml_Category(4427, "Nicht zugeordnete Stunden")]
		[ml_DisplayName(4429, "außen:")]
		[DefaultValue(0f)]
		[PropertyOrder(7)]
		[TypeConverter(typeof(StdConverter))]
		public float NichtZugeordneteStundenAussen { get; set; }

		[ml_Category(4430, "Information")]
		[ml_DisplayName(4431, "Rechnungsbetrag aus Stunden:")]
		[DefaultValue(typeof(decimal), "0")]
		[PropertyOrder(8)]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.MoneyConverter))]
		public decimal RechnungsbetragAusStunden { get; set; }

		[ml_Category(4430, "Information")]
		[DefaultValue(typeof(decimal), "0")]
		[PropertyOrder(9)]
		[TypeConverter(typeof(Parameter.GEObüroEinstellungen.MoneyConverter))]
		public decimal Festpreissumme { get; set; }

		/// <summary>
		/// DefaultValue attributes do not assign values by themselves, so the property values at
		/// construction depend on InitDefaults.
		/// </summary>
		public AbrechnungsmodulOptionen()
		{
			global::Initializer.InitDefaults(this);
		}
	}
}
