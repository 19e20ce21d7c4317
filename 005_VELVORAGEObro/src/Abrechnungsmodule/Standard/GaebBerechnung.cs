/*
 * Abstract base for standard calculations that read from and write to a GAEB XML element through
 * Import and Export, carrying a settable ID.
 */
using System.Xml.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public abstract class GaebBerechnung : StandardAbrechnungsartBerechnung, IGaebImporter, VELVORA.GEObüro.Abrechnungsmodule.Base.IEmptyControlBerechnung, IGaebExporter
    {
        public string ID { get; set; }

        public abstract void Import(XElement xElement);

        public abstract void Export(XElement xElement);
    }
}
