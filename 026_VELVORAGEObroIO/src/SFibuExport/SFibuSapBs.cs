/*
 * Writes debtor bookings as records for an SAP system. Each posted row is turned into a SapBsType,
 * converted to a text line and written to a file that always has the same name. The tax key and
 * gross amount come from SapUmsatzsteuerWerte, the budget fields from BsFinanzposition and the
 * payment fields from SapBsKassenzeichen. Every written row is also kept in a check list that
 * WriteReport hands to Protokoll, and PrepareTable creates an HTML report named after the booking
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>Sap-Buchhaltung Baden-Württemberg Debitoren</summary>
    public class SFibuSapBs : AutoBuchzeichen
    {
        private string buchFileName;

        /// <summary>
        /// Taken once when the file is opened and written into every record as
        /// EindeutigerSchlüssel, so all records of one file share the same key.
        /// </summary>
        private DateTime dateiZeitStempel;
        private readonly IReportList report;
        private readonly FieldDescriptorConverter<SapBsType> converter = new FieldDescriptorConverter<SapBsType>();
        /// <summary>
        /// Rows are only ever added in this class, never removed, so the list holds every row
        /// posted through this instance.
        /// </summary>
        private readonly List<DataRow> kontrolliste = new List<DataRow>();
        private readonly ISAP_MDAT_IDATEinstellungen sap;
        /// <summary>
        /// Lookup is exact and case-sensitive: "Herr" gives "2", while "herr" or any salutation not
        /// listed here makes GetAnredeSchlüssel throw.
        /// </summary>
        private readonly Dictionary<string, string> anredeschlüssel = new Dictionary<string, string>
                                                                          {
                                                                              { "Frau", "1" },
                                                                              { "Herr", "2" },
                                                                              { "Herrn und Frau", "3" },
                                                                              { "Firma", "4" },
                                                                              { "Erbengemeinschaft", "5" },
                                                                              { "Verein", "6" },
                                                                              { "Grundstücksgemeinschaft", "7" },
                                                                              { "Wohnungseigentümer", "8" },
                                                                              { "Finanzamt", "9" },
                                                                              { "Kanzlei", "K" },
                                                                              { "Praxis", "P" }
                                                                          };

        public SFibuSapBs(ISAP_MDAT_IDATEinstellungen sap, ISFibuParameter parameter, ISFibuData fibuData, IAdressDataManager adressDataManager, IReportList report)
            : base(parameter, fibuData, adressDataManager)
        {
            this.sap = sap;
            this.report = report;

            encoding = System.Text.Encoding.Default;
        }

        /// <summary>
        /// The file name passed in is ignored; the file is always FRDATGO.1000, and the report
        /// built in PrepareTable is named after it.
        /// </summary>
        protected override void OpenBuchFile(string fname)
        {
            fname = "FRDATGO.1000";
            buchFileName = fname;
            dateiZeitStempel = DateTime.Now;
            base.OpenBuchFile(fname);
        }

        protected override void PrepareTable(DataTable table)
        {
            base.PrepareTable(table);
            // buchFileName comes from OpenBuchFile, so the report path is the one GetFibuPfad
            // builds for FRDATGO.1000.html.
            report.Create(table, GetFibuPfad(buchFileName + ".html"), true);
        }

        private string GetAnredeSchlüssel(DataRow row)
        {
            var anrede = row.GetValue<string>("Anrede");

            // A missing salutation stops the export with the order number in the message, so no
            // record is written without a salutation key.
            if (anrede == null)
            {
                throw new Exception("Die Anrede wurde für die Adresse des Auftrag " +
                                    row.GetValue<string>("AuftragsNummer") + " nicht definiert");
            }

            if (!anredeschlüssel.TryGetValue(anrede, out var schlüssel))
            {
                throw new Exception($"Zur Anrede '{anrede}' wurde kein Schlüssel definiert.");
            }
            return schlüssel;
        }

        /// <summary>
        /// Booking date and invoice date are both taken from RechnungsDatum, and MehrZweckFeld1
        /// joins the order number and the order type name with a semicolon, for example
        /// "A123;TypeName".
        /// </summary>
        protected override void BuchePosten(DataRow row)
        {
            var bruttoBetrag = (decimal)row["Betrag"];
            // Ust setzen
            var ust = new SapUmsatzsteuerWerte((float)row["ustSatz"], bruttoBetrag, false, sap.UmsatzsteuerBGAAktiv, sap.UstSatzTabelleDef, false);

            var finanzpositionVar = row.GetValue<string>("Finanzposition");
            var kassenzeichen = new SapBsKassenzeichen(row.GetValue<string>("Kassenzeichen"));

            var bsPosition = new BsFinanzposition(finanzpositionVar);

            var auftrag = new SapBsType
                              {
                                  EinAusgabeArt = kassenzeichen.EinAusgabeArt,
                                  Stammnummer = kassenzeichen.Stammnummer,
                                  PrüfzifferPersonenKonto = kassenzeichen.PrüfzifferPersonenKonto,
                                  FälligkeitsDatum = row.GetValue<DateTime?>("Frist"),
                                  AnredeSchlüssel = GetAnredeSchlüssel(row),
                                  GeschäftsPartnerNummer = ParseToInt(row.GetValue<string>("Geschäftspartnernummer")),
                                  BegründungTeil2 = bsPosition.BegründungTeil2,
                                  SachKonto = bsPosition.SachKonto,
                                  KostenStelle = bsPosition.KostenStelle,
                                  MwstKennZeichen = ust.UstKey,
                                  BuchungsDatum = row.GetValue<DateTime>("RechnungsDatum"),
                                  RechnungsDatum = row.GetValue<DateTime>("RechnungsDatum"),
                                  EindeutigerSchlüssel = dateiZeitStempel,
                                  Betrag = ust.BruttoBetrag,
                                  MehrZweckFeld1 =
                                      string.Format("{0};{1}", row.GetValue<string>("AuftragsNummer"),
                                                    row.GetValue<string>("AuftragsartName"))
                              };
            // GEO-416
            auftrag.BegründungTeil2 = bsPosition.SendePsp;

            // Conversion happens after BegründungTeil2 has been replaced by SendePsp, so the
            // written line carries SendePsp in that field rather than the value set in the
            // initializer.
            var newRow = (string)converter.ConvertTo(auftrag, typeof(string));
            write(newRow);
            writeLineFeed();

            // Only rows that reach this point are added, so a row that threw earlier, for example
            // on its salutation, never appears in the check list.
            kontrolliste.Add(row);
        }

        /// <summary>
        /// Konvertiert den übergebenen String nach in und entfernt dabei alle nicht numerischen Zeichen
        /// </summary>
        private int ParseToInt(string value)
        {
            // Keeps only the digits, so "GP-00123" gives 123. A value with no digits throws
            // FormatException, more than ten digits can overflow int, and a null value throws.
            return int.Parse(new string(value.Where(c => char.IsDigit(c)).ToArray()));
        }

        public override void WriteReport()
        {
            Protokoll("SAP", kontrolliste);
        }
    }
}
