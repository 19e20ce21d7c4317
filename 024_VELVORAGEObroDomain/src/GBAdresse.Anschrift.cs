/*
 * Adds to GBAdresse a single-line Anschrift built as "Strasse Hausnr, PLZ Ort", left out of XML
 * serialization; assignments to it are discarded.
 */
using VELVORA.Core;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Domain
{
    public partial class GBAdresse : IDeleteable
    {
        [XmlIgnore()]
        public string Anschrift
        {
            get
            {
                return Strasse + " " + Hausnr + ", " + PLZ + " " + Ort;
            }
            set { }
        }
    }
}
