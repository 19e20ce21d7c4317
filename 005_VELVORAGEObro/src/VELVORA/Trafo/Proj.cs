/*
 * Turns a coordinate system name into a ProjNet coordinate system in two steps: Definition finds
 * the entry's parameter text in an init file, then AusDefinition parses those "+key=value" tokens
 * and builds WKT text that the ProjNet factory reads. Geogcs builds the geographic part from the
 * ellipsoid, datum and shift values, and Projcs wraps it in a Transverse Mercator projection for
 * tmerc and utm. All members are static and read only the three tables below, so calls need no set
 * order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ProjNet.CoordinateSystems;

namespace VELVORA.Trafo
{
    /// <summary>
    /// Coordinate system definitions in the form of PROJ init files: the name "set:key" stands for the entry
    /// "&lt;key&gt; +proj=... &lt;&gt;" of the file "set" in the definitions directory ("#" starts a comment).
    /// Read are longlat/latlong, tmerc and utm (+zone, +south) with +lat_0, +lon_0, +k/+k_0, +x_0, +y_0 in degrees
    /// and metres, the ellipsoids bessel, GRS80, WGS84, intl and krass (+ellps), +datum=WGS84/potsdam and
    /// +towgs84 with three or seven values; each becomes a coordinate system of ProjNet.
    /// </summary>
    public class Proj
    {
        /// <summary>
        /// Per ellipsoid name, the two values written into the WKT SPHEROID: the semi-major axis in
        /// metres and the inverse flattening.
        /// </summary>
        private static readonly Dictionary<string, double[]> ellipsoide = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "bessel", new[] { 6377397.155, 299.1528128 } },
            { "GRS80", new[] { 6378137.0, 298.257222101 } },
            { "WGS84", new[] { 6378137.0, 298.257223563 } },
            { "intl", new[] { 6378388.0, 297.0 } },
            { "krass", new[] { 6378245.0, 298.3 } },
        };

        /// <summary>
        /// Per +datum name, the ellipsoid and the +towgs84 values it implies; Geogcs uses each only
        /// where the definition gives none.
        /// </summary>
        private static readonly Dictionary<string, string[]> daten = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "WGS84", new[] { "WGS84", "0,0,0" } },
            { "potsdam", new[] { "bessel", "598.1,73.7,418.2,0.202,0.045,-2.455,6.7" } },
        };

        /// <summary>
        /// Group 1 is the key between "&lt;" and "&gt;", group 2 the parameters up to the closing
        /// "&lt;&gt;"; parameters therefore cannot contain "&lt;".
        /// </summary>
        private static readonly Regex eintragRegex = new Regex(@"<([^<>]+)>([^<]*)<>");

        /// <summary>
        /// The coordinate system defined as name ("set:key") in the directory pfad.
        /// </summary>
        public static CoordinateSystem Erzeugen(string pfad, string name)
        {
            return AusDefinition(name, Definition(pfad, name));
        }

        /// <summary>
        /// The parameters of the entry, e.g. "+proj=longlat +ellps=WGS84 +datum=WGS84 +no_defs".
        /// </summary>
        public static string Definition(string pfad, string name)
        {
            // A null name gives -1, so it fails the check below like a name without a colon or one
            // that starts with it.
            int trenner = name?.IndexOf(':') ?? -1;
            if (trenner <= 0)
                throw new ArgumentException(string.Format("Der Name des Koordinatensystems '{0}' hat nicht die Form Datei:Schlüssel.", name));
            string datei = Path.Combine(pfad ?? "", name.Substring(0, trenner));
            string schlüssel = name.Substring(trenner + 1);
            if (!File.Exists(datei))
                throw new FileNotFoundException(string.Format("Die Koordinatensystemdefinitionen '{0}' fehlen.", datei), datei);

            // Everything after "#" on each line is dropped, and the lines are joined again, so one
            // entry may span several lines.
            string text = string.Join("\n", File.ReadAllLines(datei).Select(zeile => zeile.Split('#')[0]));
            foreach (Match eintrag in eintragRegex.Matches(text))
            {
                // Keys match ignoring case and surrounding blanks; the first matching entry wins,
                // and its whitespace runs collapse to single blanks.
                if (string.Equals(eintrag.Groups[1].Value.Trim(), schlüssel, StringComparison.OrdinalIgnoreCase))
                    return Regex.Replace(eintrag.Groups[2].Value, @"\s+", " ").Trim();
            }
            throw new ArgumentException(string.Format("Das Koordinatensystem '{0}' ist in '{1}' nicht definiert.", schlüssel, datei));
        }

        /// <summary>
        /// Builds the coordinate system from the PROJ parameters of a definition.
        /// </summary>
        public static CoordinateSystem AusDefinition(string name, string definition)
        {
            Dictionary<string, string> p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string teil in definition.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Only the first "=" splits, so a value may hold further "=" signs; a flag such as
                // "+south" gets "" as its value, and a repeated key keeps its last value.
                string[] kv = teil.TrimStart('+').Split(new[] { '=' }, 2);
                p[kv[0]] = kv.Length > 1 ? kv[1] : "";
            }

            string geogcs = Geogcs(name, p);
            string wkt;
            // The keys ignore case, but the projection value itself must be written in lower case
            // to match.
            switch (Wert(p, "proj", null))
            {
                case "longlat":
                case "latlong":
                    wkt = geogcs;
                    break;
                case "tmerc":
                    // "+k" takes precedence over "+k_0", and the scale factor defaults to 1.
                    wkt = Projcs(name, geogcs, Zahl(p, "lat_0", 0), Zahl(p, "lon_0", 0), Zahl(p, "k", Zahl(p, "k_0", 1)), Zahl(p, "x_0", 0), Zahl(p, "y_0", 0), p);
                    break;
                case "utm":
                    double zone = Zahl(p, "zone", double.NaN);
                    if (double.IsNaN(zone))
                        throw new NotSupportedException(string.Format("Für '{0}' fehlt die UTM-Zone (+zone).", name));
                    // The central meridian follows from the zone, e.g. zone 32: 32 * 6 - 183 = 9
                    // degrees; "+south" sets the false northing to 10000000 m.
                    wkt = Projcs(name, geogcs, 0, zone * 6 - 183, 0.9996, 500000, p.ContainsKey("south") ? 10000000 : 0, p);
                    break;
                default:
                    throw new NotSupportedException(string.Format("Die Projektion '{0}' von '{1}' wird nicht unterstützt.", Wert(p, "proj", ""), name));
            }
            return new CoordinateSystemFactory().CreateFromWkt(wkt);
        }

        private static string Geogcs(string name, Dictionary<string, string> p)
        {
            string ellipsoid = Wert(p, "ellps", null);
            string towgs84 = Wert(p, "towgs84", null);
            string datum = Wert(p, "datum", null);
            if (datum != null)
            {
                if (!daten.TryGetValue(datum, out string[] d))
                    throw new NotSupportedException(string.Format("Das Datum '{0}' von '{1}' wird nicht unterstützt.", datum, name));
                // Explicit +ellps and +towgs84 override the datum's values, e.g. "+datum=potsdam
                // +ellps=intl" uses intl with potsdam's shift.
                ellipsoid = ellipsoid ?? d[0];
                towgs84 = towgs84 ?? d[1];
            }
            if (ellipsoid == null || !ellipsoide.TryGetValue(ellipsoid, out double[] e))
                throw new NotSupportedException(string.Format("Das Ellipsoid '{0}' von '{1}' wird nicht unterstützt.", ellipsoid, name));

            string toWgs84 = "";
            if (towgs84 != null)
            {
                // Values use "." as decimal point; a value that does not parse makes double.Parse
                // throw.
                double[] werte = towgs84.Split(',').Select(w => double.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                if (werte.Length != 3 && werte.Length != 7)
                    throw new NotSupportedException(string.Format("+towgs84 von '{0}' braucht drei oder sieben Werte.", name));
                // Three values (a translation only) are padded with four zeros to the seven that
                // TOWGS84 takes, e.g. "1,2,3" gives TOWGS84[1,2,3,0,0,0,0].
                toWgs84 = ",TOWGS84[" + string.Join(",", werte.Concat(new double[7 - werte.Length]).Select(Text)) + "]";
            }
            return string.Format("GEOGCS[\"{0}\",DATUM[\"{1}\",SPHEROID[\"{2}\",{3},{4}]{5}],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]",
                name, datum ?? ellipsoid, ellipsoid, Text(e[0]), Text(e[1]), toWgs84);
        }

        private static string Projcs(string name, string geogcs, double lat0, double lon0, double k, double x0, double y0, Dictionary<string, string> p)
        {
            // Without "+units" the unit is metres; any other unit is rejected, because the WKT
            // unit is fixed to metre.
            string einheit = Wert(p, "units", "m");
            if (einheit != "m")
                throw new NotSupportedException(string.Format("Die Einheit '{0}' von '{1}' wird nicht unterstützt.", einheit, name));
            return string.Format("PROJCS[\"{0}\",{1},PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",{2}],PARAMETER[\"central_meridian\",{3}],PARAMETER[\"scale_factor\",{4}],PARAMETER[\"false_easting\",{5}],PARAMETER[\"false_northing\",{6}],UNIT[\"metre\",1]]",
                name, geogcs, Text(lat0), Text(lon0), Text(k), Text(x0), Text(y0));
        }

        private static string Wert(Dictionary<string, string> p, string schlüssel, string vorgabe)
        {
            return p.TryGetValue(schlüssel, out string wert) ? wert : vorgabe;
        }

        private static double Zahl(Dictionary<string, string> p, string schlüssel, double vorgabe)
        {
            // A missing key gives the default; Zahl(p, "zone", NaN) uses NaN so that the caller
            // can tell a missing zone apart.
            return p.TryGetValue(schlüssel, out string wert) ? double.Parse(wert, CultureInfo.InvariantCulture) : vorgabe;
        }

        private static string Text(double wert)
        {
            // The round-trip format keeps every digit, so the value read back from the WKT equals
            // the double written.
            return wert.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
