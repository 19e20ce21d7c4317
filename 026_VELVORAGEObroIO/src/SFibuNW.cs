/*
 * Builds a fixed-width text export with one line per invoice. BuchePosten writes nothing itself.
 * It only adds each posting row's amount to the betrag field, subtracting it for a cancelled
 * invoice. FlushRechnung then writes the line with that sum and resets it to zero. OpenBuchFile
 * refuses to start when no Haushaltsstelle is configured.
 */
using System;
using System.Data;
using System.Text;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO
{
    public class SFibuNW : SFibu
    {
        /// <summary>
        /// Running line number for the whole file; it is not reset per invoice.
        /// </summary>
        private long lineNr = 0;
        private decimal betrag = 0;

        private readonly INWEinstellungen nw;

        public SFibuNW(ISFibuParameter parameter, INWEinstellungen nw,
            ISFibuData fibuData, IAdressDataManager adressDataManager) : base(parameter, fibuData, adressDataManager)
        {
            this.nw = nw;
            // Code page 437 fixes the byte encoding of the export. fakTab and format are inherited
            // fields set here for the base class.
            encoding = Encoding.GetEncoding(437);
            fakTab = new int[] { 2, 7, 6, 0, 5, 0, 4, 3, 2, 0, 0 };
            format = "xxx-x-xxx-p";
        }

        protected override void OpenBuchFile(string fname)
        {
            if (String.IsNullOrEmpty(nw.Haushaltsstelle))
                throw new ApplicationException("Haushaltsstelle ist nicht eingestellt");

            base.OpenBuchFile(fname);
        }

        protected override void BuchePosten(DataRow fibuRow)
        {
            var stornoInfos = this.CreateRechnungsStorno(fibuRow);

            // The sum is correct only because FlushRechnung resets betrag after each invoice.
            this.betrag = stornoInfos.IsStorniert ?
                          this.betrag - (decimal)fibuRow["betrag"] :
                          this.betrag + (decimal)fibuRow["betrag"];
        }

        protected override void FlushRechnung(DataRow fibuRow)
        {
            // A DBNull Buchungszeichen yields null here, so no line is written, but the
            // accumulated amount is still reset at the end.
            string buchungszeichen = fibuRow["buchungszeichen"] as string;
            if (buchungszeichen != null)
            {
                write(subString((++lineNr).ToString(), 0, 10, true)); // 1 - 10

                String auftragsnummer = fibuRow["auftragsnummer"].ToString();
                int len = auftragsnummer.Length;
                String s = subString("0", 0, 12 - len, true) + subString(auftragsnummer, 0, 12);

                write("{0,12}", subString(s, 0, 12, true)); // 11 - 23

                printSpaces(8); // 24 - 31

                var stornoInfos = this.CreateRechnungsStorno(fibuRow);

                write(stornoInfos.IsStorniert ? "620" : "610"); // 32 - 34

                printSpaces(44); // 35 - 78

                // The budget post is derived from the configured Haushaltsstelle together with the
                // row's order type short name.
                String haushaltsstelle = ExtractHaushaltsstelle(nw.Haushaltsstelle, fibuRow["auftragsartkurzname"].ToString());

                write("{0,11}", subString(haushaltsstelle, 0, 11)); // 79 - 89

                printSpaces(16); // 90 - 105

                write("{0,-16}", subString(fibuRow["anrede"].ToString(), 0, 16)); // 106 - 121

                printSpaces(9); // 122 - 130

                String vorname = string.Empty;
                String nachname = string.Empty;

                // Companies put the whole name, with line breaks turned into commas, into the
                // surname columns and fill the first-name columns with spaces.
                if (this.adressDataManager.IsFirmaRow(fibuRow))
                {
                    nachname = fibuRow["Firma"].ToString().Replace("\r\n", ", ");
                    write("{0,-30}", subString(nachname, 0, 30)); // 131 - 160
                    printSpaces(20); // 161 - 180
                }
                else
                {
                    vorname = fibuRow["Vorname"].ToString();
                    nachname = fibuRow["Nachname"].ToString();

                    write("{0,-30}", subString(nachname, 0, 30)); // 131 - 160
                    write("{0,-20}", subString(vorname, 0, 20)); // 161 - 180
                    int l = vorname.Length;
                    if (l > 20) printSpaces(20 - l);
                }

                write("{0,-30}", subString(fibuRow["strasse"].ToString(), 0, 30)); // 181 - 210

                write("{0,-31}", subString(fibuRow["plz"] + " " + fibuRow["ort"], 0, 31)); // 211 - 240

                printSpaces(5);  // 241 - 245
                // Amount in cents, truncated rather than rounded: 123.456 gives 12345.
                write(subString(((long)(betrag * 100)).ToString(), 0, 10, true)); // 246 - 255

                // The current time is read once, so the timestamp and year fields of the line
                // agree.
                System.DateTime datum = System.DateTime.Now;

                // Cancelled invoices use the transaction date as due date. A due date in a year
                // after the current one is replaced by 31 December of the current year, then
                // written as yyMMdd.
                System.DateTime vorgangsdatum = (System.DateTime)fibuRow["vorgangsdatum"];
                System.DateTime frist = stornoInfos.IsStorniert ? vorgangsdatum :
                                       (System.DateTime)fibuRow["frist"];

                write("{0,-25}", subString(fibuRow["betreff"].ToString(), 0, 25)); // 256 - 280

                printSpaces(14); // 281 - 294

                if (frist.Year > datum.Year) frist = new System.DateTime(datum.Year, 12, 31);

                write("{0:00}{1:00}{2:00}", frist.Year % 100, frist.Month, frist.Day); // 295 - 300
                printSpaces(28); // 301 - 328
                write("{0:00}{1:00}{2:00}{3:00}{4:00}", datum.Year % 100, datum.Month, datum.Day, datum.Hour, datum.Minute); // 329 - 338
                printSpaces(50); // 339 - 388
                write("{0:0000}", datum.Year); // 389 - 391
                printSpaces(7); // 393 - 398
                write("{0,11}", subString(buchungszeichen, 0, 11)); // 399 - 409

                printSpaces(160); // 410 - 568

                writeLineFeed(); // 569 - 570
            }

            // Reset after every invoice, including skipped ones, so the next invoice's postings
            // start from zero.
            betrag = 0;
        } // FlushRechnung
    } // SFibuNW
} // VELVORA.GEObüro.IO
