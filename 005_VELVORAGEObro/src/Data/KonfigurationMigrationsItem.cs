/*
 * Base for migrations that change an XML configuration stored as text in a GBParameter row. The
 * run loads the stored XML, or a generated default when the row yields null, parses it, and lets
 * the subclass change it in ProcessKonfiguration. The result is serialized back and written only
 * when the text differs. Because the comparison is between the loaded text and the re-serialized
 * text, a document that only differs in formatting or declaration is written back as well.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using static VELVORA.GEObüro.Parameter;
using System;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
    public class KonfigurationMigrationsItem : MigrationItem
    {
        protected KonfigurationRepository konfigurationRepository;
        private readonly string konfigurationName;
        private readonly string konfigurationRootElementName;
        private readonly string defaultEinstellungen;


        protected KonfigurationMigrationsItem(Guid guid, string name, string konfigurationName, string konfigurationRootElementName) : base(guid, name)
        {
            // Every instance works on GBDB.Instance. The default text is computed once, here, in
            // the constructor.
            this.konfigurationRepository = new KonfigurationRepository(GBDB.Instance);
            this.konfigurationRootElementName = konfigurationRootElementName;
            this.konfigurationName = konfigurationName;
            defaultEinstellungen = konfigurationRepository.GetDefaultXmlKonfiguration(konfigurationRootElementName, konfigurationName);
        }

        /// <summary>
        /// Holt das Root-Element der Konfiguration 
        /// </summary>
        /// <returns>Root-Element der Konfiguration falls dieses gefunden werden kann. Bei null ist das Element nicht gefunden worden.</returns>
        protected XElement GetRootElement(XDocument doc)
        {
            return GetElementByName(doc, konfigurationRootElementName);
        }

        /// <summary>
        /// Holt ein XML-Element aus dem Dokument nach Namen
        /// </summary>
        /// <returns>XElement falls Element gefunden, sonst null.</returns>
        protected XElement GetElementByName(XDocument doc, string elementName)
        {
            if (doc == null)
            {
                return null;
            }

            // Elements looks only at the top level, so this can only return the root element
            // itself, never a nested one.
            return doc.Elements(elementName).FirstOrDefault();
        }

        /// <summary>
        /// erzeugt ein XDocument aus der XML.
        /// </summary>
        /// <returns>XDocument falls der String nicht null oder leer ist, sonst null.</returns>
        protected XDocument CreateDocument(string xml)
        {
            if (String.IsNullOrEmpty(xml))
            {
                return null;
            }

            // Setting XmlResolver to null stops the reader from resolving external resources
            // referenced by the XML.
            return XDocument.Load(new XmlTextReader(new StringReader(xml)) { XmlResolver = null });
        }

        /// <summary>
        /// Liefert den XML-Text des Dokuments.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal protected string GetXmlFrom(XDocument doc)
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Encoding = Encoding.Default;
            MemoryStream memory = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(memory, xmlSettings);
            doc.Save(writer);
            writer.Close();
            // GetBuffer returns the whole internal array, so the length limits decoding to the
            // bytes actually written. The bytes are decoded with the same Encoding.Default the
            // writer used.
            return Encoding.Default.GetString(memory.GetBuffer(), 0, (int)memory.Length);
        }

        protected virtual void ProcessKonfiguration(XDocument doc)
        {
        }

        protected override void ProcessMigration()
        {
            // Only null falls back to the default. A row holding an empty string goes on to
            // CreateDocument, which returns null for it.
            String xmlKonfiguration = this.GetXmlKonfiguration()
                ?? this.defaultEinstellungen;
            XDocument doc = CreateDocument(xmlKonfiguration);
            ProcessKonfiguration(doc);
            string processedXml = GetXmlFrom(doc);
            if (xmlKonfiguration != processedXml)
            {
                this.WriteToDb(processedXml);
            }
        }

        private void WriteToDb(string xmlKonfiguration)
        {
            konfigurationRepository.WriteXmlToDb(xmlKonfiguration, this.konfigurationName);
        }

        private string GetXmlKonfiguration()
        {
            return konfigurationRepository.LoadXmlFromDb(konfigurationName);
        }
    }
}
