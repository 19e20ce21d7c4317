using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.Core.Xml;
using VELVORA.Core.Data;


namespace VELVORA.GEObüro.Windows.Forms.Controls {
	public class PlanungHelper {
		public enum PlanungTyp {
			Auftrag,
			Abschnitt,
			Vorgang
		}

		/// <summary>
		/// Erzeugt die Planung für den Auftrag auf Basis der Planung des Auftragstypen.
		/// </summary>
		public void BuildPlanung(int auftragID, int auftragsartID, DateTime start) {
			// The template is stored as serialised DataTable XML in the order type's Planung
			// column.
			string planungSql = string.Format("select Planung from gbauftragsart where ID = {0}", auftragsartID);
			string planungXml = GBDB.Instance.ExecuteScalar<string>(planungSql);
			if (null != planungXml) {
				DataTable planungTable = XmlToTable(planungXml);
				// Row ID 1 is the root item of the template, as in the default table; if it is
				// missing, the later cast of Typ fails.
				DataRow planungRow = planungTable.Rows.Find(1);
				SavePlanungItem(auftragID, planungRow, planungTable, start);
			}
		}

		/// <summary>
		/// Liefert die DataTable auf Basis des XmlStrings. Ist das DataTableXmlObj leer wird eine 
		/// Vorlagetabelle erzeugt und zurückgegeben
		/// </summary>
		public DataTable XmlToTable(string xml) {
			DataTable dataTable = null;
			if (!string.IsNullOrEmpty(xml)) {
				dataTable = (DataTable)Serializer.XmlTo(xml, typeof(DataTable));
			} else {
				dataTable = createTable();
			}
			// Older templates may lack this column, so it is added to keep later lookups from
			// failing.
			if (!dataTable.Columns.Contains("AuftragsartAbschnitt")) {
				dataTable.Columns.Add("AuftragsartAbschnitt", typeof(int));
			}
			foreach (DataRow r in dataTable.Rows) {
				foreach (DataColumn col in dataTable.Columns) {
					if (col.DataType == typeof(string)) {
						// Line breaks are normalised to CRLF for Windows text controls.
						// AcceptChanges keeps the rows from being treated as edited.
						r[col] = r[col].ToString().Replace("\n", "\r\n");
					}
				}
				r.AcceptChanges();
			}
			return dataTable;
		}

		public string TableToXml(DataTable t) {
			// An empty string rather than null, so callers can store the result directly.
			if (t == null) return "";
			return Serializer.ToXml(t, false);
		}

		private DataTable createTable() {
			DataTable t = new DataTable();
			t.TableName = "Planung";
			DataColumn c;
			c = t.Columns.Add();
			// The key is set before the column is named and typed; Find(1) in BuildPlanung relies
			// on this key.
			t.PrimaryKey = new DataColumn[] { c };
			c.ColumnName = "ID";
			c.AutoIncrement = true;
			c.DataType = typeof(int);
			c.Unique = true;
			c.AllowDBNull = false;
			c = t.Columns.Add();
			c.ColumnName = "ParentID";
			c.DataType = typeof(int);
			c.AllowDBNull = false;
			c = t.Columns.Add();
			c.ColumnName = "Name";
			c.DataType = typeof(string);
			c = t.Columns.Add();
			c.ColumnName = "Nummer";
			c.DataType = typeof(int);
			c = t.Columns.Add();
			c.ColumnName = "Typ";
			c.DataType = typeof(int);
			c = t.Columns.Add();
			c.ColumnName = "Tage";
			c.DataType = typeof(int);
			c = t.Columns.Add();
			c.ColumnName = "Vorgangsart";
			c.DataType = typeof(int);
			c = t.Columns.Add();
			c.ColumnName = "Bemerkung";
			c.DataType = typeof(string);
			c = t.Columns.Add();
			c.ColumnName = "ImageIndex";
			c.DataType = typeof(int);
			c = t.Columns.Add();
			c.ColumnName = "Expanded";
			c.DataType = typeof(bool);
			c = t.Columns.Add();
			c.ColumnName = "AuftragsartAbschnitt";
			c.DataType = typeof(int);

			// erste Reihe mit Vorlagedaten füllen
			DataRow rVorlage = t.NewRow();
			rVorlage["ID"] = 1;
			rVorlage["ParentID"] = 0;
			rVorlage["Name"] = "Hauptauftrag";
			rVorlage["Typ"] = (int)PlanungTyp.Auftrag;
			rVorlage["Bemerkung"] = "";
			rVorlage["ImageIndex"] = 0;
			t.Rows.Add(rVorlage);

			return t;
		}

