/*
 * Wraps a decimal so that XmlSerializer writes it as text with two decimals in the current
 * culture's format. Reading and schema are not supported.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.IO
{
	/// <summary>
	/// Hilfsklasse um die Ausgabe im InfomaXML im deutsche Format zu sichern
	/// </summary>
	public class GermanDecimal : IXmlSerializable
	{
		public readonly decimal Value;
		/// <summary>
		/// Parameterless constructor for XmlSerializer; Value stays 0.
		/// </summary>
		public GermanDecimal()
		{ }
		public GermanDecimal(decimal d)
		{
			this.Value = d;
		}

		#region IXmlSerializable-Implementierung

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// "f2" uses the current culture, so 1234.5 is written as "1234,50" under German
			// settings.
			writer.WriteString(Value.ToString("f2"));
		}

		public XmlSchema GetSchema()
		{
			throw new NotSupportedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
