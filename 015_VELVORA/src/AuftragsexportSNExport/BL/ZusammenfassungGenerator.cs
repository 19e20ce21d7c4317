/*
 * Renders an auftragType as an HTML summary by walking its public properties recursively with
 * reflection. Plain values become bullet lines, strings are HTML-encoded, nested objects become
 * bold section headers with indented children, and arrays are listed item by item. Missing values
 * show a red "<Nicht vorhanden>" marker, and bullets for fields not judged optional get an
 * asterisk after the name, which the closing footnote explains. Property and type names are mapped
 * to German labels through DisplayNames, and the raw name is used when no entry exists. All
 * members are static and keep no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
namespace VELVORA.AuftragsexportSNExport.BL
{
    internal class ZusammenfassungGenerator
    {
        /// <summary>
        /// The angle brackets are HTML-escaped so the marker displays as text instead of being
        /// parsed as a tag.
        /// </summary>
        private const string NichtVorhanden = "<span style='color:red'>&lt;Nicht vorhanden&gt;</span>";
        /// <summary>
        /// Each indent level adds four non-breaking spaces, so level 2 adds eight.
        /// </summary>
        private const string IndentUnit = "&nbsp;&nbsp;&nbsp;&nbsp;";
        private const string LineBreak = "<br/>";

        public static string GetZusammenfassung(PortalSNExport.Model.PortalSn.auftragType? auftrag)
        {
            if (auftrag == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            AppendAuftrag(sb, auftrag, 0);
            // The footnote explains the asterisk that AppendBullet adds to required fields.
            sb.Append("<br/><i>* = Pflichtfeld</i>");

            return sb.ToString();
        }

        private static void AppendAuftrag(StringBuilder sb, PortalSNExport.Model.PortalSn.auftragType auftrag, int indent)
        {
            AppendObjectWithProperties(sb, auftrag, "Auftrag", indent);
        }

        /// <summary>
        /// A missing nested object becomes a single bullet, which always gets an asterisk, instead
        /// of a section header.
        /// </summary>
        private static void AppendNestedObject(StringBuilder sb, object? obj, string label, int indent)
        {
            if (obj == null)
            {
                AppendBullet(sb, $"{label}: {NichtVorhanden}", indent);
                return;
            }

            AppendObjectWithProperties(sb, obj, label, indent);
        }

        private static void AppendObjectWithProperties(StringBuilder sb, object obj, string label, int indent)
        {
            AppendSectionHeader(sb, label, indent);
            // Children are written one level deeper than their header.
            AppendAllProperties(sb, obj, indent + 1);
        }

        private static void AppendAllProperties(StringBuilder sb, object obj, int indent)
        {
            var propertyInfos = GetRelevantProperties(obj);
            foreach (var prop in propertyInfos)
            {
                var propName = GetPropertyName(obj, prop);

                var isOptional = IsOptionalField(obj, prop);

                // isOptional only affects the cases in AppendProperty that write a bullet; headers
                // for nested objects and arrays never get an asterisk.
                AppendProperty(sb, propName, prop.GetValue(obj), indent, isOptional);
            }
        }

        /// <summary>
        /// A field counts as optional if it has a Specified flag, has a Nullable&lt;T&gt; type, or
        /// is the one listed array; every other field is marked required.
        /// </summary>
        private static bool IsOptionalField(object parent, PropertyInfo prop)
        {
            if (HasSpecifiedProperty(parent, prop))
            {
                return true;
            }

            if (Nullable.GetUnderlyingType(prop.PropertyType) != null)
            {
                return true;
            }

            if (IsOptionalArrayField(parent, prop))
            {
                return true;
            }

            return false;
        }

        private static bool IsOptionalArrayField(object parent, PropertyInfo prop)
        {
            // vertreteneEigentuemer on bevollmaechtigterItemType is the only array treated as
            // optional.
            return parent is PortalSNExport.Model.PortalSn.bevollmaechtigterItemType
                && prop.Name == nameof(PortalSNExport.Model.PortalSn.bevollmaechtigterItemType.vertreteneEigentuemer);
        }

        private static bool HasSpecifiedProperty(object parent, PropertyInfo prop)
        {
            // This follows the XmlSerializer convention: for a property Xxx, a public bool
            // XxxSpecified marked XmlIgnore decides whether Xxx is written, so its presence marks
            // Xxx as optional.
            var specifiedProp = parent.GetType().GetProperty(prop.Name + "Specified");
            return specifiedProp != null
                && specifiedProp.PropertyType == typeof(bool)
                && Attribute.IsDefined(specifiedProp, typeof(XmlIgnoreAttribute));
        }

        private static string GetPropertyName(object parent, PropertyInfo prop)
        {
            // An empty name makes AppendProperty send an Items array to AppendAnonymousArray,
            // which lists the entries without a header or index numbers.
            if (IsHiddenItemsNameForUebernahmegebuehren(parent, prop))
            {
                return string.Empty;
            }

            return GetDisplayName(prop.Name);
        }

        private static bool IsHiddenItemsNameForUebernahmegebuehren(object parent, PropertyInfo prop)
        {
            return parent is PortalSNExport.Model.PortalSn.angabeUebernahmegebuehrenType
                && prop.Name == "Items";
        }

        private static void AppendProperty(StringBuilder sb, string name, object? value, int indent, bool isOptional = false)
        {
            // The order of the cases matters. string and string[] are matched before the Array and
            // value-type cases, bool and DateTime before the general value-type case, and
            // adresseType before the nested-object default.
            switch (value)
            {
                case null:
                    AppendBullet(sb, $"{name}: {NichtVorhanden}", indent, isOptional);
                    return;

                case string s:
                    AppendBullet(sb, $"{name}: {GetStringOrNotAvailable(s)}", indent, isOptional);
                    return;

                case bool b:
                    AppendBullet(sb, $"{name}: {TranslateBool(b)}", indent, isOptional);
                    return;

                case DateTime dt:
                    // The DateTime is formatted by its default ToString, which uses the current
                    // culture.
                    AppendBullet(sb, $"{name}: {dt}", indent, isOptional);
                    return;

                case string[] stringArray:
                    AppendStringArray(sb, name, stringArray, indent, isOptional);
                    return;

                case PortalSNExport.Model.PortalSn.adresseType adr:
                    // An address's fields are written at the caller's indent with no header, so
                    // the property name is dropped and the fields appear inline.
                    AppendAllProperties(sb, value, indent);
                    return;

                // For other arrays, a named array gets a header and numbered items, while an
                // unnamed one gets bare items.
                case Array array:
                    if (string.IsNullOrEmpty(name))
                    {
                        AppendAnonymousArray(sb, indent, array);
                        return;
                    }

                    var arrayOfItems = (IEnumerable)array;
                    AppendObjectArray(sb, name, arrayOfItems, indent);
                    return;

                // Enums, numbers and other structs are written through their ToString.
                case var valueType when valueType.GetType().IsValueType:
                    AppendBullet(sb, $"{name}: {value}", indent, isOptional);
                    return;

                default:
                    // Every other reference type becomes its own section, labelled with the
                    // display name.
                    AppendNestedObject(sb, value, name, indent);
                    return;
            };
        }

        private static void AppendAnonymousArray(StringBuilder sb, int indent, Array array)
        {
            // Items are labelled by type name only. A count of zero adds a single marker line
            // instead.
            bool hasItems = AppendEnumerableItems(sb, array, indent, withIndex: false) > 0;
            if (!hasItems)
            {
                AppendTextLine(sb, NichtVorhanden, indent);
            }
        }

        private static void AppendObjectArray(StringBuilder sb, string name, IEnumerable items, int indent)
        {
            AppendSectionHeader(sb, name, indent);
            bool hasItems = AppendEnumerableItems(sb, items, indent + 1) > 0;
            if (!hasItems)
            {
                AppendTextLine(sb, NichtVorhanden, indent + 1);
            }
        }

        private static void AppendStringArray(StringBuilder sb, string name, string[] values, int indent, bool isOptional = false)
        {
            // An empty string array is a single missing-value bullet; a null array has already
            // been handled by the null case in AppendProperty.
            if (values.Length == 0)
            {
                AppendBullet(sb, $"{name}: {NichtVorhanden}", indent, isOptional);
                return;
            }

            AppendStringArrayValues(sb, name, values, indent);
        }

        private static void AppendStringArrayValues(StringBuilder sb, string name, IEnumerable<string> values, int indent)
        {
            // This header line has no asterisk, because AppendTextLine does not add one.
            AppendTextLine(sb, $"{name}:", indent);
            foreach (var value in values)
            {
                AppendBullet(sb, GetStringOrNotAvailable(value), indent + 1);
            }
        }

        private static int AppendEnumerableItems(StringBuilder sb, IEnumerable items, int indent, bool withIndex = true)
        {
            // i counts every top-level item, nested lists included. Nested lists are flattened at
            // the same indent with their own numbering from 1, so for [A, [X], B] the labels are
            // "A 1", "X 1" and "B 3".
            int i = 0;

            foreach (var item in items)
            {
                i++;

                if (item is IEnumerable nestedList)
                {
                    AppendEnumerableItems(sb, nestedList, indent, withIndex);
                    continue;
                }

                AppendEnumerableItem(sb, item, i, withIndex, indent);
            }

            // The returned number counts top-level items only, and callers use it only to tell
            // empty from non-empty.
            return i;
        }

        private static void AppendEnumerableItem(StringBuilder sb, object item, int index, bool withIndex, int indent)
        {
            var itemLabel = GetEnumerableItemLabel(item, index, withIndex);
            AppendNestedObject(sb, item, itemLabel, indent);
        }

        private static string GetEnumerableItemLabel(object item, int index, bool withIndex)
        {
            // The label comes from the item's runtime type name through DisplayNames; for example,
            // a kontaktType item in position 2 becomes "Kontakt 2".
            var typeName = GetDisplayName(item.GetType().Name);
            if (!withIndex)
            {
                return typeName;
            }

            return $"{typeName} {index}";
        }

        private static void AppendBullet(StringBuilder sb, string text, int indent, bool isOptional = false)
        {
            var content = text;

            if (!isOptional)
            {
                // The asterisk goes before the first colon, so "Name: x" becomes "Name*: x". Text
                // without a colon is left unchanged.
                content = AddRequiredFieldMarker(text, content);
            }

            sb.Append(GetIndent(indent) + "&bull; " + content + LineBreak);
        }

        private static string AddRequiredFieldMarker(string text, string content)
        {
            int colonIndex = text.IndexOf(':');
            if (colonIndex >= 0)
            {
                content = text.Substring(0, colonIndex) + "*" + text.Substring(colonIndex);
            }

            return content;
        }

        private static void AppendSectionHeader(StringBuilder sb, string label, int indent)
        {
            // The colon sits inside the bold tags, and headers never carry the asterisk.
            sb.Append(GetIndent(indent) + "<b>" + label + ":</b><br/>");
        }

        private static void AppendTextLine(StringBuilder sb, string text, int indent)
        {
            sb.Append(GetIndent(indent) + text + LineBreak);
        }

        private static string GetStringOrNotAvailable(string? value)
        {
            // Null and empty strings both show the marker. Other strings are HTML-encoded so
            // markup in the data is displayed as text.
            return string.IsNullOrEmpty(value) ? NichtVorhanden : System.Net.WebUtility.HtmlEncode(value);
        }

        private static string TranslateBool(bool value)
        {
            return value ? "Ja" : "Nein";
        }

        private static string GetDisplayName(string propertyName)
        {
            // Names without an entry are returned unchanged.
            return DisplayNames.TryGetValue(propertyName, out var name) ? name : propertyName;
        }

        private static PropertyInfo[] GetRelevantProperties(object obj)
        {
            return obj.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => !IsSkippedProperty(p))
                .ToArray();
        }

        private static bool IsSkippedProperty(PropertyInfo prop)
        {
            // abmarkungQuelle is always shown, even if it matches one of the skip rules below.
            if (prop.Name == nameof(PortalSNExport.Model.PortalSn.abmarkungGrenzpunkte.abmarkungQuelle))
            {
                return false;
            }

            // The rules skip Specified flags, names starting with "xml", and properties marked
            // XmlIgnore or mapped to XML attributes, so only element-mapped data is listed.
            return prop.Name.EndsWith("Specified")
                || prop.Name.StartsWith("xml")
                || Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute))
                || Attribute.IsDefined(prop, typeof(XmlAttributeAttribute));
        }

        private static string GetIndent(int level)
        {
            // Level 0 gives an empty string.
            return string.Concat(Enumerable.Repeat(IndentUnit, level));
        }

        /// <summary>
        /// The keys are property names and, for list items, type names such as kontaktType; lookup
        /// is case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, string> DisplayNames = new()
        {
            // Model-Klassen
            { "auftragType", "Auftrag" },

            // Auftrag-Felder
            { "xmlErstellungsDatum", "XML Erstellungsdatum" },
            { "auftragsErstellungsDatum", "Erstellungsdatum" },
            { "auftragsAenderungsDatum", "Änderungsdatum" },
            { "auftragsNummer", "Auftragsnummer" },
            { "ausfuehrendeStelle", "Ausführende Stelle" },
            { "uebernehmendeStelle", "Übernehmende Stelle" },
            { "auftragsAnlass", "Auftragsanlass" },
            { "beantragteFlurstuecke", "Beantragte Flurstücke" },
            { "auftragsGebiet", "Auftragsgebiet" },
            { "antragsteller", "Antragsteller" },
            { "kostenschuldner", "Kostenschuldner" },
            { "bevollmaechtigte", "Bevollmächtigte" },
            { "angabenVerwaltungsakt", "Angaben Verwaltungsakt" },

            // Adresse-Felder
            { "name", "Name" },
            { "vorname", "Vorname" },
            { "organisation", "Firma" },
            { "email", "Email" },
            { "telefon", "Telefon" },
            { "hinweis", "Hinweis" },
            { "strasse", "Straße" },
            { "hnr", "Hausnummer" },
            { "plz", "PLZ" },
            { "ort", "Ort" },
            { "land", "Land" },
            { "schluessel", "Schlüssel" },

            // Verwaltungsakt
            { "geschaeftsbuchNummer", "Geschäftsbuchnummer" },
            { "geschaeftsbuchNummerLfdNr", "Geschäftsbuchnummer LfdNr" },
            { "kontakt", "Kontakt" },
            { "keinVerwaltungakt", "Kein Verwaltungsakt" },
            { "bestandskraftVerwaltungsakt", "Bestandskraft Verwaltungsakt" },
            { "verzichtAufRechtsbehelf", "Verzicht auf Rechtsbehelf" },
            { "rechtsbehelfEingelegt", "Rechtsbehelf eingelegt" },

            // Anlagen-Felder
            { "offenlegung", "Offenlegung" },
            { "anlagen", "Anlagen" },
            { "bda", "BDA" },
            { "ffa", "FFA" },
            { "ffUebersicht", "FF Übersicht" },
            { "ap", "AP" },
            { "strittigeGrenze", "Strittige Grenze" },
            { "strittigeGrenzeHinweis", "Strittige Grenze Hinweis" },
            { "katasterfehler", "Katasterfehler" },
            { "katasterfehlerHinweis", "Katasterfehler Hinweis" },
            { "abweichungNameAdresse", "Abweichung Name/Adresse" },
            { "sonstiges", "Sonstiges" },
            { "wkt", "WKT" },
            { "trennstueck", "Trennstück" },

            // Bevollmächtigter
            { "vertreteneEigentuemer", "Vertretene Eigentümer" },

            // Auftragsgebiet
            { "flurstuecke", "Flurstücke" },

            // Angabe Übernahmegebühren-Felder
            { "angabeUebernahmegebuehren", "Angabe Übernahmegebühren" },
            { "kontaktType", "Kontakt" },
            { "bevollmaechtigterItemType", "Bevollmächtigter" },
            { "kostenschuldnerItemType", "Kostenschuldner" },
            { "abmarkungGrenzpunkte", "Abmarkung Grenzpunkte" },
            { "aufnahmeGebaeude", "Aufnahme Gebäude" },
            { "aufnahmeNutzungFlurstueck", "Aufnahme Nutzung Flurstück" },
            { "grenzwiederherstellung", "Grenzwiederherstellung" },
            { "langgestreckteAnlage", "Langgestreckte Anlage" },
            { "flurstuecksBildung", "Flurstücksbildung" },
            { "sicherungGrenzmarken", "Sicherung Grenzmarken" },
            { "anteilUebernahmegebuehren", "Anteil Übernahmegebühren" },

            // Vermarkung
            { "anzahlGrenzpunkte", "Anzahl Grenzpunkte" },
            { "vor1991", "Vor 1991" },

            // Gebäude / NuF
            { "anzahl", "Anzahl" },
            { "flaeche", "Fläche" },

            // Linie / Langgestreckte Anlage
            { "streckenLaenge", "Streckenlänge" },
            { "innerhalbGeschlossenerOrtschaften", "Innerhalb geschlossener Ortschaften" },
            { "vierOderMehrVerkehrswege", "Vier oder mehr Verkehrswege" },

            // Flurstücksbildung
            { "kategorie", "Kategorie" },

            // Grenzmarken
            { "anzahlGrenzmarken", "Anzahl Grenzmarken" },
            { "abmarkungQuelle", "Abmarkung Quelle" },
        };
    }
}
