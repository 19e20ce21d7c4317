/*
 * Reads and writes configuration XML in the Wert column of GBParameter, keyed by Name, using
 * positional OleDb parameters, and builds the default XML for a new configuration.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    public class KonfigurationRepository
    {
        private readonly IDbConnector connector;

        public KonfigurationRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// Erzeugt die Standard-Konfiguration als XML-Text.
        /// </summary> 
        /// <param name="xmlRootElement">Das XML-Root-Element.</param> 
        /// <param name="konfigurationName">Name der Konfiguration == KonfigurationsName</param> 
        /// <returns>Die Standard-Konfiguration im XML-Format.</returns>
        public string GetDefaultXmlKonfiguration(String xmlRootElement, String konfigurationName)
        {
            // The default declares Windows-1252 and holds only a KonfigurationsName element. The
            // root name and configuration name are inserted without XML escaping.
            return @"<?xml version=""1.0"" encoding=""Windows-1252""?>
<" + xmlRootElement + @" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <KonfigurationsName>" + konfigurationName + @"</KonfigurationsName>
</" + xmlRootElement + @">
";
        }

        public string LoadXmlFromDb(string konfigurationName)
        {
            string result = null;
            // gibt es in der Datenbank einen Eintrag? 
            String command = "SELECT Wert FROM GBParameter WHERE NAME=?";
            using (OleDbCommand selectCmd = connector.CreateCommand(command))
            {
                // A null name is sent as an empty string, which matches a row only if one is named
                // by the empty string.
                selectCmd.Parameters.Add(connector.CreateParameter(konfigurationName ?? string.Empty));
                using (OleDbDataReader reader = selectCmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Only the first matching row is read. A DBNull value becomes an empty
                        // string through ToString, while a missing row leaves the result null.
                        result = reader[0].ToString();
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Schreibt die XML-Konfiguration in die Datenbank
        /// </summary>
        public void WriteXmlToDb(string xml, string konfigurationName)
        {
            // This is an UPDATE only, so when no row with this name exists, zero rows change and
            // nothing is inserted.
            String updateCommand = @"
	UPDATE GBParameter
	SET Wert=?
	WHERE NAME=?";
            OleDbCommand updateCmd = connector.CreateCommand(updateCommand);
            updateCmd.Parameters.Add(connector.CreateParameter(xml));
            updateCmd.Parameters.Add(connector.CreateParameter(konfigurationName ?? string.Empty));
            updateCmd.ExecuteNonQuery();
        }



    }
}
