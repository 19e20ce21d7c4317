/*
 * Turns a GAEB info element into a comment entry that is not booked. The display name is 'Info: '
 * followed by the element name. Format lists each child as 'name: value' with a <BR> after it and
 * ends with the \BLOCK marker.
 */
using System.Xml.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("33c0d459-e1f3-42f5-b49d-c09a71bf0b7b", "2488f152-913d-4229-904a-9b26acba5849")]
    public class GaebKommentarBerechnung : StandardAbrechnungsartBerechnung, IGaebImporter
    {
        public GaebKommentarBerechnung()
        {
            this.BuchungAktiv = false;
        }

        #region IGaebImporter Member

        public virtual void Import(XElement xElement)
        {
            SetAnzeigeName(xElement);
            SetFormat(xElement);
        }

        private void SetAnzeigeName(XElement xElement)
        {
            AnzeigeName = "Info: " + xElement.Name.LocalName;
        }

        private void SetFormat(XElement xElement)
        {
            var elements = xElement.Elements();
            StringBuilder format = new StringBuilder();
            foreach (var element in elements)
            {
                // For example, a child <Cur>EUR</Cur> adds 'Cur: EUR<BR>'.
                format.Append(element.Name.LocalName);
                format.Append(": ");
                // Value joins all nested text, so the text of a child's sub-elements runs
                // together.
                format.Append(element.Value);
                format.Append("<BR>");
            }
            format.Append("\\BLOCK");
            Format = format.ToString();
        }

        #endregion IGaebImporter Member
    }
}
