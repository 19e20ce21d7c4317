/*
 * Type converter that lets a property grid show and edit a module class name as the module's
 * display name, chosen from a fixed drop-down. The stored value is the Klassenname. ConvertTo maps
 * a class name to the module Name, and ConvertFrom maps a chosen Name back to the Klassenname,
 * both by searching the modules returned from Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies.
 * GetStandardValues builds the list from licensed modules, leaving out two fixed classes.
 * Depending on the ModulFilterAnzeige setting, it keeps only the newest one or two modules per
 * Land. An empty entry comes first and displays as "Automatisch".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base {
    /// <summary>
    /// Konvertiert den Klassenname zum Namen in den Liste der Anzeigen.
    /// </summary>
    public class ÖrfModulConverter : TypeConverter {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(string)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Exclusive, so the user can only pick from the drop-down and cannot type free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // A name that matches no module yields null.
            return GetKlassenNamenFrom((string)value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null or empty class name displays as "Automatisch"; a class name that matches no
            // module displays as "(nicht gefunden)".
            if (string.IsNullOrEmpty((string)value))
            {
                return "Automatisch";
            }

            return GetDisplayValue(value);
        }

        private object GetKlassenNamenFrom(string name) {
            var modul = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies().FirstOrDefault(o => o.Name == name);
            return modul?.Klassenname;
        }

        private object GetDisplayValue(object value) {
            string klassenname = (string)value;
            if (!string.IsNullOrEmpty(klassenname)) {
                return GetKurznameFrom(klassenname);
            }
            return null;
        }

        private string GetKurznameFrom(string modulKlassenname) {
            var modul = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies().FirstOrDefault(o => o.Klassenname == modulKlassenname);
            return modul?.Name ?? "(nicht gefunden)";
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            IEnumerable<IAbrechnungsmodul> result = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies()
                   .Where(modul => modul.Klassenname != "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul"
                                   &&
                                   modul.Klassenname != "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul" &&
                                   modul.IsLizenziert);

            // zeilen is how many modules to keep per Land: 1 for Aktuell, 2 for Letzte_2, and 0,
            // meaning no limit, for any other setting.
            int zeilen = 0;
            if (VELVORA.GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen.ModulFilterAnzeige == Parameter.GEObüroEinstellungen.ModulFilter.Aktuell) {
              zeilen = 1;
            } else if (GEObüroMain.GBEinstellungen.ModulFilterAnzeige == Parameter.GEObüroEinstellungen.ModulFilter.Letzte_2) {
              zeilen = 2;
            }
            IEnumerable<IAbrechnungsmodul> abrechnungsmodule = result;
            if (zeilen > 0) {
              // Groups by Land and keeps the newest entries by parsed Datum; e.g. with Letzte_2
              // and three modules for one Land, only the two with the latest Datum remain. Datum
              // must be parsable by DateTime.Parse under the current culture.
              abrechnungsmodule = result.GroupBy(item => item.Land)
                .Select(newGroup => newGroup.OrderByDescending(i => DateTime.Parse(i.Datum)).Take(zeilen)).SelectMany(g => g);
            }
            // The final order is by Land, then newest Datum first, and only class names are kept.
            var liste = abrechnungsmodule
                .OrderBy(m => m.Land)
                .ThenByDescending(m => DateTime.Parse(m.Datum))
                .Select(m => m.Klassenname)
                .ToList();
            // The empty string at index 0 is the "Automatisch" choice.
            liste.Insert(0, string.Empty);
            return new StandardValuesCollection(liste);
        }
    }
}
