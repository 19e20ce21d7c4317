/*
 * Carries GAEB project info. Import keeps the generic comment text and also reads NamePrj, LblPrj,
 * Cur and CurLbl from the element's direct children. Export writes the project names into PrjInfo
 * and the currency into the first AwardInfo.
 */
using System.Xml.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("34f38ad2-0f4a-49ea-a40f-b1b0379fe899", "2488f152-913d-4229-904a-9b26acba5849")]
    public class GaebInfoBerechnung : GaebKommentarBerechnung, IGaebExporter
    {
        public string NamePrj { get; set; }
        public string LblPrj { get; set; }
        public string Cur { get; set; }
        public string CurLbl { get; set; }

        public void Export(XElement xElement)
        {
            xElement.Element("PrjInfo").Add(
                new XElement("NamePrj", this.NamePrj),
                new XElement("LblPrj", this.LblPrj));

            // AwardInfo is found at any depth, while PrjInfo must be a direct child of the element
            // that is passed in.
            xElement.Descendants("AwardInfo").First().Add(
                new XElement("Cur", this.Cur),
                new XElement("CurLbl", this.CurLbl));
        }

        public override void Import(XElement xElement)
        {
            base.Import(xElement);
            var elements = xElement.Elements();
            foreach (var element in elements)
            {
                switch (element.Name.LocalName.ToString())
                {
                    case "NamePrj":
                        NamePrj = element.Value;
                        // The project name becomes the display name, replacing the 'Info: ' name
                        // set by the base import.
                        AnzeigeName = NamePrj;
                        break;
                    case "LblPrj":
                        LblPrj = element.Value;
                        break;
                    case "Cur":
                        Cur = element.Value;
                        break;
                    case "CurLbl":
                        CurLbl = element.Value;
                        break;
                }
            }
        }
    }
}
