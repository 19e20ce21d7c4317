/*
 * Holds the travel-expense settings in two versions: one for trips before 2022 and one for trips
 * from 2022 on. FahrtkostenCalculator2013 reads the first and FahrtkostenCalculator2022 reads the
 * second. Their attributes give each property its default, its display text, its editor and its
 * converter for a property grid. Each constructor hands the new instance to
 * Initializer.InitDefaults. Both classes keep the per-diem reduction factor clamped to the range 0
 * to 1.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Drawing.Design;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    /// <summary>
    /// The base per-km rate depends on whether the vehicle is zugelassen, and fixed per-km
    /// surcharges are added for luggage and for passengers.
    /// </summary>
    [Serializable]
    public class DienstreiseSettingsBefore2022
    {
        /// <summary>
        /// The editor lists ID and Name from GBTagegeldtarif and stores the chosen ID. Null, the
        /// default, means no tariff has been picked.
        /// </summary>
        [DefaultValue(null),
        Description("Tagegeldtarif für alle Mitarbeiter"), DisplayName("Tagegeldtarif"),
        SQLSelect("SELECT ID, Name FROM GBTagegeldtarif", "Name", "ID", "Tagegeldtarif auswählen", false, false),
        Editor(typeof(SQLSelectEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(EmptyConverter))]
        public int? TagegeldtarifId { get; set; }

        [ml_DisplayName(5426, "km-Satz zugelassen"), ml_Description(5425, "km-Satz Erstattung je km für die Nutzung eines zugelassenen Kraftfahrzeugs"),
        DefaultValue(typeof(decimal), "0.35"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_zugelassen { get; set; }

        [ml_DisplayName(5428, "km-Satz nicht zugelassen"), ml_Description(5427, "km-Satz Erstattung je km für die Nutzung eines nicht zugelassenen Kraftfahrzeugs"),
        DefaultValue(typeof(decimal), "0.25"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_nzugelassen { get; set; }

        [ml_DisplayName(5430, "km-Satz je Mitfahrer"), ml_Description(5429, "km-Satz Zuschlag für jeden Mitfahrer"),
        DefaultValue(typeof(decimal), "0.02"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_Mitfahrer { get; set; }

        [ml_DisplayName(5432, "km-Satz Gepäckmitnahme"), ml_Description(5431, "km-Satz Zuschlag für die Mitnahme von Gepäck"),
        DefaultValue(typeof(decimal), "0.02"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_Gepäck { get; set; }

        /// <summary>
        /// The -1 marks a value that was never set. The getter turns any negative value into 0, so
        /// reads never return below 0.
        /// </summary>
        private float _ReduktionsfaktorTagegeld = -1;
        [ml_DisplayName(5434, "Faktor für reduziertes Tagegeld"),
        ml_Description(5433, "Faktor für reduziertes Tagegeld bei Dienstreisen zum Dienstortes bzw. Wohnort des Mitarbeiters")]
        public float ReduktionsfaktorTagegeld
        {
            get 
            {
                if (_ReduktionsfaktorTagegeld < 0)
                    _ReduktionsfaktorTagegeld = 0;
                return _ReduktionsfaktorTagegeld;
            }
            // The setter stores the absolute value capped at 1. For example, -0.5 becomes 0.5, 1.7
            // becomes 1 and 0.8 stays 0.8.
            set { _ReduktionsfaktorTagegeld = Math.Min(Math.Abs(value), 1); }
        }

        public DienstreiseSettingsBefore2022()
        {
            Initializer.InitDefaults(this);
        }

        /// <summary>
        /// Returns a fixed placeholder text instead of the type name wherever the object is turned
        /// into a string.
        /// </summary>
        public override string ToString()
        {
            return "...";
        }
    }

    /// <summary>
    /// Rates for trips from 2022 on. There are separate per-km rates for cars with or without
    /// erheblichem dienstlichem Interesse and for bicycles, plus a per-km surcharge for unpaved
    /// roads.
    /// </summary>
    [Serializable]
    public class DienstreiseSettingsFrom2022
    {
        [DefaultValue(null),
        Description("Tagegeldtarif für alle Mitarbeiter"),
        DisplayName("Tagegeldtarif"),
        SQLSelect("SELECT ID, Name FROM GBTagegeldtarif", "Name", "ID", "Tagegeldtarif auswählen", false, false),
        Editor(typeof(SQLSelectEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(EmptyConverter))]
        public int? TagegeldtarifId { get; set; }

        /// <summary>
        /// FahrtkostenCalculator2022 uses this car rate when the row's
        /// erhebliches_dienstliches_Interesse flag is true.
        /// </summary>
        [Description("km-Satz Erstattung je km für Außendiensttätigkeiten, Fahrgemeinschaften und bei Dienstreisen von Bediensteten mit einem Behinderungsgrad von 50%"),
        DisplayName("km-Satz erhebliches dienstliches Interesse"),
        DefaultValue(typeof(decimal), "0.35"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_erheblichesDienstlichesInteresse { get; set; }

        [Description("km-Satz Erstattung je km für die Nutzung eines privaten Fahrzeugs"),
        DisplayName("km-Satz privates Fahrzeug"),
        DefaultValue(typeof(decimal), "0.30"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_privat { get; set; }

        /// <summary>
        /// This surcharge is added on top of the vehicle rate, but only for the kilometres in
        /// km_unbefestigte_Straßen.
        /// </summary>
        [Description("km-Satz Erstattung je km auf unbefestigten Straßen oder schwer befahrbaren Feld- oder Waldwegen"),
        DisplayName("km-Satz unbefestigte Straßen"),
        DefaultValue(typeof(decimal), "0.05"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_unbefestigteStraßen { get; set; }

        [Description("km-Satz Erstattung je km für die Nutzung eines Fahrrades"),
        DisplayName("km-Satz Fahrrad"),
        DefaultValue(typeof(decimal), "0.25"),
        TypeConverter(typeof(GEObüroEinstellungen.MoneyConverter))]
        public decimal Kmsatz_fahrrad { get; set; }

        /// <summary>
        /// Same sentinel and 0-to-1 clamping as in the pre-2022 class.
        /// </summary>
        private float _ReduktionsfaktorTagegeld = -1;

        [Description("Faktor für reduziertes Tagegeld bei Dienstreisen zum Dienstortes bzw. Wohnort des Mitarbeiters"),
        DisplayName("Faktor für reduziertes Tagegeld")]
        public float ReduktionsfaktorTagegeld
        {
            get
            {
                if (_ReduktionsfaktorTagegeld < 0)
                    _ReduktionsfaktorTagegeld = 0;
                return _ReduktionsfaktorTagegeld;
            }
            set { _ReduktionsfaktorTagegeld = Math.Min(Math.Abs(value), 1); }
        }

        public DienstreiseSettingsFrom2022()
        {
            Initializer.InitDefaults(this);
        }

        public override string ToString()
        {
            return "...";
        }
    }
}
