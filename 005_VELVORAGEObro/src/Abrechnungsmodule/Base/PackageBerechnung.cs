/*
 * Calculation type that adds a public Guids array, which XmlIgnore keeps out of XML serialization.
 */
using VELVORA.GEObüro.Contracts;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class PackageBerechnung : AbrechnungsartBerechnung
    {
       
    [XmlIgnore]
        public string[] Guids;

    }
}
