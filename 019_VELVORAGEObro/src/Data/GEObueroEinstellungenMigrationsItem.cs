/*
 * Reads the settings XML stored in the GBParameter row named GBEinstellungen, parses it, lets a
 * subclass edit it, and writes it back only when the re-serialized text changed. When no row is
 * found, the built-in default document is parsed instead. ProcessMigration fixes the order: read,
 * parse, ProcessGEObüroEinstellungen hook, serialize, compare, update.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data {
    public class GEObüroEinstellungenMigrationsItem : MigrationItem {
        private const string defaultEinstellungen = "<?xml version=\"1.0\" encoding=\"Windows-1252\"?>\r\n<GEObüroEinstellungen xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <KonfigurationsName>GBEinstellungen</KonfigurationsName>\r\n</GEObüroEinstellungen>\r\n";

        protected GEObüroEinstellungenMigrationsItem(Guid guid, string name) : base(guid, name) {
        }

        #region eigene Methoden
        protected System.Xml.Linq.XElement GetGEObüroEinstellungenElement(System.Xml.Linq.XDocument doc) {
            // XDocument.Elements yields only the root, so this returns null when the root is not
            // named GEObüroEinstellungen.
            return doc.Elements("GEObüroEinstellungen").FirstOrDefault();
        }

        protected string GetEinstellungenXml() {
            string rv = null;
            string sql = "SELECT Wert FROM GBParameter WHERE NAME='GBEinstellungen'";
            using (var reader = GBDB.Instance.CreateCommand(sql).ExecuteReader()) {
                // Only the first row is read; with no row the result stays null, which makes
                // ProcessMigration use the default XML.
                if (reader.Read()) {
                    rv = reader[0].ToString();
                }
            }
            return rv;
        }

        protected void WriteToDb(string xml) {
            string sql = "\r\n\tUPDATE GBParameter\r\n\tSET Wert=?\r\n\tWHERE NAME='GBEinstellungen'";
            var command = GBDB.Instance.CreateCommand(sql);
            command.Parameters.Add(GBDB.Instance.CreateParameter(xml));
            command.ExecuteNonQuery();
        }

        protected System.Xml.Linq.XDocument CreateDocument(string xml) {
            // Setting XmlResolver to null keeps the parser from resolving external resources
            // referenced by the XML.
            return System.Xml.Linq.XDocument.Load(new XmlTextReader(new StringReader(xml)) { XmlResolver = null });
        }

        protected internal string GetXmlFrom(System.Xml.Linq.XDocument doc) {
            string rv = null;
            XmlWriterSettings settings = new XmlWriterSettings {
                Encoding = Encoding.Default
            };
            var memStream = new MemoryStream();

            var writer = XmlWriter.Create(memStream, settings);
            doc.Save(writer);
            writer.Close();

            // Decoding with the same encoding the writer used keeps the text consistent with the
            // encoding it was written in.
            rv = settings.Encoding.GetString(memStream.ToArray());
            return rv;
        }
        #endregion eigene Methoden

        protected virtual void ProcessGEObüroEinstellungen(System.Xml.Linq.XDocument doc) { }

        protected override void ProcessMigration() {
            string xml = GetEinstellungenXml() ?? defaultEinstellungen;
            var doc = CreateDocument(xml);
            ProcessGEObüroEinstellungen(doc);
            string newXml = GetXmlFrom(doc);
            // Skips the UPDATE when the hook left the serialized text unchanged.
            if (xml != newXml)
                WriteToDb(newXml);
        }
    }
}
