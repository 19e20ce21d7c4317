/*
 * Wraps a decimal for XmlSerializer output only: WriteXml writes two decimals in the current
 * culture's format, e.g. 1234.5m as "1234,50" under a German culture, and reading or schema
 * requests throw.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.IO
{
    public class GermanDecimal : IXmlSerializable
    {
        public readonly decimal Value;

        public GermanDecimal()
        { }
        public GermanDecimal(decimal d)
        {
            Value = d;
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteString(Value.ToString("f2"));
        }
        public XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }
    }
}
