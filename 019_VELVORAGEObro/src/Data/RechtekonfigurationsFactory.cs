/*
 * Loads the current user's rights configuration from the database and turns its stored XML into a
 * Rechtekonfiguration. Create reads the user's group row, stores the group ID in the static
 * Rechtekonfiguration.RechteID and passes the Konfig text to CreateRechtekonfiguration. That
 * method deserializes the text and uses mergeRechtekonfig to lay it over a freshly constructed
 * configuration. CreateRechtekonfigString goes the other way and serializes a configuration to XML
 * text with the default encoding.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using static VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe;

namespace VELVORA.GEObüro.Data
{
    public class RechtekonfigurationsFactory
    {
	    private readonly IDbConnector connector;
        /// <summary>
        /// Invoked on every Create, so the user ID is read at call time, not at construction.
        /// </summary>
        private readonly Func<IGEObüroParameter> parameter;

        public RechtekonfigurationsFactory(Func<IGEObüroParameter> parameter, IDbConnector connector)
        {
            this.parameter = parameter;
            this.connector = connector;
        }

	    public Rechtekonfiguration Create()
        {
            int userId = parameter().UserID;
            string sql = $@"
/* Rechtekonfiguration Create() */
select GBRechtegruppe.ID, Konfig
from GBRechtegruppe
join GBBenutzer on GBBenutzer.#Rechtegruppe=GBRechtegruppe.ID
where GBBenutzer.ID={userId}
";
            using (var cmd = connector.CreateCommand(sql))
            using (var reader = cmd.ExecuteReader())
            {
                // No row comes back when no user has this ID or the user's #Rechtegruppe matches
                // no group. The caller then gets an ApplicationException, not a default
                // configuration.
                if (!reader.Read())
                {
                    throw new ApplicationException("Zugriffsrechte nicht gefunden");
                }

                // RechteID is static, so this overwrites the value for every other reader in the
                // process. A NULL Konfig becomes null through the as cast, which yields a default
                // configuration.
                Rechtekonfiguration.RechteID = reader.GetInt32(0);
                return CreateRechtekonfiguration(reader.GetValue(1) as string);
            }
        }

		private static string CreateRechtekonfigString(Rechtekonfiguration rech)
		{
			// Stays 0 if serialization throws, so after the message box the method returns an
			// empty string.
			long Size = 0;
			MemoryStream memorystream = new MemoryStream();
			try
			{
				XmlSerializer xs = new XmlSerializer(rech.GetType());
				TextWriter textwriter = new StreamWriter(memorystream, System.Text.Encoding.Default);
				xs.Serialize(textwriter, rech);
				Size = memorystream.Length;
				textwriter.Close();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
			// GetBuffer returns the whole internal array, which can be longer than the written
			// data, so only the first Size bytes are decoded.
			byte[] Buffer = memorystream.GetBuffer();

			// The bytes are decoded with the same encoding the writer used; a byte order mark that
			// the writer put first (Mono's default encoding) is no part of the text.
			return System.Text.Encoding.Default.GetString(Buffer, 0, (int)Size).TrimStart('\uFEFF');

		}

		public static Rechtekonfiguration CreateRechtekonfiguration(string xmlString)            //factory-Methode
		{
			Rechtekonfiguration conf;
			// Null or empty text gives a new configuration with its constructor defaults, with no
			// merging.
			if (!string.IsNullOrEmpty(xmlString))
			{ 
				// Every occurrence of Erlöse, whether in element names or values, is rewritten to
				// Umsätze before deserializing.
				xmlString = xmlString.Replace("Erlöse", "Umsätze");
				// The string is parsed as the XML document itself, not as a path. With XmlResolver
				// set to null, no external entities or DTDs are fetched.
				using (XmlReader reader = new XmlTextReader(xmlString, XmlNodeType.Document, null) { XmlResolver = null })
				{
					XmlSerializer xs = new XmlSerializer(typeof(Rechtekonfiguration));
					conf = mergeRechtekonfig((Rechtekonfiguration)xs.Deserialize(reader));				
				}
			}
			else
			{
				return new Rechtekonfiguration();
			}
			
			return conf;
		}

		/// <summary>
		/// Builds a new configuration and copies stored flags into its default Zugriffsrechte
		/// entries, matched by ClassName.
		/// </summary>
		private static Rechtekonfiguration mergeRechtekonfig(Rechtekonfiguration rechAkt)
		{
			Rechtekonfiguration rechNeu = new Rechtekonfiguration();
			Hashtable rechTable = new Hashtable();
            //vorhandene Rechte in Hashtable mit Klassenname als Schlüssel
            foreach (GBZugriffsrecht gbZ in rechAkt.Zugriffsrechte)
			{
				// Entries with a null or empty ClassName are skipped. A duplicate ClassName makes
				// Hashtable.Add throw ArgumentException.
				if (gbZ.ClassName != null && gbZ.ClassName != "")
					rechTable.Add(gbZ.ClassName, gbZ);
			}

            //für alle Klassen in der neuen Konfiguration wird nachgeschlagen ob diese im Alten ebenfalls vorhanden sind
            //falls ja so übernehme ich die gesetzten Werte, falls nein bleiben sie auf false, also keinen Zugriff haben
            for (int i = 0; i < rechNeu.Zugriffsrechte.Length; i++)
			{
				var neuesRecht = rechNeu.Zugriffsrechte[i];
				string fmName = neuesRecht.ClassName;
				if (fmName == null || !rechTable.ContainsKey(fmName)) { continue; }
				
				var alteRechte = (GBZugriffsrecht)rechTable[fmName];
				// A flag is copied only when both sides are non-null. So a right that the default
				// entry leaves null stays null, and a null stored value does not clear a default.
				if (neuesRecht.Aufrufen != null && alteRechte.Aufrufen != null)
					neuesRecht.Aufrufen = alteRechte.Aufrufen;
				if (neuesRecht.Drucken != null && alteRechte.Drucken != null)
					neuesRecht.Drucken = alteRechte.Drucken;
				if (neuesRecht.Löschen != null && alteRechte.Löschen != null)
					neuesRecht.Löschen = alteRechte.Löschen;
				if (neuesRecht.Neu != null && alteRechte.Neu != null)
					neuesRecht.Neu = alteRechte.Neu;
				if (neuesRecht.Speichern != null && alteRechte.Speichern != null)
					neuesRecht.Speichern = alteRechte.Speichern;
				if (neuesRecht.Verschmelzen != null && alteRechte.Verschmelzen != null)
					neuesRecht.Verschmelzen = alteRechte.Verschmelzen;
				if (neuesRecht.Ansicht != null && alteRechte.Ansicht != null)
					neuesRecht.Ansicht = alteRechte.Ansicht;
			}

            // Afterwards every writable public property is copied by reflection from the stored
            // object onto the new one. Properties without a setter keep the values the constructor
            // gave them.
            foreach (var item in rechNeu.GetType().GetProperties().Where(o => o.CanWrite))
            {
                var value = item.GetValue(rechAkt, null);
                item.SetValue(rechNeu, value, null);
            }

            return rechNeu;
		}

	}
}
