/*
 * Reads and writes named settings that are stored as strings in two tables: user parameters in
 * GBParameter, keyed by name, and installation variables in GBInstallation, keyed by inivar. The
 * typed readers wrap the string readers and turn a conversion failure into a message box plus a
 * fallback value. Konfiguration subclasses are stored as XML text in GBParameter under their
 * KonfigurationsName. LoadFromDb gets that text, directly or from a dictionary filled in advance
 * such as ReadAllStringParameters returns, and deserializes it; Save serializes the object and
 * writes it through WriteStringParameter. ParameterEdit edits a list of configurations in a
 * property grid inside one database transaction, and many SupervisorEinstellungen setters write
 * straight into static fields elsewhere, so loading the object applies them at once. Defining
 * TRACE keeps calls to methods marked Conditional("TRACE") in this file.
 */
#define TRACE

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Ressource;
using NLog;

namespace VELVORA.GEObüro
{
	public partial class Parameter
	{
		/// <summary>
		/// Shared by all static members; it is created once in the static constructor and used by
		/// ReadInstallation to trace its query.
		/// </summary>
		private static Logger Logger;

		static Parameter()
		{
			Logger = NLog.LogManager.GetCurrentClassLogger();
		}

		#region Nutzer-Parameter
		/// <summary>
		/// Reads through ReadStringParameter, so a missing value gives false. Values starting with
		/// J or N, in any case, become True or False before conversion: "ja" gives true and "Nein"
		/// gives false, while "1" fails Convert.ToBoolean, shows a message and gives false.
		/// </summary>
		public static bool ReadBoolParameter(String name, bool required)
		{
			string parVal = ReadStringParameter(name, required);

			if (parVal == null)
				return false;
			if (parVal.ToUpper().StartsWith("J"))
				parVal = "True";
			if (parVal.ToUpper().StartsWith("N"))
				parVal = "False";
			try
			{
				return Convert.ToBoolean(parVal);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1794, "kann Parameter {0} nicht lesen: {1}"), name, e.Message));
			}

			return false;
		}

		/// <summary>
		/// The result is -1 both when no row matches and when conversion fails; for example "12a"
		/// shows a message and returns -1.
		/// </summary>
		public static int ReadIntParameter(String name, bool required)
		{
			string parVal = ReadStringParameter(name, required);

			if (parVal == null)
				return -1;

			try
			{
				return Convert.ToInt32(parVal);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1794, "kann Parameter {0} nicht lesen: {1}"), name, e.Message));
			}

			return -1;
		}

		/// <summary>
		/// Same rules as ReadIntParameter, with Convert.ToInt64: a missing or unparseable value
		/// gives -1.
		/// </summary>
		public static long ReadLongParameter(String name, bool required)
		{
			string parVal = ReadStringParameter(name, required);

			if (parVal == null)
				return -1;

			try
			{
				return Convert.ToInt64(parVal);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1794, "kann Parameter {0} nicht lesen: {1}"), name, e.Message));
			}

			return -1;
		}

		/// <summary>
		/// Fetches several parameters with one query. An empty sequence returns null rather than an
		/// empty dictionary, and LoadFromDb reads each name by itself in that case. Names without a
		/// row are simply absent from the result, and two rows with the same Name make
		/// Dictionary.Add throw.
		/// </summary>
		public static Dictionary<string, string> ReadAllStringParameters(IEnumerable<string> names)
		{
			if (names.Count() == 0)
				return null;

			// OleDb binds ? markers by position, so there is one marker per name, added below in
			// the same order; three names give "IN (?,?,?)".
			string platzhalter = string.Join(",", names.Select(_ => "?"));

			string query = String.Format(@"
Select Name,Wert
FROM GBParameter
WHERE Name IN ({0})
", platzhalter);

			using (OleDbCommand cmd = GBDB.Instance.CreateCommand(query))
			{
				foreach (string parName in names)
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(parName));

				using (var reader = cmd.ExecuteReader())
				{
					Dictionary<string, string> result = new Dictionary<string, string>();

					while (reader.Read())
					{
						string name = reader.GetString(0);
						string wert = reader.GetString(1);

						result.Add(name, wert);
					}
					return result;
				}
			}
		}

		/// <summary>
		/// A null result counts as missing. With required set, a message names the parameter, but
		/// null is still returned and nothing is thrown.
		/// </summary>
		public static String ReadStringParameter(String name, bool required)
		{
			string query = @"Select Wert from GBParameter where name=?";

			string parVal = GBDB.Instance.ExecuteScalar<string>(query, name);

			if (required && parVal == null)
				MessageBox.Show(string.Format(ML.ml.ml_string(1794, "kann Parameter {0} nicht lesen"), name));

			return parVal;
		}

		/// <summary>
		/// Works as an update followed by an insert: when the update does not report exactly one
		/// row, the same command is run again as an insert. Database errors end in a message box,
		/// not an exception, so callers go on as if the write succeeded.
		/// </summary>
		public static void WriteStringParameter(String name, String val)
		{
			try
			{
				OleDbCommand cmd = GBDB.Instance.CreateCommand("Update GBParameter set wert=? where name=?");
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(val));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(name));

				int anz = cmd.ExecuteNonQuery();
				if (anz != 1)
				{
					// The column list (wert,name) matches the update's parameter order, so the two
					// positional values already attached are reused unchanged.
					cmd.CommandText = "Insert into GBParameter (wert,name) values (?,?)";
					cmd.ExecuteNonQuery();
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(String.Format(ML.ml.ml_string(1795, "kann Parameter {0} nicht schreiben: {1}"), name, e.Message));
			}
		}

		/// <summary>
		/// Deletes every row with this name; a failure is shown in a message box and not thrown.
		/// </summary>
		public static void removeParameter(String name)
		{
			try
			{
				OleDbCommand cmd = GBDB.Instance.CreateCommand("DELETE GBParameter where name=?");
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(name));
				cmd.ExecuteNonQuery();
			}
			catch (System.Exception e)
			{
				MessageBox.Show(String.Format(ML.ml.ml_string(1796, "kann Parameter {0} nicht löschen: {1}"), name, e.Message));
			}
		}

		#endregion

		#region Administrations-Parameter
		/// <summary>
		/// Lese Installations-Parameter der Datenbank
		/// </summary>
		/// <param name="name">Parameter-Name</param>
		/// <returns> Wert des Parameters als String, wenn nicht gefunden, dann Leerstring</returns>
		public static String ReadInstallation(String name, bool required = false)
		{
			try
			{
				// Unlike ReadStringParameter, a missing value gives an empty string. The required
				// flag only matters when the query throws: then a message is shown, and an empty
				// string is returned either way.
				string query = "Select Wert from GBInstallation where inivar=?";
				LogWriter.Trace(Logger, typeof(Parameter), query);
				OleDbCommand cmd = GBDB.Instance.CreateCommand(query);
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(name));
				// The "as" cast turns a missing row, a DBNull value or any non-string value into
				// null, which becomes an empty string below.
				string paramval = cmd.ExecuteScalar() as string;
				if (paramval == null)
				{
					paramval = string.Empty;
				}
				return paramval;
			}
			catch (System.Exception e)
			{
				if (required)
					MessageBox.Show(string.Format(ML.ml.ml_string(1797, "kann Install-Variable {0} nicht lesen: {1}"), name, e.Message));
				return string.Empty;
			}
		}

		/// <summary>
		/// An empty string, meaning missing or unreadable, gives false; otherwise the same J/N
		/// mapping as ReadBoolParameter applies.
		/// </summary>
		public static bool ReadBoolInstallation(String name, bool required)
		{
			string parVal = ReadInstallation(name, required);

			if (parVal.Length == 0)
				return false;
			if (parVal.ToUpper().StartsWith("J"))
				parVal = "True";
			if (parVal.ToUpper().StartsWith("N"))
				parVal = "False";
			try
			{
				return Convert.ToBoolean(parVal);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1797, "kann Install-Variable {0} nicht lesen: {1}"), name, e.Message));
			}

			return false;
		}

		/// <summary>
		/// Strips the euro sign (it becomes a space) and "EUR", then parses with the invariant
		/// culture, which allows surrounding whitespace. "12.50 EUR" gives 12.50, and a comma is
		/// read as a group separator, so "1,250" gives 1250. Missing or invalid values give 0.
		/// </summary>
		public static decimal ReadDecimalInstallation(string name, bool required)
		{
			String parVal = ReadInstallation(name, required);
			if (parVal.Length == 0)
				return 0;
			parVal = parVal.Replace('€', ' ');
			parVal = parVal.Replace("EUR", "");
			try
			{
				return Decimal.Parse(parVal, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1797, "kann Install-Variable {0} nicht lesen: {1}"), name, e.Message));
			}

			return 0;

		}

		/// <summary>
		/// Missing or invalid values give 0 here, while ReadIntParameter gives -1.
		/// </summary>
		public static int ReadIntInstallation(string name, bool required)
		{
			String parVal = ReadInstallation(name, required);
			if (parVal.Length == 0)
				return 0;
			try
			{
				return Convert.ToInt32(parVal);
			}
			catch (Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1797, "kann Install-Variable {0} nicht lesen: {1}"), name, e.Message));
			}
			return 0;
		}

		public static Int64 ReadLongInstallation(String name, bool required)
		{
			String parVal = ReadInstallation(name, required);
			if (parVal == null || parVal.Length == 0)
				return 0;
			try
			{
				return Convert.ToInt64(parVal);
			}
			catch (Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1797, "kann Install-Variable {0} nicht lesen: {1}"), name, e.Message));
			}
			return 0;
		}

		/// <summary>
		/// Schreiben eines Parameters in die Installations-Datenbank
		/// </summary>
		/// <param name="name">Parametername</param>
		/// <param name="val">Wert</param>
		public static void WriteInstallation(String name, String val)
		{
			// A null or empty value deletes the variable. Any other value is updated and, when no
			// single row matched, inserted under Kapitel 'GLOBAL'.
			try
			{
				OleDbCommand cmd;
				if (val == null || val.Length == 0)
				{
					cmd = GBDB.Instance.CreateCommand("Delete GBInstallation where inivar=?");
				}
				else
				{
					cmd = GBDB.Instance.CreateCommand("Update GBInstallation set wert=? where inivar=?");
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(val));
				}
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(name));

				int anz = cmd.ExecuteNonQuery();
				// The parameter count tells the paths apart: only the update path has two
				// parameters, so a delete that matched nothing inserts nothing.
				if ((anz != 1) && (cmd.Parameters.Count == 2))
				{
					// Reuses the positional values in the update's order: val first, then name.
					cmd.CommandText = "Insert into GBInstallation (Kapitel, wert, inivar) values ('GLOBAL',?,?)";
					cmd.ExecuteNonQuery();
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(string.Format(ML.ml.ml_string(1797, "kann Install-Variable {0} nicht lesen: {1}"), name, e.Message));
			}
		}

		#endregion
		#region Dialog für Parameterbearbeitung
		/// <summary>
		/// Returns true when the changes were saved. The transaction begun below ends on every
		/// path: it is committed after all saves, and rolled back on cancel, on a declined prompt,
		/// or when a save throws. If the dialog is closed without OK after properties changed, the
		/// user is asked, and Yes counts as OK.
		/// </summary>
		public static bool ParameterEdit(ArrayList konfigList)
		{
			using (PropertygridForm form = new PropertygridForm())
			{
				form.Name = "GB-Einstellungen";
				form.Icon = VELVORA.Core.ImageConverter.ConvertToIcon(Icons16.Settings_16x16, 16);
				form.Text = ML.ml.ml_string(1248, "GEObüro-Einstellungen");

				form.SetPropertyObject(konfigList);
				form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				// Begun before the dialog is shown, so every Save below runs inside it and can be
				// undone as a whole.
				GBDB.Instance.BeginTransaction();
				bool result = form.ShowDialog(GEObüroMain.gbform) == DialogResult.OK;
				if (!result && form.PropertiesChanged)
				{
					result = MessageBox.Show(ML.ml.ml_string(1798, "Änderungen übernehmen?"), ML.ml.ml_string(1799, "Speichern?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
				}

				if (result)
				{
					//FilterTypeDescriptors enthalten die bearbeiteten Objekte
					try
					{
						ArrayList selectedObjs = new ArrayList();

						// Entries are either Konfiguration objects or FilterTypeDescriptor
						// wrappers around one. The same object can sit behind several wrappers, so
						// selectedObjs makes sure each is saved once. An entry of any other type
						// causes a NullReferenceException, which the catch below turns into a
						// rollback.
						foreach (object obj in konfigList)
						{
							Konfiguration selObj = obj as Konfiguration;
							if (selObj == null)
								selObj = (obj as FilterTypeDescriptor).SelectedObject as Konfiguration;

							if (!selectedObjs.Contains(selObj))
							{
								//klone nicht, sonst wird bei änderung des Parameters das Mandanten-Logo (Parameter) nicht geladen
								selObj.Save();
								selectedObjs.Add(selObj);
							}
						}

						// After the commit the list holds the unwrapped objects without duplicates
						// instead of the wrappers.
						GBDB.Instance.CommitTransaction();
						konfigList.Clear();
						konfigList.AddRange(selectedObjs);

					}
					catch
					{
						// Any exception while saving, including one from an OnSaving or OnSaved
						// override, undoes all earlier saves, and the method returns false.
						GBDB.Instance.RollbackTransaction();
						MessageBox.Show(null, ML.ml.ml_string(5060, "Beim Speichern der Einstellungen ist ein Fehler aufgetreten.\nDie Änderungen werden nicht übernommen."), ML.ml.ml_string(1802, "GEObüro-Einstellungen - Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						result = false;
					}
				}
				else
					GBDB.Instance.RollbackTransaction();

				return result;
			}
		}

		#endregion


		[Serializable]
		[TypeConverter(typeof(ExtendedPropertyConverter))]
		public class Konfiguration : ICloneable
		{
			/// <summary>
			/// This is the GBParameter key. As a public field it is also written into the XML, but
			/// CreateKonfigurationFromXml overwrites it with the name used to load.
			/// </summary>
			public String KonfigurationsName;

			[Browsable(false)]
			public virtual String DisplayName
			{
				get { return KonfigurationsName; }
			}

			public event EventHandler Invalidated;

			public Konfiguration()
			{
				// Defaults to the runtime type name, so each subclass gets its own key unless a
				// constructor or the loader sets another.
				KonfigurationsName = this.GetType().Name;
			}

			/// <summary>
			/// Raises Invalidated with empty EventArgs; it does nothing when no handler is
			/// attached.
			/// </summary>
			public void Invalidate()
			{
				if (Invalidated != null)
					Invalidated(this, new EventArgs());
			}

			/// <summary>
			/// A deep copy does an XML round trip with a serializer for the runtime type. Only
			/// members that XmlSerializer writes survive, event handlers are dropped, and a failed
			/// round trip gives null. A shallow copy with MemberwiseClone shares references,
			/// including the Invalidated handlers.
			/// </summary>
			public Konfiguration Clone(bool doDeepCopy)
			{
				if (doDeepCopy)
				{
					var serializer = VELVORA.Core.Xml.Serializer.CreateXmlSerializerByObject(this);
					string xmlString = serialize(serializer, this);

					return deserialize(serializer, xmlString) as Konfiguration;
				}
				else
					return MemberwiseClone() as Konfiguration;
			}

			/// <summary>
			/// The ICloneable version always makes a shallow copy.
			/// </summary>
			public object Clone()
			{
				return Clone(false);
			}


			/// <summary>
			/// A null dictionary means nothing was read in advance, so onReadFromDb queries the
			/// database. When a dictionary is given, a missing key calls onKonfigurationNotFound
			/// without any database read.
			/// </summary>
			private static void DetectXmlKonfiguration(Dictionary<string, string> konfigurationFromDbDict, string konfigurationsName, Action onReadFromDb, Action<string> onFoundKonfiguration, Action onKonfigurationNotFound)
			{
				if (konfigurationFromDbDict == null)
					onReadFromDb();
				else
				{
					string konfiguration;
					if (konfigurationFromDbDict.TryGetValue(konfigurationsName, out konfiguration))
						onFoundKonfiguration(konfiguration);
					else
						onKonfigurationNotFound();
				}
			}

			/// <summary>
			/// The name defaults to the type name. The result is null when no XML is stored or
			/// deserialization fails; deserialize shows that error itself. Other exceptions go to
			/// the user communicator and also return null, and finally clears the loading flag on
			/// every path.
			/// </summary>
			public static Konfiguration LoadFromDb(Type klassenType, String konfigurationsName = null, Dictionary<string, string> konfigurationFromDbDict = null)
			{
				if (konfigurationsName == null)
					konfigurationsName = klassenType.Name;

				Konfiguration k = null;
				try
				{
					string xmlString = null;
					// All three callbacks assign the captured xmlString, so after this call it
					// holds the stored XML or null.
					DetectXmlKonfiguration(konfigurationFromDbDict, konfigurationsName, () => xmlString = ReadStringParameter(konfigurationsName, false), (konfiguration => xmlString = konfiguration), () => xmlString = null);

					k = CreateKonfigurationFromXml(klassenType, konfigurationsName, xmlString);

					return k;
				}
				catch (Exception e)
				{
					VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(null).Error("Laden der Konfiguration", "Name=" + konfigurationsName, e);

					return k;
				}
				finally
				{
					loading = false;
				}
			}

			/// <summary>
			/// Uses a serializer for klassenType, so the stored XML must match that type. An object
			/// of another type becomes null through the "as" cast. Setting the name makes a later
			/// Save write back under the same key it was loaded from.
			/// </summary>
			private static Konfiguration CreateKonfigurationFromXml(Type klassenType, String konfigurationsName, string xmlString)
			{
				if (xmlString == null)
					return null;

				Konfiguration k = deserialize(VELVORA.Core.Xml.Serializer.CreateXmlSerializerByType(klassenType), xmlString) as Konfiguration;
				if (k != null)
					k.KonfigurationsName = konfigurationsName;
				return k;
			}

			/// <summary>
			/// Reads the string as a whole XML document. XmlResolver is null, so no external DTDs
			/// or entities are fetched. The shared loading flag is set while XmlSerializer runs
			/// property setters, and it is cleared after success or failure; errors are shown and
			/// give null.
			/// </summary>
			static private object deserialize(XmlSerializer serializer, String xmlString)
			{
				object result = null;
				try
				{
					XmlTextReader reader = new XmlTextReader(xmlString, XmlNodeType.Document, null);
					reader.XmlResolver = null;
					loading = true;
					result = serializer.Deserialize(reader);
				}
				catch (Exception e)
				{
					MessageBox.Show(e.ToString());
				}
				loading = false;
				return result;
			}

			/// <summary>
			/// OnSaving can cancel the save. The XML is built for the runtime type and stored under
			/// KonfigurationsName. WriteStringParameter only shows write errors, so OnSaved still
			/// runs after a failed write.
			/// </summary>
			public void Save()
			{
				if (OnSaving())
				{
					String xml = serialize(VELVORA.Core.Xml.Serializer.CreateXmlSerializerByObject(this), this);
					WriteStringParameter(KonfigurationsName, xml);
					OnSaved();
				}
			}


			protected virtual bool OnSaving()
			{
				return true;

			}

			protected virtual void OnSaved()
			{

			}

			/// <summary>
			/// The UTF-8 output, which holds every character, is decoded as UTF-8; the byte order
			/// mark that the writer puts first is no part of the text.
			/// </summary>
			private static String serialize(XmlSerializer serializer, object klassenObjekt)
			{
				saving = true;
				MemoryStream memStream = new MemoryStream();
				TextWriter writer = new StreamWriter(memStream, System.Text.Encoding.UTF8);
				serializer.Serialize(writer, klassenObjekt);
				// Closing flushes the buffered text into memStream; MemoryStream.ToArray still
				// works on a closed stream.
				writer.Close();
				saving = false;
				byte[] mund = memStream.ToArray();
				return Encoding.UTF8.GetString(mund).TrimStart('\uFEFF');
			}

			/// <summary>
			/// These static flags are shared by every Konfiguration subclass and visible to
			/// subclasses during XML serialization and deserialization.
			/// </summary>
			protected static bool saving = false;
			protected static bool loading = false;


			#region Color-Serialisierung

			/// <summary>
			/// The member names serve as the text prefixes written by SerializeColor.
			/// </summary>
			public enum ColorFormat
			{
				NamedColor,
				ARGBColor
			};

			/// <summary>
			/// A named color is written as "NamedColor:Red"; any other color as
			/// "ARGBColor:255:10:20:30", with the channels in A, R, G, B order.
			/// </summary>
			public string SerializeColor(Color color)
			{
				if (color.IsNamedColor)
				{
					return string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
				}
				else
				{
					return string.Format("{0}:{1}:{2}:{3}:{4}", ColorFormat.ARGBColor, color.A, color.R, color.G, color.B);
				}
			}

			/// <summary>
			/// The prefix is parsed without regard to case. A channel above 255 throws
			/// OverflowException, too few fields throw IndexOutOfRangeException, and an unknown
			/// prefix throws from Enum.Parse. A numeric prefix such as "5" reaches the default case
			/// and gives Color.Empty.
			/// </summary>
			public Color DeserializeColor(string color)
			{
				string[] values = color.Split(':');
				switch ((ColorFormat)Enum.Parse(typeof(ColorFormat), values[0], true))
				{
					case ColorFormat.NamedColor:
						return Color.FromName(values[1]);
					case ColorFormat.ARGBColor:
						byte parA = byte.Parse(values[1]);
						byte parR = byte.Parse(values[2]);
						byte parG = byte.Parse(values[3]);
						byte parB = byte.Parse(values[4]);
						return Color.FromArgb(parA, parR, parG, parB);
					default: return Color.Empty;
				}
			}

			#endregion
		}
		[Serializable]
		public partial class SupervisorEinstellungen : Konfiguration
		{
			public SupervisorEinstellungen()
			{
				// Fixes the key to the constant below, whatever the runtime type is.
				KonfigurationsName = KONFIGURATIONSNAME;
			}

			public const string KONFIGURATIONSNAME = "SupervisorEinstellungen";

			#region Features

			[Category("TrimbleInsights"),
			DisplayName("TrimbleInsights Aktiv"),
			DefaultValue(true),
			TypeConverter(typeof(JaNeinConverter))]
			public bool TrimbleAnalyticsActive { get; set; } = true;

			/// <summary>
			/// XmlSerializer leaves out a member whose value equals its DefaultValue, so each
			/// initializer must match its attribute: a stored 400 is omitted and comes back as 400
			/// from the initializer.
			/// </summary>
			[ml_Category(674, "Allgemein")]
			[DisplayName("Tabellenlimit")]
			[DefaultValue(400)]
			public int TableLoadLimit { get; set; } = 400;

			[ml_Category(674, "Allgemein")]
			[DisplayName("Fenster floating Aktiv")]
			[DefaultValue(true)]
			public bool ActiveMdiFloat { get; set; } = true;



			/// <summary>
			/// Backed by the static Features field, so the value applies process-wide and is what
			/// IsFeatureAktiv reads.
			/// </summary>
			[ml_Category(674, "Allgemein")]
			[DisplayName("Beta-Features")]
			[DefaultValue(null)]
			public string BetaFeatures
			{
				get
				{
					return Features;
				}
				set
				{
					Features = value;
				}
			}


			/// <summary>
			/// Stored on a static attribute class, so it applies everywhere once loaded. Values
			/// above 7 are capped: 9 becomes 7.
			/// </summary>
			[Category("Abrechnungsmodule")]
			[DisplayName("Nachkommastellen bei Anzahl")]
			[DefaultValue(2)]
			public int AnzahlPrecision
			{
				get
				{
					return AnzahlNachkommastellenKommandoAttribute.PrecisionForAnzahl;
				}
				set
				{
					AnzahlNachkommastellenKommandoAttribute.PrecisionForAnzahl = Math.Min(value, 7);
				}
			}

			/// <summary>
			/// Capped at Migration_240222.MoneyPrecision; the value is kept on a static attribute
			/// class.
			/// </summary>
			[Category("Abrechnungsmodule")]
			[DisplayName("Nachkommastellen bei Einzelpreis")]
			[DefaultValue(2)]
			public int MoneyPrecision
			{
				get
				{
					return MoneyNachkommastellenKommandoAttribute.PrecisionForMoney;
				}
				set
				{
					MoneyNachkommastellenKommandoAttribute.PrecisionForMoney = Math.Min(value, Migration_240222.MoneyPrecision);
				}
			}

			/// <summary>
			/// Writes through to a static validator flag, so the setting is global.
			/// </summary>
			[Category("Abrechnungsmodule")]
			[DisplayName("Plausibilitäten anzeigen")]
			[DefaultValue(false)]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool ShowPlausibilitäten
			{
				get
				{
					return DefaultValidator.ShowAlwaysPlausi;
				}
				set
				{
					DefaultValidator.ShowAlwaysPlausi = value;
				}
			}

			[Category("TAPI")]
			[DisplayName("Interne Anrufe auswerten")]
			[DefaultValue(false)]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool InterneAnrufeAuswerten
			{
				// Passes through to a static field on Tapi.
				get => GEObüro.Phone.Tapi.InterneAnrufeAuswerten;
				set => GEObüro.Phone.Tapi.InterneAnrufeAuswerten = value;
			}

			[Category("TrimbleInsights")]
			[DisplayName("TrimbleInsights in Log speichern")]
			[DefaultValue(false)]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool LogTrimbleAnalyticsInDatabase { get; set; }

			[Category("Sql-Server")]
			[DisplayName("ID-Gruppen Anzahl bei SQL-Abfragen in GridControl")]
			[Description("ID Gruppe = 'ID IN ( ... )'\r\nGenerierte SQL-Where Bedingung: ID IN (...) AND ID IN (...) AND ...")]
			[DefaultValue(20)]
			public int MaxIdChunks
			{
				// Passes through to static FilteredQueryBuilder settings, as does IdChunkSize
				// below.
				get { return FilteredQueryBuilder.MaxIdChunks; }
				set { FilteredQueryBuilder.MaxIdChunks = value; }
			}

			[Category("Sql-Server")]
			[DisplayName("Anzahl IDs in einer ID-Gruppe bei SQL-Abfragen in GridControl")]
			[Description("ID Gruppe = 'ID IN ( ... )'\r\nGenerierte SQL-Where Bedingung: ID IN ( ID1, ID2, .....<Anzahl IDs>)")]
			[DefaultValue(100)]
			public int IdChunkSize
			{
				get { return FilteredQueryBuilder.IdChunkSize; }
				set { FilteredQueryBuilder.IdChunkSize = value; }
			}

			[Category("Sql-Server"),
			DisplayName("Dateiübertragung komprimieren"),
			Description("Gibt an, ob die Dateiübertragung von unkomprimierten Dateien (Volltextindex) komprimiert erfolgen soll."),
			DefaultValue(false),
			TypeConverter(typeof(JaNeinConverter))]
			public bool CompressFileTransfer
			{
				// Passes through to a static field of DokumentRepository.
				get => VELVORA.GEObüro.Dokumente.DokumentRepository.transferWithCompression;
				set => VELVORA.GEObüro.Dokumente.DokumentRepository.transferWithCompression = value;
			}

			[Category("Sql-Server"),
			DisplayName("Treffermenge je Kontext in der Auskunft begrenzen"),
			Description("Gibt die maximale Anzahl von Treffern an, die je Kontext in der Auskunft angezeigt werden."),
			DefaultValue(50)]
			public int AuskunftTreffermengeJeKontext
			{
				get => VELVORA.GEObüro.Auskunft.DAL.AuskunftSqlBuilder.SearchLimitPerContext;
				set => VELVORA.GEObüro.Auskunft.DAL.AuskunftSqlBuilder.SearchLimitPerContext = value;
			}



			[ml_Category(674, "Allgemein")]
			[DisplayName("Abfrageintervall für Dokumentenprüfung in Sekunden")]
			[DefaultValue(null)]
			public int? DokumentenMonitorIntervall
			{
				// Keeps the nullable seconds for serialization and sets the monitor interval in
				// milliseconds: 15 gives 15000 ms, and null restores the GEObüroMain default.
				get => dokumentenMonitorIntervall;
				set
				{
					dokumentenMonitorIntervall = value;
					SetDokumentMonitorInterval(value);
				}
			}

			void SetDokumentMonitorInterval(int? value) => GEObüroMain.DokumentenMonitorMillisecondsInterval = value is null ? GEObüroMain.DefaultDokumentenMonitorMillisecondsInterval : value.Value * 1000;

			[ml_Category(674, "Allgemein")]
			[DisplayName("Google API-Schlüssel für Geocoding")]
			[Description("API Schlüssel für die Verwendung der präzisen Koordinaten-Berechnung mit Google Maps API (https://console.cloud.google.com/). Es wird die Geocoding API verwendet. (optional)")]
			[DefaultValue(null)]
			public string GoogleGeocodingApiKey { get; set; } = null;

			[ml_Category(674, "Allgemein")]
			[DisplayName("Abfrageintervall für Erinnerungenprüfung in Sekunden")]
			[DefaultValue(null)]
			public int? ErinnerungenMonitorIntervall
			{
				// Null gives 60000 ms; otherwise the seconds are multiplied by 1000.
				get => erinnerungenMonitorIntervall;
				set
				{
					erinnerungenMonitorIntervall = value;
					SetErinnerungenMonitorInterval(value);
				}
			}

			private void SetErinnerungenMonitorInterval(int? value) => VELVORA.GEObüro.Erinnerungen.ErinnerungenMonitor.MilliSecondsInterval = value is null ? 60000 : value.Value * 1000;

			[ml_Category(674, "Allgemein")]
			[DisplayName("Abfrageintervall für Nachrichtenprüfung in Sekunden")]
			[DefaultValue(null)]
			public int? ProcessMessageMonitorIntervall
			{
				// Null gives 30000 ms; otherwise the seconds are multiplied by 1000.
				get => processMessageMonitorIntervall;
				set
				{
					processMessageMonitorIntervall = value;
					SetProcessMessageMonitorInterval(value);
				}
			}

			private void SetProcessMessageMonitorInterval(int? seconds)
				=> VELVORA.Core.BL.ProcessMessageMonitor.MilliSecondsInterval = seconds is null ? 30000 : seconds.Value * 1000;

			private int? erinnerungenMonitorIntervall;
			private int? dokumentenMonitorIntervall;
			private int? processMessageMonitorIntervall;
			private bool? saveNotizenAsPlainText;

			#endregion

			/// <summary>
			/// Static, so it is shared by all instances and set whenever any
			/// SupervisorEinstellungen is deserialized or edited.
			/// </summary>
			private static string Features;

			/// <summary>
			/// Splits Features on the listed separators and checks for an exact token without
			/// regard to case: with "neuesGrid; Karte", "karte" is active but "Kart" is not.
			/// Because "_" and "-" are separators, a name that contains them never matches.
			/// </summary>
			public static bool IsFeatureAktiv(string name)
			{
				if (string.IsNullOrEmpty(Features))
					return false;

				return Features.Split(new[]
				{
					';',
					',',
					' ',
					'|', ':', '_', '-'
				}, StringSplitOptions.RemoveEmptyEntries).Contains(name, StringComparer.OrdinalIgnoreCase);
			}


			#region Sql Parametrierung
			[Category("Sql-Server")]
			[DisplayName("Aktive Verbindungen")]
			[DefaultValue(10)]
			public int MaxPoolSize
			{
				set
				{
					// Passes through to the static GbConnectionStringBuilder, as does
					// ConnectionLifetime below.
					GbConnectionStringBuilder.MaxPoolSize = value;
				}
				get
				{
					return GbConnectionStringBuilder.MaxPoolSize;
				}
			}



			[Category("Sql-Server")]
			[DisplayName("Dauer einer Verbindung in s")]
			[DefaultValue(6)]
			public int ConnectionLifetime
			{
				set
				{
					GbConnectionStringBuilder.ConnectionLifetime = value;
				}
				get
				{
					return GbConnectionStringBuilder.ConnectionLifetime;
				}
			}
			#endregion



		}
	}
}
