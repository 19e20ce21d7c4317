/*
 * Produces the data file for order-list reports on a background thread. Start spawns the thread.
 * start then reads the report's INI file, writes a companion GBexcel.ini naming the data file,
 * template and column positions, and queries the filtered orders. For every order it writes one
 * caret-separated line: four fixed columns, then one value per PLATZHALTER key, each computed by
 * the Kommando registered under the key's command name. Progress and CreateEnded are raised on the
 * main form's thread through Invoke. Stop sets a flag that the loop checks after each value and
 * each order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.IO;
using System.IO;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class AuftragslistenBerichte
	{
		private IniReader reader;
		private string iniDatei;

		public event EventHandler CreateEnded;
		public event EventHandler Progress;
		/// <summary>
		/// Maps each Kommando's upper-case Name to a single shared instance. AuftragsID and
		/// Parameter on that instance are overwritten right before every GetWerte call.
		/// </summary>
		private Dictionary<string, Kommando> kommandos = new Dictionary<string, Kommando>();

		private Thread thread;

		private bool abort;

		/// <summary>
		/// Set to the number of orders before the first Progress event is raised.
		/// </summary>
		public int MaxProgress;
		public bool WithAbschnitten;

		private readonly IDbConnector connector;

		public AuftragslistenBerichte(string iniDatei, IDbConnector connector)
		{
			this.connector = connector;
			this.iniDatei = iniDatei;
			InitKommandos();
		}

		private void InitKommandos()
		{
			Kommando[] tmpKommandos = new Kommando[]
			{
				new Adresse(connector),
				new AuftragsDaten(connector),
				new Aufart(connector),
				new BauWert(connector),
				new HochWert(connector),
				new RechtsWert(connector),
				new BemerkAusgabe(connector),
				new Gemarkung(connector),
				new GrundWert(connector),
				new Projekt(connector),
				new Schaetzwert(connector),
				new Verantwortlich(connector),
				new Vorgang(connector),
				new VStatus(connector),
			};

			foreach (Kommando kmdo in tmpKommandos)
				kommandos.Add(kmdo.Name, kmdo);
		}

		public void Start()
		{
			// Each Start creates a new thread running start, and the caller gets control back at
			// once.
			thread = new Thread(new ThreadStart(this.start));
			thread.Name = GetType().Name;
			thread.Start();
		}
		public void Stop()
		{
			abort = true;
		}
		private void start()
		{
			string errorMsg = null;
			// Reset on each run so a flag left over from an earlier Stop does not end this run.
			abort = false;
			string datei = GEObüroMain.TempVerzeichnis + "daten.txt";
			try
			{
				this.reader = new AuftragslistenBerichteIniReader(this.iniDatei);
				// The companion INI is written first; the key order it returns fixes the column
				// numbers that the loop below fills.
				string[] keys = CreateWriter(this.reader, datei);

				using (StreamWriter writer = new StreamWriter(datei, false, Encoding.Default))
				{
					DataTable auftraege = CreateDataTable();
					MaxProgress = auftraege.Rows.Count;
					UpdateProgress();

					StringBuilder builder = new StringBuilder();

					//for each Auftrag
					foreach (DataRow auftrag in auftraege.Rows)
					{
						builder.Length = 0;
						//for each column but the first four
						foreach (string key in keys)
						{
							// Each key's value is a call such as AUFART(k): the command name
							// before '(' and a comma-separated argument list inside the
							// parentheses.
							string aufruf = reader.getValue("PLATZHALTER", key);

							string kommando = GetKommando(aufruf);
							string kommandoName = kommando.ToUpper();

							Kommando bef;
							// The dictionary uses the default comparer, so matching is
							// case-insensitive only because of the ToUpper call above.
							this.kommandos.TryGetValue(kommandoName, out bef);
							if (bef == null)
								throw new ApplicationException(string.Format(MultiLang.ml.ml_string(105, "Kommando '{0}' ist unbekannt"), kommando));

							// The order ID and the parameters are set on the shared instance
							// before GetWerte reads them.
							bef.AuftragsID = (int)auftrag["id"];

							bef.Parameter = GetParameter(aufruf);

							string var = bef.GetWerte();

							// The value is flattened to one line so each order stays on a single
							// line of the data file.
							var = korrigiereText(var);

							builder.Append(var);
							builder.Append("^");
							// Breaking here still writes the partial line for this order; the
							// outer check then stops the loop.
							if (abort) break;
						}
						// The four fixed columns match SPALTEN 1 to 4 written by CreateWriter.
						// Line breaks are stripped from Objekt only.
						writer.Write("'" + auftrag["nummer"] + "^" + auftrag["objekt"].ToString().Replace("\n", string.Empty) + "^" + auftrag["lage"] + "^" + auftrag["abschnittname"] + "^");
						writer.WriteLine(builder.ToString());
						GEObüroMain.gbform.Invoke(Progress, new object[] { null, null });
						if (abort) break;
					}
					writer.Close();
				}
				// CreateEnded is raised whenever the loop finishes without an exception, including
				// after an abort.
				GEObüroMain.gbform.Invoke(CreateEnded, this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
			}
			// An abort replaces any exception message, so the user sees only the cancel notice.
			if (abort) errorMsg = MultiLang.ml.ml_string(115, "Berichterstellung durch Anwender abgebrochen");

			if (errorMsg != null)
				MessageBox.Show(errorMsg, MultiLang.ml.ml_string(122, "Auftragslistenberichte"), MessageBoxButtons.OK, MessageBoxIcon.Error);

		}

		private static string korrigiereText(string var)
		{
			// Example: "a", CR, LF, "b" becomes a, backslash, n, b. This is the same escaped
			// separator that Adresse and Gemarkung emit.
			var = var.Replace("\r", string.Empty);
			var = var.Replace("\n", "\\n");
			return var;
		}

		private void UpdateProgress()
		{
			GEObüroMain.gbform.Invoke(Progress, this, EventArgs.Empty);
		}
		private DataTable CreateDataTable()
		{
			// When Abschnitt is present it is appended to Nummer after a space, so order 123 with
			// section 2 shows as '123 2'.
			string sql = @"
select ID, 
	Nummer + case when Abschnitt is not null then ' ' + cast(Abschnitt as varchar) else '' end as Nummer , 
	Objekt, Lage, Abschnittname 
from GBAuftrag
WHERE ";

			// Without WithAbschnitten, only orders without a section are listed. The trailing
			// 'and' is completed by the filter expression appended next.
			if (!WithAbschnitten) sql += "Abschnitt is null and ";
			sql += GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("ID", true, false);
			sql += " order by Nummer, Abschnitt";

			DataTable myTable = new DataTable();
			using (OleDbConnection conn = connector.CreateConnection())
			{
				using (OleDbDataAdapter adapter = connector.CreateDataAdapter(sql))
				{
					adapter.Fill(myTable);
				}
			}
			return myTable;
		}
		private string[] CreateWriter(IniReader reader, string datenDatei)
		{
			IniWriter writer = new IniWriter();

			writer.AddKeyValue("GLOBAL", "DATEN", datenDatei);
			// The template path replaces the last three characters of the INI path, so 'Liste.ini'
			// maps to 'Liste.xls'.
			writer.AddKeyValue("GLOBAL", "VORLAGE", iniDatei.Substring(0, iniDatei.Length - 3) + "xls");
			writer.AddKeyValue("GLOBAL", "LISTE", string.Empty);

			string[] keys = reader.GetKeys("PLATZHALTER");

			writer.AddKeyValue("SPALTEN", "AUFTRAG", "1");
			writer.AddKeyValue("SPALTEN", "OBJEKT", "2");
			writer.AddKeyValue("SPALTEN", "LAGE", "3");
			writer.AddKeyValue("SPALTEN", "ABSCHNITTSNAME", "4");
			// Placeholder columns start at 5, after the four fixed ones, in the order GetKeys
			// returns them. start writes the values in that same order.
			for (int i = 0; i < keys.Length; i++)
			{
				writer.AddKeyValue("SPALTEN", keys[i], (i + 5).ToString());
			}
			writer.Write(Path.GetTempPath() + "\\GBexcel.ini");
			return keys;
		}

		private string GetKommando(string aufruf)
		{
			// The text before the first '(', trimmed, is the command name.
			return aufruf.Substring(0, aufruf.IndexOf("(")).Trim();
		}
		private string[] GetParameter(string aufruf)
		{
			List<string> result = new List<string>();

			// Example: for 'GEMARKUNG(1, 2)', start is 10 and end is 15, so the slice '1, 2)'
			// keeps the closing parenthesis, which then acts as the last separator.
			int start = aufruf.IndexOf("(") + 1;
			int end = aufruf.LastIndexOf(")") + 1;
			int count = end - start;

			//Parameter gefunden, da die Laenge von ( bis ) um 1 bzw mehr variert
			if (count >= 1)
			{
				string parameter = aufruf.Substring(start, count);

				bool inString = false;

				StringBuilder tmp = new StringBuilder();

				for (int i = 0; i < parameter.Length; i++)
				{
					char c = parameter[i];
					// Inside double quotes, commas and ')' are kept literally and the quotes
					// themselves are dropped, so "a,b" yields one parameter a,b.
					if (inString)
					{
						if (c == '"')
						{
							inString = false;
						}
						else
						{
							tmp.Append(c);
						}
					}
					else
					{
						if (c == '"')
						{
							inString = true;
						}
						else if (c == ',' || c == ')')
						{
							// A parameter is emitted only at ',' or ')', so text after the last
							// ')' is discarded. Example: '"x", y)' gives x and y.
							result.Add(tmp.ToString().Trim());
							tmp.Length = 0;
						}
						else
						{
							tmp.Append(c);
						}
					}
				}
			}
			return result.ToArray();
		}
		public class AuftragslistenBerichteIniReader : IniReader
		{
			#region Constructor
			public AuftragslistenBerichteIniReader(string iniDatei)
				: base(iniDatei)
			{
			}
			#endregion Constructor

			#region Overrides
			/// <summary>
			/// On top of the base format check, every value line must contain both '(' and ')', the
			/// shape that GetKommando and GetParameter read.
			/// </summary>
			protected override void checkWertePaarFormat(String line)
			{
				base.checkWertePaarFormat(line);

				if (line.IndexOf("(") == -1 || line.IndexOf(")") == -1)
				{
					throw new FormatException(String.Format(MultiLang.ml.ml_string(131, "Das Wertepaar '{0}' hat nicht das richtige Format."), line));
				}
			}
			#endregion Overrides

		}
	}//class
}
