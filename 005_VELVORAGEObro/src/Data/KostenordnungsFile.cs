/*
 * Reads the metadata of a fee schedule file from its file name. Character 1 and 2 are the code, 3
 * and 4 the month, and 5 and 6 the two-digit year; character 0 is not read. From these, the class
 * builds a display name and a date. It also decides whether the file is the newest of the
 * available files with the same code and whether it is an HOAI file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
    public class KostenordnungsFile
    {
        private readonly string kostenordnungsFilePath;
        private readonly string[] availableKos;
        private readonly Hashtable koNamen;
        private const string hoaiKennung = "ho";

        public KostenordnungsFile(string kostenordnungsFilePath, string[] availableKos, Hashtable koNamen)
        {
            this.kostenordnungsFilePath = kostenordnungsFilePath;
            this.availableKos = availableKos;
            this.koNamen = koNamen;
        }

        public string GetKoName()
        {
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(kostenordnungsFilePath);
            var monat = GetMonat(fileNameWithoutExtension);
            var monatString = GetMonatString(monat);
            var jahr = GetJahr(fileNameWithoutExtension);
            // The code is upper-cased before it is looked up in the KONamen table of the main
            // form's KostenordnungsManager, not in the table passed to the constructor.
            var kennung = fileNameWithoutExtension.Substring(1, 2).ToUpper();

            return $"{GEObüroMain.gbform.KostenordnungsManager.KONamen[kennung]} {monatString} {jahr}";
        }

        public bool IsAktuell()
        {
            var kennung = GetLänderkennung(kostenordnungsFilePath);
            var typedKos = GetAvailableKosForKennung(kennung);
            // Compares dates of all available files with the same code, case-sensitively. The
            // result is true only when this exact path string is the newest one.
            var newestKo = typedKos.OrderByDescending(o => GetDatum(o)).First();
            return kostenordnungsFilePath == newestKo;
        }

        public bool IsHoai()
        {
            var ko = GetLänderkennung(kostenordnungsFilePath).ToLower();
            // The code is lower-cased, so "HO" and "ho" both count.
            return ko.StartsWith(hoaiKennung);
        }
        private string GetLänderkennung(string ko)
        {
            return Path.GetFileNameWithoutExtension(ko).Substring(1, 2);
        }

        private IEnumerable<string> GetAvailableKosForKennung(string kennung)
        {
            return availableKos.Where(o => GetLänderkennung(o) == kennung);
        }

        public DateTime GetDatum()
        {
            return GetDatum(kostenordnungsFilePath);
        }

        private DateTime GetDatum(string ko)
        {
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ko);
            var monat = GetMonat(fileNameWithoutExtension);

            return new DateTime(GetJahr(fileNameWithoutExtension), monat, 1);
        }

        private int GetJahr(string fileNameWithoutExtension)
        {
            // A first year digit of 8 or higher means the 1900s, otherwise the 2000s. For example,
            // a name "xby0312" gives code "by", month 3 and year 2012.
            var jahresKennung = fileNameWithoutExtension[5] >= '8' ? "19" : "20";
            var jahr = fileNameWithoutExtension.Substring(5, 2);
            return Convert.ToInt16(jahresKennung + jahr);
        }

        private int GetMonat(string fileNameWithoutExtension)
        {
            return Convert.ToInt16(fileNameWithoutExtension.Substring(3, 2));
        }

        private string GetMonatString(int monat)
        {
            // The first entry only fills index 0, so month numbers 1 to 12 index the names
            // directly.
            var monate = new[] { "leer", "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };

            return monate[monat];
        }

        public string GetKoVersion()
        {
            // Reads the file version from the file's version resource, which may be null when none
            // is present.
            var version = FileVersionInfo.GetVersionInfo(kostenordnungsFilePath);
            return version.FileVersion;
        }
    }
}
