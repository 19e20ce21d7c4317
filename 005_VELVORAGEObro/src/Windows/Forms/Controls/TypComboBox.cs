using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using Autofac;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// GBComboBox für Datenbanktypen. Der Name des zu wählenden Wertes kann im Datengitter über den Rechtsklick gesetzt werden.
    /// Zudem verweist die Combobox auf das Aussehen des Typs im Datengitter und kann diese Einstellung hier ändern.
    /// </summary>
    public class TypComboBox : GBComboBox
    {
		private string typ = string.Empty;
        /// <summary>
        /// Liste der Typen, die einen Filter für gesperrte Typen rendern
        /// </summary>
        private static string[] filterGesetztTypen = new string[] {
                                                                      "Auftragsart",
                                                                      "Adresstyp",
                                                                      "Tätigkeitsart",
                                                                      "Nebenkostenart",
                                                                      "Bemerkungsart",
                                                                      "Terminart",
                                                                      "Reiseart",
                                                                      "Vorgangsart",
                                                                      "Benutzer",
                                                                      "Instrument",
                                                                      "Konto",
		                                                              };
        /// <summary>
        /// List copy of the types above, used for the lookup in setGesperrtFilter.
        /// </summary>
        private static List<string> filterGesetztTypenList = new List<string>(filterGesetztTypen);

        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public TypComboBox()
		{
            // A null what leaves the selected columns to the base class.
            what = null;
		}
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="typ"></param>
        public TypComboBox(string typ) : this()
        {
            Typ = typ;
        }

        /// <summary>
        /// Wenn nötig wird hier ein filter zum nicht-Ausblenden vergebener Typen gesetzt
        /// </summary>
        private void setGesperrtFilter()
        {
            // Only the listed types hide locked entries and IDs of zero or below; other types keep
            // their existing filter.
            if (filterGesetztTypenList.Contains(typ))
                gesperrtfilter = "ID>0 AND gesperrt=0";
        }

        /// <summary>
        /// Gesperrte Typen sollen angezeigt werden
        /// </summary>
        public void ResetGesperrtFilter()
        {
            gesperrtfilter = string.Empty;
        }

        /// <summary>
        /// Anhand des Vorhandenseins des Kurznamens im Kurzname Einstellungswert kann der Name des Typs auch auf den Kurznamen geändert werden
        /// </summary>
        private void setDisplayName()
        {
            // Default width 65, reduced to 40 when the short name is shown.
            var width = 65;
            if (!DesignMode && Typ != null && GEObüroMain.GBEinstellungen != null)
            {
                // "Adresstyp " is prepended so address types always match, together with the
                // configured type names.
                string kurzname = "Adresstyp " + GEObüroMain.GBEinstellungen.KurznameInCombo;
                int kurznamenpos = kurzname.IndexOf(Typ);
                if (kurznamenpos >= 0)
                {
                    // Typ must be a whole word: it matches only if the next character is the end
                    // of the text or a non-letter, so "Auftrag" does not match "Auftragsart".
                    if (kurzname.Length <= kurznamenpos + Typ.Length || !char.IsLetter(kurzname[kurznamenpos + Typ.Length]))
                    {
                        displayName = "Kurzname+Char(9)+Name";
                        _order = "Kurzname";
                        width = 40;
                    }

                }
            }

            // A width the user or designer has set is never overwritten.
            if(!sizechanged) Width = width;
        }

        private bool sizechanged=false;

        protected override void OnSizeChanged(EventArgs e)
        {
            sizechanged = true;
            base.OnSizeChanged(e);
        }

        private bool showColor = true;

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public override bool ShowColor
        {
            // Hiding and overriding property to have the Image in the Visual Studio Designer
            get
            {
                // In the designer the stored flag is returned, so it can be serialized without the
                // runtime control.
                return DesignMode ? showColor : base.ShowColor;
            }
            set
            {
                base.ShowColor = value;
                showColor = value;
            }
        }

        /// <summary>
        /// Typ, der geladen werden soll.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        public override string Typ
        {
            // Hiding and overriding property to have the Image in the Visual Studio Designer
            get => typ;
            set
            {
                // Underscores are removed, so "_Auftragsart" and "Auftragsart" refer to the same
                // type.
                value = value?.Replace("_", "");
                if (typ != value)
                {
                    typ = value;
                    if (DesignMode)
                    {
                        return;
                    }
                    // Filter, display name and color depend on the type, so they are rebuilt only
                    // when the type really changes.
                    setGesperrtFilter();
                    setDisplayName();
                    // Applies the color setting again for the new type.
                    ShowColor = showColor;
                }
            }
        }
    }
}