		/// <summary>
		/// Speichert den Plan
		/// </summary>
		private void SavePlanungItem(int auftragsId, DataRow planungsRow, DataTable planungsTable, DateTime auftragAnagelegtDatum) {
			// Typ is cast directly, so a DBNull or non-int value throws here.
			switch ((PlanungTyp)planungsRow["Typ"]) {
				case PlanungTyp.Abschnitt:
					// Children of a section are attached to the new section ID instead of the
					// order.
					auftragsId = SaveAbschnitt(auftragsId, planungsRow, auftragAnagelegtDatum);
					break;
				case PlanungTyp.Vorgang:

					// Tasks run in sequence: each child starts from the date after its parent's
					// days have been added.
					auftragAnagelegtDatum = SaveVorgang(auftragsId, planungsRow, auftragAnagelegtDatum);
					break;
				default:
					break;
			}
			int id = (int)planungsRow["ID"];
			//getting child rows
			foreach (DataRow childR in planungsTable.Rows) {
				int pId = (int)childR["ParentID"];
                if (id == pId) {
					SavePlanungItem(auftragsId, childR, planungsTable, auftragAnagelegtDatum);
				}
			}
		}

		/// <summary>
		/// Speichert den Abschnitt, erzeugt hierfür gleich die DAL.Abschnitt-Instanz
		/// </summary>
		private int SaveAbschnitt(int auftragsId, DataRow planungsRow, DateTime dt) {
			AbschnittRepository domAbschnittDAL = new AbschnittRepository(GBDB.Instance);
			string name = planungsRow["Name"] as string;
			int? auftragsartAbschnittId = planungsRow["AuftragsartAbschnitt"] as int?;
			int? nummer = planungsRow["Nummer"] as int?;
			// Abschnitt einfügen, Gemarkung bleibt leer
			int abschnittsID = domAbschnittDAL.InsertAbschnittFor(auftragsId, nummer, name, auftragsartAbschnittId);
			// Abschnittsgemarkung einfügen (leerer Datensatz)
			domAbschnittDAL.InsertAbschnittsGemarkungFor(abschnittsID, auftragsId);

			// die Auftragsuserdatenwerte via Kopie vom Hauptauftrag kopieren, setzt wieder die real in den Abschnitt eingefügte ID im Update-String... wird beim Auswerten der Auftrags-ID im Abschnitt benutzt
			SaveAuftragsUserdaten(auftragsId, abschnittsID);
			// Vorgang für den Abschnitt beim Hauptauftrag erzwingen ... wenn in den Einstellungen richtig voreingestellt
			SaveAbschnittAngelegtVorgang(dt, abschnittsID);
			return abschnittsID;
		}

