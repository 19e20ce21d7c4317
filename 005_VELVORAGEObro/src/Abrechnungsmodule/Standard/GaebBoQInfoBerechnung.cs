/*
 * Holds the BoQInfo header of a GAEB bill of quantities. Import stores the BoQInfo XML and takes
 * LblBoQ as the display name. It also records the breakdown definitions (length and numeric flag
 * for levels and items) in a static list. FormatParagraph uses that list to build dotted,
 * zero-padded position numbers, so its result depends on the most recent import by any instance.
 * Export parses the stored XML again, copies the name and breakdowns into a new BoQInfo, adds net,
 * VAT and gross totals from the computed output entries, and inserts it as the first child of the
 * last BoQ.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Linq.Expressions;
using System.Globalization;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("87620dda-412a-48d2-9dca-000063150d34", "2488f152-913d-4229-904a-9b26acba5849")]
    public class GaebBoQInfoBerechnung : GaebBerechnung
    {
        public GaebBoQInfoBerechnung()
        {
            this.BuchungAktiv = false;
        }

        #region Fields

        /// <summary>
        /// This list is shared by all instances and by the static calls. Each import clears and
        /// refills it, and FormatParagraph indexes it by level minus one.
        /// </summary>
        static List<BoQBkdn> boQBkdnsList = new List<BoQBkdn>();
        const char CHR_TRENNZEICHEN = '.';

        #endregion Fields

        #region Properties

        public string BoQInfoXml { get; set; }

        #endregion Properties

        #region Implementation of IGaebImporter

        public override void Import(XElement xElement)
        {
            ID = xElement.Attribute("ID")?.Value;
            var xElementBoQInfo = xElement.Element("BoQInfo");
            BoQInfoXml = xElementBoQInfo?.ToString();
            ImportBoQInfo(xElementBoQInfo);
            DeactivateAusgabe();
        }

        /// <summary>
        /// Builds a position number from three parts: the first level-1 segments of the parent
        /// number, the own part zero-padded to its breakdown length when numeric, and a zero block
        /// for each deeper breakdown. With numeric lengths 2,2,4, parent '01', level 2 and part
        /// '3', the result is '01.03.0000'.
        /// </summary>
        public static string FormatParagraph(string preParagraph, int level, string rNoPart)
        {
            int boqbkdnLevel = level - 1;

            var boQBkdn = boQBkdnsList[boqbkdnLevel];
            var preParagraphsegments = preParagraph.Split(CHR_TRENNZEICHEN);
            System.Text.StringBuilder paragraph = new System.Text.StringBuilder();


            for (int k = 0; k < boqbkdnLevel; k++)
            {
                // A parent number with fewer segments than needed contributes only the segments it
                // has.
                if (preParagraphsegments.Length <= k) break;

                paragraph.Append(preParagraphsegments[k]);
                paragraph.Append(CHR_TRENNZEICHEN);
            }

            if (ExistFormatDefinition(boQBkdn) && NumerischesFormat(boQBkdn))
            {
                var prefix = GeneratePrefix(rNoPart, boQBkdn);
                paragraph.Append(prefix);
            }

            //anhügen des eigenen levels
            paragraph.Append(rNoPart);

            for (int k = boqbkdnLevel + 1; k < boQBkdnsList.Count; k++)
            {
                paragraph.Append(CHR_TRENNZEICHEN);
                var boQBkdnChild = boQBkdnsList[k];
                paragraph.Append(new string('0', boQBkdnChild.Length));
            }

            // Dots left at either end are trimmed. For example, an empty parent at level 2 gives
            // '.03.0000' before trimming and '03.0000' after.
            return paragraph.ToString().Trim(CHR_TRENNZEICHEN);
        }

        private static string GeneratePrefix(string rNoPart, BoQBkdn boQBkdn)
        {
            var rnoPartLength = rNoPart.Length;
            // Pads the part up to the breakdown length, so Length 3 and part '7' give the prefix
            // '00'.
            return new string('0', boQBkdn.Length - rnoPartLength);
        }

        private static bool NumerischesFormat(BoQBkdn boQBkdn)
        {
            return boQBkdn.Num;
        }

        private static bool ExistFormatDefinition(BoQBkdn boQBkdn)
        {
            return boQBkdn != null;
        }

        private void ImportBoQInfo(XElement elementBoQInfo)
        {
            // Without a BoQInfo element nothing is read, and the static list keeps its previous
            // content.
            if (BoQInfoXml == null) return;

            AnzeigeName = elementBoQInfo.Element("LblBoQ").Value;
            boQBkdnsList.Clear();
            foreach (var xBoQBkdn in GetBoQBkdns(elementBoQInfo))
            {
                var boQBkdn = new BoQBkdn();
                boQBkdn.Import(xBoQBkdn);
                // Index breakdowns are left out, so list positions follow only the levels and the
                // item.
                if (boQBkdn.Type != BoQBkdnType.Index) boQBkdnsList.Add(boQBkdn);
            }
        }

        private void DeactivateAusgabe()
        {
            Format = "\\BLOCK";
        }

        public override void Export(XElement xElement)
        {
            // The header is rebuilt from the XML stored at import, which is parsed again on each
            // call.
            var boqInfoFromImport = GetBoQInfo();
            var boqInfoForExport = new XElement("BoQInfo");

            AddName(boqInfoFromImport, boqInfoForExport);
            AddBoQBkdn(boqInfoFromImport, boqInfoForExport);
            AddTotalsTo(boqInfoForExport);

            var boQTags = xElement.Descendants("BoQ");
            var boq = boQTags.Last();
            // AddFirst places the BoQInfo ahead of the BoQ's body.
            boq.AddFirst(boqInfoForExport);
        }

        private XElement GetBoQInfo()
        {
            var xBoQInfo = XElement.Parse(BoQInfoXml);
            return xBoQInfo;
        }

        private void AddName(XElement boqInfoFromImport, XElement boqInfoForExport)
        {
            // AnzeigeSpaltenName names the element that is copied as the name; only the last such
            // element is used.
            var name = boqInfoFromImport.Elements(AnzeigeSpaltenName).LastOrDefault();
            if (name != null) boqInfoForExport.Add(name);
        }

        private void AddBoQBkdn(XElement boqInfoFromImport, XElement boqInfoForExport)
        {
            // Breakdowns are copied as imported, Index ones included. Because they already belong
            // to the parsed tree, Add clones them.
            var boqbkdns = GetBoQBkdns(boqInfoFromImport);
            if (boqbkdns != null) boqInfoForExport.Add(boqbkdns);
        }

        private IEnumerable<XElement> GetBoQBkdns(XElement boqInfoFromImport)
        {
            return boqInfoFromImport.Elements("BoQBkdn");
        }

        private void AddTotalsTo(XElement toElement)
        {

            var totalNetto = CalcTotalNetto();
            var totalBrutto = CalcTotalBrutto();
            var vat = GetSteuersatz();
            var formatProvider = new NumberFormatInfo { NumberDecimalSeparator = "." };
            // Net and gross use XElement's own decimal formatting, while VAT gets two decimals
            // with a dot.
            toElement.Add(new XElement("Totals",
                            new XElement("Total", totalNetto),
                            new XElement("VAT", vat.ToString("#0.00", formatProvider)),
                            new XElement("TotalGross", totalBrutto))
                            );
        }
        #endregion Implementation of IGaebImporter

        #region Helpers

        private decimal CalcTotalBrutto()
        {
            // Gross and net are the summed Betrag of the output entries whose GUID matches a fixed
            // id. Several matching entries add up, and none gives 0.
            return AbrechnungsartBerechnung.BerechnungsInfo.AusgabeBerechnungen
                .Where(abrechnungsart => IsBruttoSumme(abrechnungsart))
                .Sum(a => a.Betrag);
        }

        private decimal CalcTotalNetto()
        {
            return AbrechnungsartBerechnung.BerechnungsInfo.AusgabeBerechnungen
                .Where(abrechnungsart => IsNettoSumme(abrechnungsart))
                .Sum(a => a.Betrag);
        }

        private bool IsNettoSumme(AbrechnungsartBerechnung abrechnungsart)
        {
            return Is(abrechnungsart, "b2b6ebc9-376c-4598-ac5d-727bcf3da81a");
        }

        private bool IsBruttoSumme(AbrechnungsartBerechnung abrechnungsart)
        {
            return Is(abrechnungsart, "4e529120-40d0-4e87-bf6f-d7bbf4f25205");
        }

        private bool Is(AbrechnungsartBerechnung abrechnungsart, string guid)
        {
            // GUIDs are compared as strings, ignoring case.
            return abrechnungsart.GUID.ToString().Equals(guid, StringComparison.OrdinalIgnoreCase);
        }

        #endregion Helpers

        private class BoQBkdn
        {
            public BoQBkdnType Type { get; set; }

            public int Length { get; set; }

            public bool Num { get; set; }

            public void Import(XElement xElement)
            {
                Type = GetBoQBkdnType(xElement);
                Length = GetLength(xElement);
                Num = GetNum(xElement);
            }

            private bool GetNum(XElement xElement)
            {
                // Only the exact text 'Yes' marks a numeric breakdown.
                return xElement.Element("Num").Value == "Yes";
            }

            private int GetLength(XElement xElement)
            {
                // Length must be an integer, or int.Parse throws.
                return int.Parse(xElement.Element("Length").Value);
            }

            private BoQBkdnType GetBoQBkdnType(XElement xElement)
            {
                var strType = xElement.Element("Type").Value;
                // Enum.Parse is case-sensitive here, so Type must match a member name exactly,
                // such as 'BoQLevel'.
                var boqBkdnType = (BoQBkdnType)Enum.Parse(typeof(BoQBkdnType), strType);
                return boqBkdnType;
            }
        }

        private enum BoQBkdnType
        {
            BoQLevel,
            Item,
            Index
        }
    }
}
