/*
 * Writes invoices as one record per invoice for a budget accounting system, with every field
 * closed by a "#" separator. OpenBuchFile names the file after the current submission number and
 * writes a header. FlushRechnung writes the whole record from the invoice row, and BuchePosten
 * writes nothing. CloseBuchFile then advances the submission number in the settings, so the next
 * export gets a new file name.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SFibuSapGarmeza : SFibu
    {
        public ISapGarmezaEinstellungen Einstellungen { get; private set; }

        public SFibuSapGarmeza(ISFibuParameter parameter, ISapGarmezaEinstellungen garmeza, ISFibuData fibuData, IAdressDataManager adressDataManager)
            : base(parameter, fibuData, adressDataManager)
        {
            Einstellungen = garmeza;
            encoding = System.Text.Encoding.Default;
        }

        protected override void OpenBuchFile(string fname)
        {
            // Example: NummerAbgabe 7 gives "007", the file AMT66007.txt and the header
            // 01#AMT66#007; the header goes through base.write, so unlike the fields it gets no
            // trailing "#".
            var nummerAbgabe = Einstellungen.NummerAbgabe.ToString("D3");

            fname = string.Format("AMT66{0}.txt", nummerAbgabe);
            base.OpenBuchFile(fname);

            // Kopfsatz
            base.write(string.Format("01#AMT66#{0}", nummerAbgabe));
        }

        protected override void CloseBuchFile(bool ok)
        {
            base.CloseBuchFile(ok);

            // erhöhe Einstellung bzgl. Nummer der Abgabe
            var nummerAbgabe = Einstellungen.NummerAbgabe;
            // The number is advanced whatever ok is, and after 999 it wraps back to 1.
            Einstellungen.NummerAbgabe = nummerAbgabe < 999 ? nummerAbgabe + 1 : 1;
        }

        /// <summary>
        /// Every value written through this override is followed by "#"; the overload without a
        /// value writes only "#", which gives an empty field.
        /// </summary>
        protected override void write(string text)
        {
            base.write(text);
            write();
        }

        protected void write()
        {
            base.write("#");
        }

        protected override void FlushRechnung(DataRow fibuRow)
        {
            // The flag is the negation of Kunden_privat and is passed on as isAmt, so a row with
            // Kunden_privat set is handled with isAmt false.
            var privat = !(bool)fibuRow["Kunden_privat"];

            // Any value that is not a DateTime, such as DBNull, becomes an empty field.
            var frist = fibuRow["frist"] is DateTime ? ((DateTime)fibuRow["frist"]).ToString("ddMMyyyy") : string.Empty;
            var leistung = (string)fibuRow["Leistungen"];
            if (leistung.Length > 46)
            {
                leistung = leistung.Substring(0, 46);
            }

            // Belegnummer (je Abgabe 8 Positionen)
            //  byte0    = 9
            //  byte1    = 7...0 Typ 0=normal -> 8..5 = lfd nummer ; 4..0 = buchungstag-1
            var rechnungsnr = (long)fibuRow["Nummer"];

            var ustSatz = (float)fibuRow["UstSatz"];

            // Values that are not decimals, such as DBNull, count as 0.
            decimal betrag = (fibuRow["betrag"] as decimal?).GetValueOrDefault();
            decimal ust = (fibuRow["UstBetrag"] as decimal?).GetValueOrDefault();

            var ustSchlüssel = GetUstSatz(fibuRow, privat);

            var haushaltsstelle = GetHaushaltsstelle(fibuRow, privat);
            var kapitelString = string.Format("{0}...", haushaltsstelle);
            // Appending "..." and splitting into at most four parts makes sure kapitel[0] to [2]
            // exist: "0100.5300" gives "0100", "5300" and "", and a null Haushaltsstelle gives
            // three empty parts.
            var kapitel = kapitelString.Split(".".ToCharArray(), 4);

            // hat 255 Zeichen
            write("\n10");
            write(Einstellungen.Haushaltsjahr.ToString());
            write("01");
            write();
            write("AMT66");
            write(fibuRow["FAD"] as string);
            for (var i = 0; i < 7; i++)
            {
                write();
            }
            write("N");
            write();
            write();
            write();
            write();
            write(rechnungsnr.ToString());
            write("VA");
            write(Einstellungen.Haushaltsjahr.ToString());
            write("AB");
            write();
            write();
#pragma warning disable RM0021 // String literals must not contain German words
            // die Leistung überschreibt die Debitorenbezeichnung
            // auch als privat gekennzeichnete Adressen werden angesprochen
            // (ggfs. sind fibuRows ohne privat-Flag?)
            write(leistung);
            write("N");
            write("N");
            write("N");
            write();
            write(kapitel[0]);
            write(kapitel[1]);
            write(kapitel[2]);
            write(ustSchlüssel);
            write(frist);
            write("HS");
            // F2 writes two decimals using the current culture's decimal separator.
            write(betrag.ToString("F2"));
            write(ust.ToString("F2"));
            write(ustSatz.ToString("F2"));
            write(string.Format("AMT66;Rech.:{0}", rechnungsnr));
#pragma warning restore RM0021 // String literals must not contain German words
            write();
            write("J");
            for (var i = 0; i < 5; i++)
            {
                write();
            }

            // The base call runs only after the full record has been written.
            base.FlushRechnung(fibuRow);
        }

        private string GetHaushaltsstelle(DataRow fibuRow, bool isAmt)
        {
            // Das Feld "Haushaltsstelle" liefert:
            // 1. null bzw. leerstring
            // 2. nur die Haushaltsstelle (kap/pos),
            // 3. die gesamte Haushaltsstelle inkl. Kostenstelle und Pos hinter der Raute (#)
            // 4. einen umfangreichen Kontenplaneintrag ("RP/Garmeza/S2800/S2801..(Titelgruppen)../konto.port)
            //      abhängig vom Mandanten:
            //      Amt: im "Senden an" steht der Mandant hinter der ersten Raute
            //      im Kontenplan muss noch nach einer HHSt gesucht werden (T..)
            var haushaltsstelleUmfang = fibuRow["Haushaltsstellen"].ToString();
            // Appending "#" before splitting keeps a value without "#" whole, while "0100.5300#K1"
            // keeps only "0100.5300". With more than two "/"-separated parts the value is read as
            // a chart-of-accounts entry; otherwise the Finanzposition column is used instead.
            haushaltsstelleUmfang = string.Format("{0}#", haushaltsstelleUmfang).Split("#".ToCharArray())[0];
            haushaltsstelleUmfang = haushaltsstelleUmfang.Split("/".ToCharArray()).Length > 2
                                        ? GetKontenplanHaushaltsstelle(haushaltsstelleUmfang, isAmt)
                                        : fibuRow["Finanzposition"] as string;

            return haushaltsstelleUmfang;
        }

        private string GetKontenplanHaushaltsstelle(string kontenplanHaushaltsstellen, bool isAmt)
        {
            var haushaltsstelle = string.Empty;

            var split = kontenplanHaushaltsstellen.Split("/".ToCharArray());
            var anzahl = split.Length;
            if (anzahl > 2)
            {
                // Example: "a/b/c" gives "b", and "a/b/c/d" gives "c" when isAmt is true and "b"
                // otherwise; two parts or fewer give an empty string.
                if (anzahl == 3)
                {
                    // Kurzform
                    haushaltsstelle = split[1];
                }
                else
                {
                    // Langform mit Haushaltsstellenbezug und optional Mandant
                    // Amt : das "Senden an" heisst VELVORA/Amt/S3000/S418/konto.port bzw. die HHSt maybe abweichend und hinterher
                    // Andere : das "Senden an" heisst lediglich VELVORA/Andere/konto.port bzw. die HHSt maybe abweichend und hinterher
                    haushaltsstelle = isAmt ? split[2] : split[1];
                }
            }

            return haushaltsstelle;
        }

        private string GetUstSatz(DataRow row, bool isAmt)
        {
            var ustSchlüssel = "0";

            const int ustErmäßigt = 7;
            const int ustNormal = 19;
            const int ustNormalRp = 16;
            // Convert.ToInt32 rounds the float to the nearest whole number, so 19.0 matches 19.
            // When isAmt is true the key is always "0"; otherwise 16 gives "0000001", 7 gives
            // "0000002", 19 gives "0000019" and any other rate gives "0".
            var ustsatz = Convert.ToInt32((float)row["UstSatz"]);

            if (!isAmt)
            {
                switch (ustsatz)
                {
                    case ustNormalRp:
                        ustSchlüssel = "0000001";
                        break;
                    case ustErmäßigt:
                        ustSchlüssel = "0000002";
                        break;
                    case ustNormal:
                        ustSchlüssel = ustsatz.ToString("D7");
                        break;
                }
            }
            return ustSchlüssel;
        }

        /// <summary>
        /// Empty because the whole invoice is written in FlushRechnung, so positions add nothing to
        /// the file.
        /// </summary>
        protected override void BuchePosten(DataRow fibuRow)
        {
        }
    }
}
