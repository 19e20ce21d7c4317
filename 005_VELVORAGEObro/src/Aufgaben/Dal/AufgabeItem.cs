/*
 * Wraps one task row as a bindable item whose properties read and write columns through the base
 * GetValue and SetValue. Each setter returns early on an unchanged value, so PropertyChanged fires
 * only on real changes. The base class turns the dates supplied here into day counts, text and
 * colours. This type gives it the creation date as the age reference and selects the
 * 'erstellt'/'alt' wording. The description lives in one column but is exposed both as RTF and as
 * plain text, with the plain text cached until the RTF setter clears it.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.IO;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
    public class AufgabeItem : BaseAufgabeItem, IAufgabeItem
    {
        #region Private Fields

        /// <summary>
        /// Cache for BeschreibungRtfLesbar; null means not yet computed. Only the BeschreibungRtf
        /// setter clears it.
        /// </summary>
        private string beschreibungRtfLesbar;

        #endregion Private Fields

        #region Public Constructors

        public AufgabeItem(DataRow row) : base(row) { }


        #endregion Public Constructors

        #region Public Properties

        public string Name
        {
            get { return GetValue<string>(null, null, "Name"); }
            set
            {
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;

                SetValue(value, null, "Name");
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// DefaultValue is component-model metadata only and does not write 1 into the row. Reads
        /// and writes go through the '#AufgabenGruppe' key as well as the property name.
        /// </summary>
        [DefaultValue(1)]
        public int AufgabenGruppenId
        {
            get { return GetValue<int>("#AufgabenGruppe", null, "AufgabenGruppenId"); }
            set
            {
                if (AufgabenGruppenId == value)
                    return;

                SetValue("#AufgabenGruppe", value, null, "AufgabenGruppenId");
                OnPropertyChanged("AufgabenGruppenId");
            }
        }

        public int? AufgabenStatusId
        {
            get { return GetValue<int?>("#AufgabenStatus", null, "AufgabenStatusId"); }
            set
            {
                if (AufgabenStatusId == value)
                    return;

                SetValue("#AufgabenStatus", value, null, "AufgabenStatusId");
                OnPropertyChanged("AufgabenStatusId");
            }
        }

        public int? Sortierung
        {
            get { return GetValue<int?>(null, null, "Sortierung"); }
            set
            {
                if (Sortierung == value)
                    return;

                SetValue(value, null, "Sortierung");
                OnPropertyChanged("Sortierung");
            }
        }

        public int? Farbe
        {
            get { return GetValue<int?>(null, null, "Farbe"); }
            set
            {
                if (Farbe == value)
                    return;

                SetValue(value, null, "Farbe");
                OnPropertyChanged("Farbe");
            }
        }


        public DateTime? Erstellt_am
        {
            get { return GetValue<DateTime?>(null, null, "Erstellt_am"); }
            set
            {
                if (Erstellt_am == value)
                    return;

                SetValue(value, null, "Erstellt_am");
                OnPropertyChanged("Erstellt_am");
            }
        }

        /// <summary>
        /// Non-nullable, unlike Bearbeitet_von, so readers always get an int.
        /// </summary>
        public int Erstellt_von
        {
            get { return GetValue<int>("#Benutzer#Erstellt_von", null, "Erstellt_von"); }
            set
            {
                if (Erstellt_von == value)
                    return;

                SetValue("#Benutzer#Erstellt_von", value, null, "Erstellt_von");
                OnPropertyChanged("Erstellt_von");
            }
        }

        public DateTime? Bearbeitet_am
        {
            get { return GetValue<DateTime?>(null, null, "Bearbeitet_am"); }
            set
            {
                if (Bearbeitet_am == value)
                    return;

                SetValue(value, null, "Bearbeitet_am");
                OnPropertyChanged("Bearbeitet_am");
            }
        }

        public int? Bearbeitet_von
        {
            get { return GetValue<int?>("#Benutzer#Bearbeitet_von", null, "Bearbeitet_von"); }
            set
            {
                if (Bearbeitet_von == value)
                    return;

                SetValue("#Benutzer#Bearbeitet_von", value, null, "Bearbeitet_von");
                OnPropertyChanged("Bearbeitet_von");
            }
        }

        public string BeschreibungRtf
        {
            get
            {
                // Stored text that passes the RTF check is returned as is, and anything else goes
                // through ConvertTextToRtf, so binders always receive the RTF form.
                return RtfTools.IsValidRtf(Beschreibung) ? Beschreibung : RtfTools.ConvertTextToRtf(Beschreibung);
            }
            set
            {
                // Compares against the converted getter value, so assigning the RTF form of
                // existing plain text counts as no change.
                if (string.Equals(this.BeschreibungRtf, value, StringComparison.Ordinal))
                    return;

                // The raw value goes into the Beschreibung column, and notifications are raised
                // for both description views but not for Beschreibung.
                SetValue(value, null, "Beschreibung");
                beschreibungRtfLesbar = null;
                OnPropertyChanged("BeschreibungRtf");
                OnPropertyChanged("BeschreibungRtfLesbar");
            }
        }

        /// <summary>
        /// Overrides only the getter and returns the base value unchanged.
        /// </summary>
        public override string Beschreibung => base.Beschreibung;

        public string BeschreibungRtfLesbar
        {
            get
            {
                // Computed lazily on first read; if the computed text is null, the cache stays
                // empty and every read computes it again.
                if (beschreibungRtfLesbar == null)
                {
                    RefreshBeschreibungRtfLesbar();
                }

                return beschreibungRtfLesbar;
            }
        }
        #endregion Public Properties

        #region Private Methods

        private void RefreshBeschreibungRtfLesbar()
        {
            var beschreibung = Beschreibung;
            // RTF is converted to plain text for display, and any other text is already plain and
            // is used directly.
            beschreibungRtfLesbar = RtfTools.IsValidRtf(beschreibung) ?
                new Forms.RtfConverter().ConvertToTextFrom(beschreibung) : beschreibung;
        }

        #endregion Private Methods

        /// <summary>
        /// Age is measured from Erstellt_am, so AlterInTagen and the fallback TageText count days
        /// since creation.
        /// </summary>
        protected override DateTime? GetDatum()
        {
            return Erstellt_am;
        }

        /// <summary>
        /// With both flags true, the base texts read, for example, '3 Tage alt' and 'Gestern
        /// erstellt'.
        /// </summary>
        protected override bool ShowAlt()
        {
            return true;
        }

        protected override bool ShowErstellt()
        {
            return true;
        }

        /// <summary>
        /// Fällig_am drives FälligInTagen, which takes precedence over age in Tage, TageText and
        /// TageColor.
        /// </summary>
        protected override DateTime? GetFälligDatum()
        {
            return Fällig_am;
        }
    }
}
