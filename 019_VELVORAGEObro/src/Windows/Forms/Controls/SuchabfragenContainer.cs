/*
 * Keeps the saved searches as one XML document in the GBParameter row named 'Suchabfragen'.
 * Loading deserializes that row, with a static cache. Every add, replace or delete writes the
 * whole list back and clears the cache flag, so the next load reads the database again. The
 * XmlInclude attributes let the serializer handle the types stored in the untyped ArrayList.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls.GBSuche;
using System;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	[XmlInclude(typeof(SuchAbfrage)), XmlInclude(typeof(Suchkriterium)), XmlInclude(typeof(SerializableAuftragsfilterItem)), XmlInclude(typeof(UmkreisObjekt))]
	public class SuchabfragenContainer
	{
		/// <summary>
		/// The list holds objects, and entries are cast to SuchAbfrage wherever they are compared
		/// by name.
		/// </summary>
		private ArrayList _suchAbfragen;

		/// <summary>
		/// Set when loading and cleared when saving; the cached container is returned only while
		/// this flag is true.
		/// </summary>
		public static bool CacheSuchabfragen;

		private static SuchabfragenContainer? SuchabfragenContainerCache;

		public SuchabfragenContainer()
		{
			_suchAbfragen = new ArrayList();
		}

		public ArrayList GespeicherteAbfragen { get => _suchAbfragen; set => _suchAbfragen = value; }

		public bool addSuchabfrage(SuchAbfrage abfrage)
		{
			return addSuchabfrage(abfrage, true);
		}

		/// <summary>
		/// Each entry with the same name is replaced, after a confirmation prompt unless mitFrage
		/// is false. Declining the prompt returns false without saving.
		/// </summary>
		public bool addSuchabfrage(SuchAbfrage abfrage, bool mitFrage)
		{
			bool found = false;

			for (int i = 0; i < _suchAbfragen.Count; i++)
			{
				if (((SuchAbfrage)_suchAbfragen[i]).AbfrageName == abfrage.AbfrageName)
				{
					var result = DialogResult.Yes;
					if (mitFrage)
						result = MessageBox.Show(string.Format(ml.ml_string(2486, "Soll die bereits vorhandene Abfrage mit dem Namen '{0}' überschrieben werden?"), abfrage.AbfrageName), ml.ml_string(2487, "Überschreiben?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.Yes)
					{
						_suchAbfragen[i] = abfrage;
						found = true;
					}
					else
					{
						return false;
					}
				}
			}
			// The new search is appended only when no name matched.
			if (!found)
				_suchAbfragen.Add(abfrage);

			saveSuchabfragenContainer(this);
			return true;
		}

		public bool deleteSuchabfrage(string abfrageName)
		{
			for (int i = 0; i < _suchAbfragen.Count; i++)
			{
				// Only the first entry with a matching name is removed before saving.
				if (((SuchAbfrage)_suchAbfragen[i]).AbfrageName == abfrageName)
				{
					_suchAbfragen.RemoveAt(i);
					saveSuchabfragenContainer(this);
					return true;
				}
			}
			return false;
		}

		public static SuchabfragenContainer GetSuchAbfragenContainerFromDatabase()
		{
			if (CacheSuchabfragen && SuchabfragenContainerCache != null)
				return SuchabfragenContainerCache;

			// An empty or missing value returns a new container that is not cached, so each call
			// queries again until something is saved.
			CacheSuchabfragen = true;
			string xmlString = GBDB.Instance.ExecuteScalar<string>("SELECT Wert FROM GBParameter WHERE Name = 'Suchabfragen'");

			if (string.IsNullOrEmpty(xmlString))
				return new SuchabfragenContainer();

			// The XML is read with DTD processing prohibited and no resolver.
			XmlReader rd = new XmlTextReader(xmlString.ToString(), XmlNodeType.Document, null) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			XmlSerializer s = new XmlSerializer(typeof(SuchabfragenContainer));

			var suchabfragenContainer = (SuchabfragenContainer)s.Deserialize(rd);
			// The result is cached only if the flag is still set, which means no save has cleared
			// it in the meantime.
			SuchabfragenContainerCache = CacheSuchabfragen ? suchabfragenContainer : null;

			return suchabfragenContainer;
		}

		public static void saveSuchabfragenContainer(SuchabfragenContainer such)
		{
			MemoryStream ms = new MemoryStream();
			XmlSerializer s = new XmlSerializer(such.GetType());
			TextWriter w = new StreamWriter(ms, Encoding.Default);

			s.Serialize(w, such);
			// Closing flushes the writer into the memory stream, and ToArray still works on a
			// closed MemoryStream.
			w.Close();

			// Only the written bytes are decoded, with the same encoding the writer used; a byte
			// order mark that the writer put first (Mono's default encoding) is no part of the text.
			string xml = Encoding.Default.GetString(ms.ToArray()).TrimStart('\uFEFF');

			// The update runs first. If no row named 'Suchabfragen' exists, the same two
			// positional parameters, Wert then Name, are reused for an insert.
			var update = GBDB.Instance.CreateCommand("UPDATE GBParameter SET Wert=? WHERE Name=?");
			update.Parameters.Add("value", OleDbType.LongVarChar, int.MaxValue).Value = xml;
			update.Parameters.Add(GBDB.Instance.CreateParameter("Suchabfragen"));
			if (update.ExecuteNonQuery() < 1)
			{
				update.CommandText = "INSERT INTO GBParameter (Wert, Name) VALUES (?,?)";
				update.ExecuteNonQuery();
			}

			// Clearing the flag makes the next load read the database instead of the cache.
			CacheSuchabfragen = false;
		}
	}
}
