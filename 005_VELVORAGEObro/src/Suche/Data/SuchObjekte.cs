using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;

namespace VELVORA.GEObüro.Suche.Data
{
    /// <summary>
    /// All search objects the search window can offer: the searches with a page of their own, and
    /// for every table of the database a general table search named after the table without "GB"
    /// and with a trailing "*" (GBAuftrag gives "Auftrag*").
    /// </summary>
    public static class SuchObjekte
    {
        private const string TabellenPräfix = "GB";
        private const string TabellenSuchZeichen = "*";

        /// <summary>
        /// The searches that GBSuche builds a page of its own for.
        /// </summary>
        private static readonly (string name, string tabName)[] EigeneSuchen =
        {
            ("Auftrag", "GBAuftrag"),
            ("Adresse", "GBAdresse"),
            ("Rechnung", "GBRechnung"),
            ("Tagebuch", null),
            ("SQL", null),
            ("Mitarbeiter", "GBMitarbeiter"),
            ("Dokument", "GBDokument"),
            ("Termin", "GBTermin"),
            ("Gemarkung", "GBGemarkung"),
        };

        /// <summary>
        /// The name of the general table search for a search name: "Auftrag" gives "Auftrag*".
        /// </summary>
        public static string CreateTabellenSuchName(string suche)
        {
            return suche + TabellenSuchZeichen;
        }

        /// <summary>
        /// Every search object, numbered by its position in the list.
        /// </summary>
        public static List<SuchObjekt> GetAllSuchObjekte()
        {
            var namen = EigeneSuchen
                .Concat(GetTabellenNamen().Select(t => (CreateTabellenSuchName(t.Substring(TabellenPräfix.Length)), t)));

            return namen.Select((n, index) => new SuchObjekt(n.Item1, index, n.Item2)).ToList();
        }

        /// <summary>
        /// Hands the chosen search objects on first, checked and in their order, then every other
        /// search object unchecked. The others are numbered after the highest number of the chosen
        /// ones, so that each number stays unique once one of them is chosen too.
        /// </summary>
        public static void ProcessSuchObjekte(SuchObjekt[] ausgewählte, Action<SuchObjekt, bool> process)
        {
            ausgewählte = ausgewählte ?? new SuchObjekt[0];

            foreach (var suchObjekt in ausgewählte)
            {
                process(suchObjekt, true);
            }

            var nächsterWert = ausgewählte.Length == 0 ? 0 : ausgewählte.Max(s => s.Wert) + 1;
            foreach (var suchObjekt in GetAllSuchObjekte().Where(s => ausgewählte.All(a => a.Name != s.Name)))
            {
                suchObjekt.Wert = nächsterWert++;
                process(suchObjekt, false);
            }
        }

        private static IEnumerable<string> GetTabellenNamen()
        {
            var tabellen = new DataTable();
            using (var adapter = GBDB.Instance.CreateDataAdapter(
                "select name from sysobjects where xtype = 'U' and name like 'GB%' order by name"))
            {
                adapter.Fill(tabellen);
            }

            return tabellen.Rows.Cast<DataRow>()
                .Select(r => (string)r["name"])
                .Where(n => n.Length > TabellenPräfix.Length);
        }
    }
}
