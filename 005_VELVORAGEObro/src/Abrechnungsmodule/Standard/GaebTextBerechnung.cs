/*
 * Imports a GAEB text entry as a line that is not booked. The display name comes from
 * OutlineAddText, or else from the first OutlineText found below. The formatted text comes from
 * DetailAddText, or else from the first element named by TextSpaltenName, and is placed in the
 * first cell of a three-cell table row.
 */
using System.Xml.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Linq;
using VELVORA.GEObüro.IO;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("359405ea-0656-416e-843b-6914d587b450", "2488f152-913d-4229-904a-9b26acba5849")]
    public class GaebTextBerechnung : StandardAbrechnungsartBerechnung, IGaebImporter
    {
        public GaebTextBerechnung()
        {
            this.BuchungAktiv = false;
        }

        public virtual void Import(XElement xElement)
        {
            SetAnzeigeName(xElement);
            XElement formatElement = GetFormatElement(xElement);
            SetFormat(formatElement);
        }

        private void SetFormat(XElement xElement)
        {
            // When no text element is found, the table is still written with an empty first cell.
            var innerStr = xElement?.InnerXml();
            Format = "\r\n<TABLE>\r\n\t<TR>\r\n\t\t<TD>" + innerStr + "</TD>\r\n\t\t<TD></TD>\r\n\t\t<TD>\\LEER</TD>\r\n\t</TR>\r\n</TABLE>";
        }

        private XElement GetFormatElement(XElement xElement)
        {
            var xDetailAddText = xElement.Element("DetailAddText");
            if (xDetailAddText == null)
            {
                xDetailAddText = xElement.Descendants(TextSpaltenName).FirstOrDefault();
            }
            return xDetailAddText;
        }

        private void SetAnzeigeName(XElement xElement)
        {
            AnzeigeName = xElement.Element("OutlineAddText")?.Value;
            if (AnzeigeName == null)
            {
                // Value joins all descendant text of the OutlineText that was found.
                AnzeigeName= xElement.Descendants("OutlineText").FirstOrDefault()?.Value;
            }
        }
    }
}
