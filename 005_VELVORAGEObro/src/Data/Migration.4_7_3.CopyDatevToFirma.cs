/*
 * Copies the DatevOptions block of the configuration XML into the _datevXML column of GBFirma.
 * This happens only when the licence reports CountBsMulti as 1 and exactly one active company
 * still has no such XML. The element is renamed to Datev, read into a Datev object and serialized
 * again before it is written through a command parameter.
 */
using System;
using System.Data;
using System.Xml.Linq;
using VELVORA.Core.Data;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
    partial class Migration_4_7_3
    {
        class CopyDatevToFirma : GEObüroEinstellungenMigrationsItem
        {
            public CopyDatevToFirma(Guid guid)
                : base(guid, "Datev-Daten in die neue Firma übernehmen.")
            {
            }

            protected override void ProcessKonfiguration(XDocument doc)
            {
                base.ProcessKonfiguration(doc);

                if( GEObüroMain.LizenzManager.Module.CountBsMulti==1)
                {
                    int count=Convert.ToInt32(GBDB.Instance.CreateCommand(@"SELECT Count(ID) FROM GBFirma WHERE _datevXML IS NULL AND Aktiv=1;").ExecuteScalar());
                
                    if(count==1)
                    {
                        // The ?. operator turns a missing root into null, so the step does nothing
                        // when there is no DatevOptions element.
                        XElement root = GetRootElement(doc)?.Element("DatevOptions");

                        if (root != null)
                        {
                            // The first Replace renames the opening tag and adds the standard xsi
                            // and xsd namespace declarations. The second renames the remaining
                            // DatevOptions text, such as the closing tag.
                            Datev datev = (Datev)Serializer.XmlTo(root.ToString().Replace("<DatevOptions", "<Datev xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">").Replace("DatevOptions", "Datev"), typeof(Datev));
                            string xml=Serializer.ToXml(datev,true);

                            // The filter matches the count above, so with a count of 1 exactly one
                            // row is updated.
                            string query=@"update GBFirma set _datevXML = ? WHERE _datevXML IS NULL AND Aktiv=1";
                            IDbCommand command = GBDB.Instance.CreateCommand(query);
                            IDbDataParameter parameter = command.CreateParameter();
                            parameter.Value = xml;
                            command.Parameters.Add(parameter);
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }
    }
}
