/*
 * Represents a category entry of a GAEB bill of quantities. Import reads the category's ID, number
 * part and label into the display fields. Export appends a new BoQCtgy under a BoQBody of the last
 * BoQ in the target tree. To pick that body, it walks down through the last category of each body
 * until it reaches the entry's Ebene or runs out of nesting. The new category gets a Totals sum of
 * this entry and the entries after it in the shared Berechnungen list, up to the next category of
 * the same level or any higher level.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("e0888cde-60c7-4e96-976d-79468cc6eccb", "2488f152-913d-4229-904a-9b26acba5849")]
    public class GaebBoQBodyBerechnung : GaebBerechnung, IGaebPosition
    {
        public GaebBoQBodyBerechnung()
        {
            // A category entry has no amount of its own to book, so booking starts off.
            this.BuchungAktiv = false;
        }

        #region Properties

        /// <summary>
        /// Written as the RNoPart attribute on export, and also copied into Paragraph on import.
        /// </summary>
        public string RNoPart { get; set; }

        #endregion Properties

        #region override

        public override void Export(XElement xElement)
        {
            var boQ = GetBoQ(xElement);
            var boqBody = GetLastBoQBodyOrNull(boQ);
            var boqCtgy = GetLastBoQCtgyOrNull(boqBody);
            // Each pass descends one level, from the last category's last BoQBody to that body's
            // last category. At Ebene 1 the loop does not run, so the new category lands in the
            // BoQ's last body. If a category has no deeper category, the last body reached is
            // restored and the descent stops. For example, Ebene 3 with only one existing level
            // places the category in the body of the top-level category.
            for (int i = 1; i < Ebene; i++)
            {
                var previousBoQBody = boqBody;
                boqBody = boqCtgy == null ? null : GetLastBoQBodyOrNull(boqCtgy);
                if (boqBody != null) boqCtgy = GetLastBoQCtgyOrNull(boqBody);
                else
                {
                    boqCtgy = null;
                    boqBody = previousBoQBody;
                    break;
                }
            }
            // The new category is appended after any existing ones, so Last() returns it.
            boqCtgy = AddBoQCtgyTag(boqBody);

            // A freshly created category has no Totals child, so the sum is written here.
            AddTotalsTag(boqCtgy);
        }

        private XElement GetBoQ(XElement xElement)
        {
            return xElement.Descendants("BoQ").Last();
        }

        private XElement GetLastBoQCtgyOrNull(XElement boQBody)
        {
            return boQBody.Elements("BoQCtgy").LastOrDefault();
        }

        private XElement GetLastBoQBodyOrNull(XElement boQCtgy)
        {
            return boQCtgy.Elements("BoQBody").LastOrDefault();
        }

        private XElement AddBoQCtgyTag(XElement boQBody)
        {
            boQBody.Add(CreateBoQCtgyElement());
            return boQBody.Elements("BoQCtgy").Last();
        }

        private void AddTotalsTag(XElement boQCtgy)
        {
            var totals = boQCtgy.Element("Totals");
            AddTotals(boQCtgy, totals);
        }

        private void AddTotals(XElement boQCtgy, XElement totals)
        {
            // A Totals element that already exists is left unchanged.
            if (totals != null) return;

            decimal sum = GetBetragFromBerechnungenAufSelberEbene();
            boQCtgy.Add(new XElement("Totals", new XElement("Total", sum)));
        }

        /// <summary>
        /// Sums GesamtBetrag from this entry onward, including itself, and stops at the first entry
        /// with a lower Ebene or at the next category on the same Ebene. For example, with levels
        /// 2,3,3,2,1 starting at the first 2, the first three amounts are summed.
        /// </summary>
        private decimal GetBetragFromBerechnungenAufSelberEbene()
        {
            var begin = false;
            decimal sum = 0;
            foreach (var ber in AbrechnungsartBerechnung.BerechnungsInfo.Berechnungen)
            {
                // Entries before this one are skipped, and summing starts with this entry itself.
                if (ber == this) begin = true;
                if (begin)
                {
                    // The ber != this check keeps the loop from stopping at its own entry, which
                    // also has the same Ebene and type.
                    if (ber.Ebene < this.Ebene || (ber != this && ber.Ebene == this.Ebene && ber is GaebBoQBodyBerechnung)) break;
                    sum += ber.GesamtBetrag;
                }
            }
            return sum;
        }

        private XElement CreateBoQBodyElement()
        {
            var BoQCtgy=CreateBoQCtgyElement();
            return new XElement("BoQBody", BoQCtgy);
        }

        /// <summary>
        /// The empty BoQBody child gives entries of the next level a body to descend into and add
        /// to.
        /// </summary>
        private XElement CreateBoQCtgyElement()
        {
            return new XElement("BoQCtgy",
                                new XAttribute("ID",ID),
                                new XAttribute("RNoPart",RNoPart),
                                new XElement("BoQBody"));
        }

        public override void Import(XElement xElement)
        {
            ID = xElement.Attribute("ID")?.Value;
            RNoPart = xElement.Attribute("RNoPart")?.Value;
            Paragraph = RNoPart;
            var xLblTx = xElement.Element("LblTx");
            // Line breaks in the label are turned into spaces so that the display name stays on
            // one line.
            AnzeigeName = xLblTx.Value.Replace("\n", " ").Replace("\r", "").Trim();
            var innerFormat = xLblTx?.InnerXml();
            // The label's inner markup goes into the first cell of a three-cell table row, and the
            // third cell holds the literal \LEER marker.
            Format = "\r\n<TABLE>\r\n\t<TR>\r\n\t\t<TD>" + innerFormat + "</TD>\r\n\t\t<TD></TD>\r\n\t\t<TD>\\LEER</TD>\r\n\t</TR>\r\n</TABLE>";
        }

        #endregion override
    }
}
