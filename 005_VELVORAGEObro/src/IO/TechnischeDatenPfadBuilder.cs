/*
 * Turns configured technical-data locations into concrete directories and file names for an order.
 * GetSuchPfade builds the ordered search list: first the path stored on the order row in the
 * database, then the paths of the given programs, then the global data paths from the settings,
 * with duplicates removed. GetKonvertiertenPfad resolves one entry by replacing placeholders,
 * collapsing doubled backslashes while keeping a UNC prefix, and resolving a wildcard in the last
 * folder name. GetNeueDateiPfad uses both to place a new file in the first existing search
 * directory, creating the first candidate when none exists.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.IO
{
    public class TechnischeDatenPfadBuilder
    {
        /// <summary>
        /// Used by GetNeueDatei only; GetKonvertiertenPfad uses the replacer of
        /// TechnischeDatenWrapper instead.
        /// </summary>
        private readonly VariablenErsetzer ersetzer = new VariablenErsetzer();

        public string GetNeueDatei(TechnischesProgramm programm, int auftragsID)
        {
            string fileName = ersetzer.Konvertiere(programm.Neu, auftragsID);
            // The first configured file type becomes the extension, so Dateitypen needs at least
            // one entry; a converted name "A12" with type "dwg" gives "A12.dwg".
            string extension = programm.Dateitypen[0];

            return fileName + "." + extension;
        }

        public string GetNeueDateiPfad(TechnischesProgramm programm, int auftragsID, string path = null)
        {
            string fileName = GetNeueDatei(programm, auftragsID);

            // A passed path is used as is and only null triggers the search. If the search finds
            // no candidate at all it returns null, which Path.Combine rejects with
            // ArgumentNullException.
            return Path.Combine(path ?? GetFirstExistierendenPfad(programm, auftragsID), fileName);
        }

        private string GetFirstExistierendenPfad(TechnischesProgramm programm, int auftragsID)
        {
            List<PfadInfo> pfade = GetSuchPfade(new [] { programm }, auftragsID);
            string existierenderPfad = null;
            string erstMöglichePfad = null;

            // Paths are checked in search order and the first existing one wins; the first
            // converted path is remembered as the fallback.
            foreach (var pfad in pfade)
            {
                string konvertiertenPfad = GetKonvertiertenPfad(pfad.Pfad, auftragsID);

                if (erstMöglichePfad == null)
                    erstMöglichePfad = konvertiertenPfad;

                if (Directory.Exists(konvertiertenPfad))
                {
                    existierenderPfad = konvertiertenPfad;
                    break;
                }
            }

            // When no directory exists, the first candidate is created and returned, so the result
            // is null only for an empty search list.
            if (existierenderPfad == null && erstMöglichePfad != null)
            {
                Directory.CreateDirectory(erstMöglichePfad);
                existierenderPfad = erstMöglichePfad;
            }

            return existierenderPfad;
        }

        /// <summary>
        /// Legt der Suchpfad Liste anhand der aktuellen Druckbelegdatei, dessen Parametereistellungen und zusätzlichen Daten fest.
        /// </summary>
        /// <param name="programme"></param>
        /// <param name="auftragsID">Auftragsid wird für den evtl gespeicherten Auftragsdatenpfad verwendet. Evtl 0</param>
        /// <returns></returns>
        public List<PfadInfo> GetSuchPfade(TechnischesProgramm[] programme, int auftragsID)
        {
            List<PfadInfo> pfade = new List<PfadInfo>();
            string auftragsDatenPfad = null;

            // The database is queried only for positive ids; 0 means there is no stored order
            // path.
            if (auftragsID > 0)
                auftragsDatenPfad = getAuftragsDatenpfad(auftragsID);

            CreateSuchPfadList(auftragsDatenPfad, pfade, programme);

            //doppelte entfernen
            pfade = pfade.Distinct().ToList();

            return pfade;
        }

        private void CreateSuchPfadList(string auftragsDatenPfad, List<PfadInfo> pfade, TechnischesProgramm[] programme)
        {
            pfade.Clear();

            //zuerst gespeicherten Datenpfad verwenden
            if (auftragsDatenPfad != null && auftragsDatenPfad.Length > 0)
            {
                PfadInfo pfadInfo = new PfadInfo(auftragsDatenPfad);
                pfade.Add(pfadInfo);
            }

            //1. programmspezifischer Suchpfad hinzufügen
            if (programme != null)
                addPfade(programme, pfade);

            //2. datenspezifischer Suchpfad hinzufügen
            foreach (TechnischerDatenPfad pfad in GEObüroMain.GBEinstellungen.DatenPfad)
                pfade.Add(pfad);
        }

        private void addPfade(TechnischesProgramm[] programme, List<PfadInfo> pfade)
        {
            foreach (var programm in programme)
                addPfade(programm, pfade);
        }

        private void addPfade(TechnischesProgramm programm, List<PfadInfo> pfade)
        {
            foreach (TechnischerDatenPfad pfad in programm.Pfade)
            {
                // Empty entries and entries already in the list are skipped here. The global data
                // paths added afterwards get no such check and are only filtered by the Distinct
                // in GetSuchPfade.
                if (pfad.Pfad.Length > 0 && !pfade.Contains(pfad))
                    pfade.Add(pfad);
            }
        }

        /// <summary>
        /// Liest den in der Datenbank gespeicherten Datenpfad für den Auftrag.
        /// </summary>
        /// <param name="auftragsID"></param>
        /// <returns></returns>
        protected string getAuftragsDatenpfad(int auftragsID)
        {
            // Returns null when no order row matches. A database NULL becomes an empty string
            // through Convert.ToString, and CreateSuchPfadList then skips it.
            string sqlQuery = "select TechnikPfad from GBAuftrag WHERE id=" + auftragsID;
            string technikPfad = null;

            using (OleDbDataReader reader = GBDB.Instance.CreateCommand(sqlQuery).ExecuteReader())
            {
                if (reader.Read())
                    technikPfad = Convert.ToString(reader[0]);
            }

            return technikPfad;
        }

        /// <summary>
        /// Ersetzt die Platzhalter und die doppelten Pfad-Separierungszeichen. UNC-Pfade beginnen immer mit '\\'.
        /// </summary>
        /// <param name="pfad"></param>
        /// <param name="auftragsID"></param>
        /// <returns></returns>
        public string GetKonvertiertenPfad(string pfad, int auftragsID)
        {
            // Checked before collapsing, because collapsing turns the leading "\\" into "\". For
            // example, "\\srv\\a" becomes "\srv\a" and is then restored to "\\srv\a".
            bool unc = pfad.StartsWith(@"\\");

            //Pfad ersetzen
            pfad = TechnischeDatenWrapper.ersetzer.Konvertiere(pfad, auftragsID);

            //doppelte '\' ersetzen, denn VB streicht '\\' 
            pfad = replace(pfad, @"\\", @"\");

            //UNC- Pfad muß mit '\\' beginne, deshalb wieder zurück setzen
            if (unc)
                pfad = @"\" + pfad;

            //evtl. Wildcards im Dateinamen enthalten
            var filename = !string.IsNullOrEmpty(pfad) ? Path.GetDirectoryName(pfad) : null;

            // Only the directory part is tested for wildcards. For "C:\D\A1*\x.dwg" the parent
            // "C:\D" is searched for folders matching "A1*", and the first returned match, say
            // "C:\D\A12", gives "C:\D\A12\x.dwg". Without a match every "*" and "?" is removed,
            // giving "C:\D\A1\x.dwg". Wildcards that appear only in the file name are left in
            // place.
            if (filename != null && filename.IndexOfAny("*?".ToCharArray()) >= 0)
            {
                string directory = Path.GetDirectoryName(filename);
                string path = Path.GetFileName(filename);
                bool foldernExists = false;

                if (Directory.Exists(directory))
                {
                    string[] folders = Directory.GetDirectories(directory, path);
                    if (folders.Length > 0)
                    {
                        pfad = Path.Combine(folders[0], Path.GetFileName(pfad));
                        foldernExists = true;
                    }
                }

                if (!foldernExists)
                {
                    //Wildcards entfernen
                    pfad = pfad.Replace("*", "").Replace("?", "");
                }
            }

            return pfad;
        }

        /// <summary>
        /// Ersetzt doppelte Strings
        /// </summary>
        /// <param name="source"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        private string replace(string source, string oldValue, string newValue)
        {
            // Repeats Replace until a pass no longer shortens the string, so runs of any length
            // shrink fully: three backslashes become two, then one.
            string strNeu = source;
            int differenz = 1;

            while (differenz > 0)
            {
                int laengeVorher = strNeu.Length;

                strNeu = strNeu.Replace(oldValue, newValue);

                int laengeNachher = strNeu.Length;

                differenz = laengeVorher - laengeNachher;
            }

            return strNeu;
        }
    }
}