		/// <summary>
		/// Kopieren des Userdatensatzes des Hauptauftrages, wird für den angelegten Abschnitt verwendet
		/// </summary>
		private void SaveAuftragsUserdaten(int übergeordneteID, int ID) {
			DataTable userDatenTable = new DataTable();
			string sql = "select * from gbauftraguserdaten where _#Auftrag = " + übergeordneteID.ToString();
			using (var adap = GBDB.Instance.CreateDataAdapter(sql)) {
				adap.Fill(userDatenTable);
			}
			// Copies only when exactly one user data row exists; zero or several rows copy
			// nothing.
			if (userDatenTable.Rows.Count == 1) {
				Dictionary<string, object> colValDict = CreateColumnValueDictionary(ID, userDatenTable);
				string insertSql = CreateAuftragUserdatenInsert(colValDict);
				var insertCmd = GBDB.Instance.CreateCommand(insertSql);
				foreach (object val in colValDict.Values) {
					insertCmd.Parameters.Add(GBDB.Instance.CreateParameter(val));
				}
				insertCmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// insert into gbauftraguserdaten (Spalten) values (Parameter)
		/// </summary>
		private string CreateAuftragUserdatenInsert(Dictionary<string, object> dict) {
			string colString = string.Join(",", dict.Keys);
			string valString = string.Join(",", dict.Keys.Select(k => "?"));

			return "insert into gbauftraguserdaten (" + colString + ") values (" + valString + ")";
		}

		/// <summary>
		/// Erzeugt das Wörterbuch der Spalten (Keys) und Werte (Values)
		/// für die Insert-Anweisung
		/// </summary>
		private Dictionary<string, object> CreateColumnValueDictionary(int ID, DataTable t) {
			Dictionary<string, object> d = new Dictionary<string, object>();
			foreach (DataColumn c in t.Columns) {
				string spAlt = c.ColumnName;
				// DBNull is treated as null so that empty values are left out of the insert.
				object zrAlt = t.Rows[0][c] == DBNull.Value ? null : t.Rows[0][c];
				// Abschnittswert einfügen
				if (spAlt == "_#Auftrag") {
					// The copied row's key points to the section instead of the parent order.
					zrAlt = ID;
				}
				// Empty strings are also skipped, so those columns take their database defaults.
				if (zrAlt != null && !string.IsNullOrEmpty(zrAlt.ToString())) {
					// Brackets quote column names containing characters such as '#'.
					string spNeu = "[" + spAlt + "]";
					d.Add(spNeu, zrAlt);
				}
			}
			return d;
		}

		/// <summary>
		/// Speichert einen Abschnitt_angelegt-Vorgang entsprechend der globalen Einstellungen
		/// </summary>
		/// <param name="dt">Datum des Vorganges</param>
		/// <param name="ID">ID des Abschnittes</param>
		private void SaveAbschnittAngelegtVorgang(DateTime dt, int ID) {
			int vereinbarungsartID = GEObüroMain.GBEinstellungen.VorgangsartAbschnittAngelegt.ID;
			if (vereinbarungsartID > 0) {
				// The creation time is taken from the server and converted to Central European
				// time, not to the client's clock.
				string sql = "INSERT INTO GBVorgang (#Auftrag, #Vorgangsart, Datum, _erzeugt, #Benutzer#Bearbeiter) VALUES (?, ?, ?, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),?)";
				var vorgangCmd = GBDB.Instance.CreateCommand(sql);
				vorgangCmd.Parameters.Add(GBDB.Instance.CreateParameter(ID));
				vorgangCmd.Parameters.Add(GBDB.Instance.CreateParameter(vereinbarungsartID));
				vorgangCmd.Parameters.Add(GBDB.Instance.CreateParameter(dt));
				vorgangCmd.Parameters.Add(GBDB.Instance.CreateParameter(GBForm.UserID));
				vorgangCmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Speichert den Vorgang und liefert das aktuell anzuwendene Datum des Vorganges
		/// </summary>
		private DateTime SaveVorgang(int übergeordneteID, DataRow r, DateTime dt) {
			// Vorgangsdatum um die Tage des Vorganges inkrementieren
			dt = dt.AddDays(Convert.ToDouble(r["Tage"])).Date; // Time = 00:00

			Vorgang domVorgang = new Vorgang();
			domVorgang.VorgangsartId = (int)r["Vorgangsart"];
			domVorgang.AuftragId = übergeordneteID;
			domVorgang.Bemerkung = r["Bemerkung"] == DBNull.Value ? "" : (string)r["Bemerkung"];
			domVorgang.Geplant = dt;
			domVorgang.BenutzerId = -1;

			domVorgang.Save();
			return dt;
		}
	}
}
