/*
 * Converts a text column of a table into an XML column in place. A new XML column named _ plus the
 * column name is added, and each row's text is re-encoded, parsed and saved as UTF-16 XML into it
 * through a data adapter update. Finally the old column is dropped and the new column is renamed
 * to the old name. The drop must come before sp_rename, because the target name stays in use until
 * then.
 */
using System.Data.OleDb;
using System.IO;
using System.Xml;
using System.Data;
using System.Text;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data.OleDb
{
    public class TextToXmlMigrationItem : MigrationItem
    {
        private readonly string columnName;
        private readonly string tableName;

        public TextToXmlMigrationItem(System.Guid guid, string name, string tableName, string columnName)
            : base(guid, name)
        {
            this.columnName = columnName;
            this.tableName = tableName;
        }

        protected override void ProcessMigration()
        {
            string sql = string.Format("alter table {0} add _{1} XML", tableName, columnName);
            GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
            string selectSql = string.Format("SELECT ID,{0}, _{0} FROM {1};", columnName, tableName);
            string renameSql;
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(selectSql, (d) =>
              {
                  // The original column is registered in the ColumnExceptions of the builder
                  // created for the adapter.
                  new CommandBuilder(d).ColumnExceptions.Add(columnName);
              }))
            {
                DataTable dt = new DataTable();
                // AddWithKey loads the primary key along with the schema, and the adapter's
                // generated update commands need that key to locate each row.
                adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adapter.Fill(dt);
                foreach(DataRow row in dt.Rows)
                {
                    // row[1] and row[2] follow the select order: the old text column and the new
                    // XML column. DBNull text gives null here, so that row's new column stays
                    // unset.
                    var xmlMemo = row[1] as string;
                    if (xmlMemo != null)
                    {
                        byte[] memBytes = Encoding.UTF8.GetBytes(xmlMemo);
                        Encoding heDecoding = Encoding.GetEncoding("windows-1252");
                        // Characters that have no windows-1252 equivalent are replaced by the
                        // encoding's fallback character before the text is parsed.
                        memBytes = Encoding.Convert(Encoding.UTF8, heDecoding, memBytes);
                        xmlMemo = heDecoding.GetString(memBytes); 
                        XmlDocument xml = new XmlDocument();

                        xml.LoadXml(xmlMemo);
                        ChangeXmlEncoding(xml, "UTF-16");

                        MemoryStream stream = new MemoryStream();
                        XmlWriter writer = new XmlTextWriter(stream, Encoding.Unicode);
                        xml.Save(writer);
                        xmlMemo = Encoding.Unicode.GetString(stream.ToArray());
                        row[2] = xmlMemo;
                    }
                }

                adapter.Update(dt);

            }

            sql = string.Format("alter table {0} drop column {1};", tableName, columnName);
            renameSql = string.Format("sp_rename '{0}._{1}', '{1}','COLUMN'", tableName, columnName);

            GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
            GBDB.Instance.CreateCommand(renameSql).ExecuteNonQuery();
        }

        private XmlDocument ChangeXmlEncoding(XmlDocument xmlDoc, string newEncoding)
        {
            // Only a leading XML declaration is changed; a document without one is returned
            // untouched.
            if (xmlDoc.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
            {
                ((XmlDeclaration)xmlDoc.FirstChild).Encoding = newEncoding;
            }
            return xmlDoc;
        }
    }
}
