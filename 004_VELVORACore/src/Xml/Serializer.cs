/*
 * Converts objects to XML strings and back through XmlSerializer instances cached per type. Every
 * path obtains its serializer from CreateXmlSerializerByType, which builds one with
 * XmlSerializer.FromTypes the first time a type is asked for and returns the stored one
 * afterwards. The ToXml overloads narrow down to the full one, which writes into memory in one
 * encoding, optionally without namespace attributes, converts the bytes to the output encoding and
 * decodes them. XmlTo turns the string back into bytes whose encoding follows a charset name found
 * in the text, then deserializes.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace VELVORA.Core.Xml
{
    public class Serializer
    {
        /// <summary>
        /// With the namespaces XmlSerializer writes by default.
        /// </summary>
        public static string ToXml(object objToXml)
        {
            return ToXml(objToXml, true);
        }

        public static string ToXml(object objToXml, bool includeNameSpace)
        {
            return ToXml(objToXml, includeNameSpace, Encoding.Default, Encoding.UTF8, null);
        }
        
        /// <summary>
        /// Serialisiert ein Objekt in einen XML-String in der gewünschten Sprache
        /// </summary>
        public static string ToXml(object objToXml, bool includeNameSpace, Encoding encoding, Encoding outEncoding, bool? omitXmlDeclaration = null)
        {
            XmlSerializer xs;
            XmlWriter writer = null;

            try
            {
                xs = CreateXmlSerializerByType(objToXml.GetType());

                MemoryStream ms = new MemoryStream();

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = encoding
                };

                // When null, the XmlWriterSettings default applies, which writes the XML
                // declaration.
                if (omitXmlDeclaration.HasValue)
                    settings.OmitXmlDeclaration = omitXmlDeclaration.Value;

                writer = XmlWriter.Create(ms, settings);

                // Keine Namensraumangaben?
                if (!includeNameSpace)
                {
                    //Diese Zeile verhindert die erstellung der Namespace tags.
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // An empty prefix mapped to an empty namespace keeps XmlSerializer from adding
                    // its xmlns:xsi and xmlns:xsd attributes to the root element.
                    ns.Add("", "");
                    xs.Serialize(writer, objToXml, ns);
                }
                else
                {
                    xs.Serialize(writer, objToXml);
                }

                byte[] buffer = ms.ToArray();

                // Encoding.Convert re-encodes the whole buffer, so the final decode reads bytes
                // that are in outEncoding.
                if (encoding != outEncoding)
                    buffer = Encoding.Convert(encoding, outEncoding, buffer);

                // A byte order mark that the writer put first (Mono's default encoding is UTF-8 with
                // one) is no part of the text: readers of the string would fail on it.
                return outEncoding.GetString(buffer).TrimStart('\uFEFF');
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                //Streams immer schließen.
                if (writer != null)
                    writer.Close();
            }
        }

        static readonly ConcurrentDictionary<Type, XmlSerializer> typeCache = new ConcurrentDictionary<Type, XmlSerializer>();

        public static XmlSerializer CreateXmlSerializerByObject(object obj)
        {
            return CreateXmlSerializerByType(obj.GetType());
        }

        public static XmlSerializer CreateXmlSerializerByType(Type type)
        {
            // The lock makes check and insert one step, so two threads asking for a new type at
            // once build only one serializer.
            lock (typeCache)
            {
                if (!IsTypeAssemblyBereitsGeneriert(type))
                {
                    XmlSerializer xmlSerializer = CreateXmlSerializerByGenerateAssembly(type);
                    MarkTypeAssemblyGenerated(type, xmlSerializer);
                    return xmlSerializer;
                }
                return typeCache[type];
            }
        }

        private static void MarkTypeAssemblyGenerated(Type type, XmlSerializer xmlSerializer)
        {
            // TryAdd cannot fail here, since the lock and the preceding ContainsKey check rule out
            // an existing entry.
            typeCache.TryAdd(type, xmlSerializer);
        }

        private static bool IsTypeAssemblyBereitsGeneriert(Type type)
        {
            return typeCache.ContainsKey(type);
        }

        private static XmlSerializer CreateXmlSerializerByGenerateAssembly(Type type)
        {
            // FromTypes returns one serializer per input type in the same order, so the single
            // type's serializer is at index 0.
            XmlSerializer[] xmlSerializers = XmlSerializer.FromTypes(new[] { type });
            return xmlSerializers[0];
        }

        public static XmlSerializer CreateXmlSerializer<T>()
        {
            return CreateXmlSerializerByType(typeof(T));            
        }

        /// <summary>
        /// Deserialisiert einen XML-String in ein Objekt welches in utf-8 ist
        /// </summary>
        /// <param name="xml">xml-String (in utf-16)</param>
        /// <param name="type">Typ in den deserialisiert wird</param>
        /// <returns>Deserialisiertes Objekt</returns>
        public static object XmlUtf16To(string xml, Type type)
        {
            // The string is encoded as UTF-16, converted to UTF-8 and decoded again before XmlTo
            // chooses the stream's encoding.
            byte[] buffer = Encoding.Unicode.GetBytes(xml);
            buffer = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, buffer);
            xml = Encoding.UTF8.GetString(buffer);
            return XmlTo(xml, type);
        }

        public static T XmlTo<T>(string xmlString)
        {
            return (T)XmlTo(xmlString, typeof(T));
        }

        public static object XmlTo(string xmlString, Type type)
        {
            MemoryStream ms = null;

            try
            {
                XmlSerializer serializer = CreateXmlSerializerByType(type);

                var charSetBytes = Encoding.UTF8.GetBytes(xmlString);

                // Deserialize reads the encoding named in the declaration, so the bytes are
                // re-encoded to match it. The tests are case-sensitive substring checks anywhere
                // in the text: "Windows-1252" or "utf-16" exactly, and any other text stays UTF-8.
                // Characters windows-1252 lacks are replaced during conversion.
                if(xmlString.Contains("Windows-1252"))
                    charSetBytes = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("windows-1252"), charSetBytes);
                
                else if (xmlString.Contains("utf-16"))
                    charSetBytes = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding("utf-16"), charSetBytes);

                ms = new MemoryStream(charSetBytes);
                return (serializer.Deserialize(ms));
            }
            finally
            {
                // The stream is closed even when deserializing throws.
                if (ms != null)
                {
                    ms.Close();
                }
            }
        }
    }
}
