/*
 * Base class for settings objects kept as XML text in an IParameterRepository under
 * KonfigurationsName. Create reads that text, deserializes it into the requested type and attaches
 * name and repository; Save serializes the instance's runtime type and writes it back under the
 * same name, then calls the OnSaved hook. The static saving and loading flags are raised around
 * serializing and deserializing and are shared by every instance. Clone copies either shallowly or
 * through an XML round trip, and the color helpers turn Color values into prefixed strings and
 * back.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts.Data;


namespace VELVORA.Core.Xml
{
    /// <summary>
    /// Basisklasse für Konfigurationsklassen.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class Konfiguration : ICloneable
    {
        public enum ColorFormat
        {
            NamedColor,
            ARGBColor
        };

        protected static bool saving;
        protected static bool loading;

        [Browsable(false)]
        public virtual string DisplayName => KonfigurationsName;

        public event EventHandler Invalidated;
        
        public string KonfigurationsName;

        /// <summary>
        /// Set only by Create; Save needs it, so on an instance made with new or deep-cloned it is
        /// null and Save fails with a NullReferenceException.
        /// </summary>
        private IParameterRepository parameter;

        /// <summary>
        /// Konstruktor für die Basisklasse.
        /// </summary>
        public Konfiguration()
        {
            KonfigurationsName = GetType().Name;
        }

        public void Invalidate()
        {
            Invalidated?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Klont dieses Objekt. Wenn doDeepCopy false ist, wird die Methode MemberwiseClone verwendet um dieses Objekt zu klonen.
        /// </summary>
        /// <param name="doDeepCopy">Legt fest ob ein DeepCopy gemacht werden soll.</param>
        /// <returns>Neues geklontes Objekt.</returns>
        public Konfiguration Clone(bool doDeepCopy)
        {
            if (doDeepCopy)
            {
                XmlSerializer xs = Serializer.CreateXmlSerializerByObject(this);
                // The round trip keeps only what XmlSerializer writes, public read/write members
                // such as KonfigurationsName, so the copy has no repository and no Invalidated
                // subscribers.
                return (Konfiguration)deserialize(xs, serialize(xs, this));

            }
            // The shallow copy shares the repository, reference-typed members and the Invalidated
            // handler list with the original.
            return (Konfiguration)MemberwiseClone();
        }

        public object Clone()
        {
            return Clone(false);
        }

        public static Konfiguration Create(string konfigurationsName, Type klassenType, IParameterRepository parameter)
        {
            Konfiguration result = null;
            try
            {
                string xml = parameter.ReadStringParameter(konfigurationsName, false);
                // A missing parameter, read as null, makes Create return null.
                if (xml != null)
                {
                    result = (Konfiguration)deserialize(Serializer.CreateXmlSerializerByType(klassenType), xml);         

                    if(result != null)
                    {
                        result.KonfigurationsName = konfigurationsName;
                        result.parameter = parameter;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Cleared here too, so loading is false after Create whether reading or
                // deserializing failed.
                loading = false;
            }
            return result;
        }

        private static object deserialize(XmlSerializer serializer, string xmlString)
        {
            object result = null;
            try
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(xmlString, System.Xml.XmlNodeType.Document, null);
                // With no resolver, external resources the XML refers to, such as DTDs, are not
                // fetched.
                reader.XmlResolver = null;
                // Raised only while Deserialize runs, so property setters called during loading
                // see it true.
                loading = true;
                result = serializer.Deserialize(reader);
            }
            catch
            {
                throw;
            }
            finally
            {
                loading = false;
            }
            return result;
        }

        public void Save()
        {
            string xml = serialize(Serializer.CreateXmlSerializerByObject(this), this);
            parameter.WriteStringParameter(KonfigurationsName, xml);
            OnSaved();
        }

        protected virtual void OnSaved()
        {

        }

        private static string serialize(XmlSerializer serializer, object klassenObjekt)
        {
            saving = true;
            MemoryStream ms = new MemoryStream();
            TextWriter writer = new StreamWriter(ms, System.Text.Encoding.Default);
            serializer.Serialize(writer, klassenObjekt);
            // Closing flushes the writer into ms; MemoryStream.ToArray still works after the
            // stream is closed.
            writer.Close();
            saving = false;
            byte[] byteArray = ms.ToArray();
            // The bytes are decoded with the same encoding the writer used. A byte order mark that
            // the writer put first (Mono's default encoding is UTF-8 with one) is no part of the text.
            return System.Text.Encoding.Default.GetString(byteArray).TrimStart('\uFEFF');
        }

        public string SerializeColor(Color color)
        {
            if (color.IsNamedColor)
            {
                // Named colors become for example "NamedColor:Red"; others carry decimal bytes, so
                // ARGB 128,10,20,30 gives "ARGBColor:128:10:20:30".
                return string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
            }
            else
            {
                return string.Format("{0}:{1}:{2}:{3}:{4}", ColorFormat.ARGBColor, color.A, color.R, color.G, color.B);
            }
        }

        public Color DeserializeColor(string color)
        {
            Color result = Color.Empty;
            string[] parts = color.Split(':');
            // The prefix is parsed ignoring case; an unknown name throws, while a number such as
            // "5" parses to an undefined value and falls to default, returning Color.Empty. Too
            // few parts throw IndexOutOfRangeException.
            ColorFormat format = (ColorFormat)Enum.Parse(typeof(ColorFormat), parts[0], true);

            switch (format)
            {
                case ColorFormat.NamedColor:
                    result = Color.FromName(parts[1]);
                    break;
                case ColorFormat.ARGBColor:
                    byte a = Byte.Parse(parts[1]);
                    byte r = Byte.Parse(parts[2]);
                    byte g = Byte.Parse(parts[3]);
                    byte b = Byte.Parse(parts[4]);
                    result = Color.FromArgb(a, r, g, b);
                    break;
                default:
                    break;
            }

            return result;
        }
    }
}
