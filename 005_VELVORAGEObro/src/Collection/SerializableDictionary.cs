/*
 * Lets a generic dictionary take part in XmlSerializer output by writing each entry as an item
 * element that holds a key element and a value element, each serialized with its own per-type
 * XmlSerializer. WriteXml writes only the item elements, because the surrounding element is
 * written by the caller. ReadXml consumes the wrapper element, rebuilds the entries with Add and
 * then consumes the closing tag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using VELVORA.Core.Xml;

namespace VELVORA.GEObüro.Collection
{
	[XmlRoot("dictionary")]
	public class SerializableDictionary<TKey, TValue>
		: Dictionary<TKey, TValue>, IXmlSerializable
	{
		#region IXmlSerializable Members
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{

			XmlSerializer keySerializer = Serializer.CreateXmlSerializer<TKey>();
			XmlSerializer valueSerializer = Serializer.CreateXmlSerializer<TValue>();

			// The empty flag must be read before Read moves past the wrapper element: an empty
			// dictionary element has no end tag to consume, so the method returns with nothing
			// added.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();

			if (wasEmpty)
				return;

			while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
			{
				reader.ReadStartElement("item");

				reader.ReadStartElement("key");
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();

				reader.ReadStartElement("value");
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();

				// Dictionary.Add throws on a duplicate key, so XML that carries the same key twice
				// fails to load.
				this.Add(key, value);

				reader.ReadEndElement();
				// MoveToContent skips whitespace between items, so the loop test sees either the
				// next item or the wrapper's end tag.
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			XmlSerializer keySerializer = Serializer.CreateXmlSerializer<TKey>();
			XmlSerializer valueSerializer = Serializer.CreateXmlSerializer<TValue>();

			foreach (TKey key in this.Keys)
			{
				writer.WriteStartElement("item");

				writer.WriteStartElement("key");
				keySerializer.Serialize(writer, key);
				writer.WriteEndElement();

				writer.WriteStartElement("value");
				TValue value = this[key];
				valueSerializer.Serialize(writer, value);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}
		#endregion
	}
}
