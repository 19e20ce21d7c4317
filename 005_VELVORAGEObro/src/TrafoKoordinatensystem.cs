using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro
{
    partial class Parameter
    {
        public partial class GEObüroEinstellungen
        {
            /// <summary>
            /// The coordinate system of the order data (setting AuftragsTrafo), named as in PROJ:
            /// "set:key" for the entry key of the definitions file set in TrafoPfad (e.g.
            /// "velvora:gk3-d", "epsg:25832"). Stored in the settings by its name; the property
            /// grid offers the defined systems (TrafoKoordinatensystemConverter).
            /// </summary>
            [TypeConverter(typeof(TrafoKoordinatensystemConverter))]
            public class TrafoKoordinatensystem : ITrafoKoordinatensystem
            {
                public TrafoKoordinatensystem()
                {
                }

                public TrafoKoordinatensystem(string name)
                {
                    Name = name;
                }

                [XmlText]
                public string Name { get; set; }

                public override string ToString() => Name ?? string.Empty;
            }

            /// <summary>
            /// Converts TrafoKoordinatensystem to and from its name and lists the systems defined
            /// in the PROJ init files of the settings' TrafoPfad (every file without extension;
            /// "# text" right before an entry describes it).
            /// </summary>
            public class TrafoKoordinatensystemConverter : StringConverter
            {
                private static readonly Regex eintrag = new Regex(@"^\s*<([^<>]+)>");

                /// <summary>
                /// One defined system: its name ("set:key") and a description for lists.
                /// </summary>
                public class Koordinatensystem
                {
                    public Koordinatensystem(string name, string beschreibung)
                    {
                        Name = name;
                        Beschreibung = beschreibung;
                    }

                    public string Name { get; }

                    public string Beschreibung { get; }

                    public override string ToString() => Beschreibung;
                }

                /// <summary>
                /// The systems of the settings' definitions directory; empty when there are no
                /// settings (designer) or no directory.
                /// </summary>
                public List<Koordinatensystem> KoordinatensystemListe => Lies(GEObüroMain.GBEinstellungen?.TrafoPfad);

                /// <summary>
                /// Reads the systems of the PROJ init files in the directory, sorted by file and
                /// in file order.
                /// </summary>
                public static List<Koordinatensystem> Lies(string pfad)
                {
                    var liste = new List<Koordinatensystem>();
                    if (string.IsNullOrEmpty(pfad) || !Directory.Exists(pfad))
                        return liste;
                    foreach (var datei in Directory.GetFiles(pfad).Where(d => Path.GetExtension(d).Length == 0).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                    {
                        string set = Path.GetFileName(datei);
                        string kommentar = null;
                        foreach (var zeile in File.ReadLines(datei))
                        {
                            var text = zeile.Trim();
                            if (text.StartsWith("#"))
                            {
                                kommentar = text.TrimStart('#').Trim();
                                continue;
                            }
                            var treffer = eintrag.Match(text);
                            if (treffer.Success)
                            {
                                string name = set + ":" + treffer.Groups[1].Value.Trim();
                                liste.Add(new Koordinatensystem(name, string.IsNullOrEmpty(kommentar) ? name : $"{kommentar} ({name})"));
                            }
                            kommentar = null;
                        }
                    }
                    return liste;
                }

                public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

                // Names that are not in the list may be typed in as well.
                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    return new StandardValuesCollection(KoordinatensystemListe.Select(k => new TrafoKoordinatensystem(k.Name)).ToList());
                }

                public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
                {
                    if (value is string text)
                        return new TrafoKoordinatensystem(text.Trim());
                    return base.ConvertFrom(context, culture, value);
                }

                public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
                {
                    if (destinationType == typeof(string) && value is TrafoKoordinatensystem system)
                        return system.Name ?? string.Empty;
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
        }
    }
}
