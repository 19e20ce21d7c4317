using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using VELVORA.GEObüro;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.SFibuExport;
using Xunit;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// The export to the city treasury (SFibu) in the CIP layout, with the program's CIP settings:
    /// one fixed-width record per booking of the invoices, and the control list read back from the
    /// file.
    /// </summary>
    public class SFibuExportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-sfibu-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public SFibuExportTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>The bookings as the CIP query delivers them, ordered by the invoice number without sign.</summary>
        private static DataTable Buchungen()
        {
            var table = new DataTable();
            foreach (var (name, typ) in new[] { ("nummer", typeof(long)), ("datum", typeof(DateTime)), ("betrag", typeof(decimal)),
                         ("rechdatum", typeof(DateTime)), ("frist", typeof(DateTime)), ("adressID", typeof(int)), ("Anrede", typeof(string)),
                         ("Vorname", typeof(string)), ("Nachname", typeof(string)), ("Firma", typeof(string)), ("Abteilung", typeof(string)),
                         ("strasse", typeof(string)), ("plz", typeof(string)), ("ort", typeof(string)), ("postfach", typeof(string)),
                         ("postfachplz", typeof(string)), ("postfachort", typeof(string)), ("Kontonummer", typeof(int)), ("Nation", typeof(string)),
                         ("StornoNummer", typeof(long)) })
                table.Columns.Add(name, typ);
            var februar = new DateTime(2024, 2, 1);
            // The cancellation of invoice 4700 to a post-office box, then invoice 4711 with its VAT and revenue bookings.
            table.Rows.Add(-4700L, februar, -50m, februar, DBNull.Value, 43, "", "Jan", "Maier", "", "Bauamt",
                DBNull.Value, "73728", "Esslingen", "1234", "73701", "Esslingen", 4711, "D", 4700L);
            foreach (var (betrag, konto) in new[] { (19m, 1776), (100m, 4711) })
                table.Rows.Add(4711L, februar.AddDays(13), betrag, februar.AddDays(13), new DateTime(2024, 3, 15), 42, "herrn", "Paul", "Berg", "", "",
                    "Hauptstr. 12a", "70173", "Stuttgart", "", "", "", konto, "D", DBNull.Value);
            return table;
        }

        private static string Satz(string adresse, string konto, string fällig, string betrag, string anrede, string name, string vorname,
            string abteilung, string strasse, string nummer, string zusatz, string plz, string ort, string rechnung, string datum) =>
            "1" + "07" + adresse + "   " + konto + fällig + betrag + new string(' ', 9) + anrede + name.PadRight(30) + vorname.PadRight(30)
            + abteilung.PadRight(30) + strasse.PadRight(30) + nummer.PadRight(4) + zusatz.PadRight(4) + "D  " + plz.PadLeft(6) + ort.PadRight(30)
            + ("RE.Nr. " + rechnung).PadRight(20) + " vom " + datum + new string(' ', 76);

        [Fact]
        public void CipExport_WritesOneRecordPerBookingAndTheControlListSumsThem()
        {
            var cip = new CIPEinstellungen { KzEa = "1", Gkz = "07", AdressNummerBasis = 1000000000 };
            cip.Anreden.Add(new SFibu.Anrede(1, "Herrn"));
            cip.Anreden.Add(new SFibu.Anrede(2, "Frau"));
            cip.Anreden.Add(new SFibu.Anrede(3, "<leer>"));
            var parameter = Fake<ISFibuParameter>.Of(("TempVerzeichnis", dir), ("DruckPfad", dir));
            var sfibu = new SFibuCIP(parameter, Fake<ISFibuData>.Of(("CreateTable", Buchungen())), Fake<IAdressDataManager>.Of(), cip);

            sfibu.Export(new DateTime(2024, 2, 29), false);
            sfibu.WriteReport();

            // Address number = base + address; last three digits of the account; the deadline, else
            // the process date; the amount in cents, a cancellation with a trailing minus; salutation key;
            // a post-office box with its own postcode.
            Assert.Equal(new[]
            {
                Satz("1000000043", "711", "20240201", "00000005000-", "3", "Maier", "Jan", "Bauamt", "Postfach 1234", "", "", "73701", "Esslingen", "-4700", "01.02.2024"),
                Satz("1000000042", "776", "20240315", "000000001900", "1", "Berg", "Paul", "", "Hauptstr.", "12", "a", "70173", "Stuttgart", "4711", "14.02.2024"),
                Satz("1000000042", "711", "20240315", "000000010000", "1", "Berg", "Paul", "", "Hauptstr.", "12", "a", "70173", "Stuttgart", "4711", "14.02.2024"),
            }, File.ReadAllLines(Path.Combine(dir, "SOLLVERM.TXT")));
            string[][] liste = File.ReadAllLines(Path.Combine(dir, "0.txt"))
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            Assert.Equal(new[]
            {
                new[] { "1000000043", "Maier,", "Jan", "711", "01.02.2024", "-50,00", "-4700" },
                new[] { "1000000042", "Berg,", "Paul", "776", "14.02.2024", "19,00", "4711" },
                new[] { "1000000042", "Berg,", "Paul", "711", "14.02.2024", "100,00", "4711" },
                new[] { "Summe:", "69,00" },
            }, liste.Skip(4).Where(felder => felder.Length > 1));
        }

        /// <summary>
        /// Exports one invoice to the Benda (SFibuBW) layout: its 19 % booking is offset by a
        /// correction at the same rate, so only the 7 % booking is left.
        /// </summary>
        private string[] BendaExport()
        {
            var table = new DataTable();
            foreach (var (name, typ) in new[] { ("nummer", typeof(long)), ("StornoNummer", typeof(long)), ("ustSatz", typeof(float)),
                         ("betrag", typeof(decimal)), ("Ust", typeof(decimal)), ("buchungszeichen", typeof(string)), ("datum", typeof(DateTime)),
                         ("frist", typeof(DateTime)), ("betreff", typeof(string)), ("Firma", typeof(string)), ("haushaltsstelle", typeof(string)) })
                table.Columns.Add(name, typ);
            foreach (var (ust, betrag) in new[] { (19f, 100m), (19f, -100m), (7f, 50m) })
                table.Rows.Add(4711L, DBNull.Value, ust, betrag, DBNull.Value, "5.2000.000001.3", new DateTime(2024, 2, 14), new DateTime(2024, 3, 15),
                    "Vermessung", "Berg GmbH", "");
            var bw = Fake<IBWEinstellungen>.Of(("Dbs", "DBS"), ("DatenArt", "DA"), ("DatenTrägerNummer", "1"), ("Ags", "123456"),
                ("Ortskennziffer", "1234"), ("ErfassungsArt", "ERF"));
            var sfibu = new SFibuBW(Fake<ISFibuParameter>.Of(("TempVerzeichnis", dir)), bw, Fake<ISFibuData>.Of(("CreateTable", table)),
                Fake<IAdressDataManager>.Of(("IsFirmaRow", true)), Fake<IAdresse>.Of());

            sfibu.Export(new DateTime(2024, 2, 29), false);

            return File.ReadAllLines(Directory.GetFiles(dir, "*.SFI").Single());
        }

        [Fact]
        public void BendaExport_WritesEachRecordOnItsOwnLine()
        {
            string[] sätze = BendaExport();

            // Two header records, the 7 % booking in two records, and the two trailers.
            Assert.Equal(6, sätze.Length);
            Assert.All(sätze, satz => Assert.Matches("^0128.{123}F$", satz));
        }

        [Fact]
        public void BendaExport_TrailersCountOnlyTheWrittenEntries()
        {
            string[] sätze = BendaExport();

            // One entry; the type 4 trailer adds the four header and trailer records.
            Assert.StartsWith("01283F10ERF   0001  !", sätze[4]);
            Assert.StartsWith("012840005DBSDA      !", sätze[5]);
        }

        [Fact]
        public void BendaExport_BooksTheFirstWrittenEntryAsCreate()
        {
            string[] sätze = BendaExport();

            // Record number 1 with booking key 100, not 400 for a further entry.
            Assert.Contains("*990000001100", sätze[2]);
        }

        [Fact]
        public void InfomaDoppik_UstSchlüssel_EinUmsatzsteuersatzVonNullStartetDieRegistrierung()
        {
            // A firm without VAT: regular rate 0, reduced rate 7. The settings' fields are set
            // directly, since the setters write to the database, which is not here.
            var einstellungen = new Parameter.GEObüroEinstellungen(false);
            const BindingFlags feld = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(Parameter.GEObüroEinstellungen).GetField("_Umsatzsteuer", feld).SetValue(einstellungen, 0f);
            typeof(Parameter.GEObüroEinstellungen).GetField("_UmsatzsteuerErmäßigt", feld).SetValue(einstellungen, 7f);
            GEObüroMain.GBEinstellungenStatic = einstellungen;
            try
            {
                var ust = (IDictionary<float, int>)typeof(SFibuExportModule)
                    .GetMethod("CreateUstDictionary", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

                Assert.Equal(2, ust[0f]);
                Assert.Equal(1, ust[7f]);
            }
            finally
            {
                GEObüroMain.GBEinstellungenStatic = null;
            }
        }

        [Fact]
        public void InfomaDoppik_VorgangsartEditor_EineLeereVorgangsartBleibtLeer()
        {
            // The settings' Vorgangsart fields start empty; their editor hands the empty value
            // back as it is when nothing is picked.
            var editor = new VELVORA.GEObüro.Windows.Forms.Design.UIVorgangsartTypeEditor2();

            Assert.Null(editor.EditValue(null, null, null));
        }
    }
}
