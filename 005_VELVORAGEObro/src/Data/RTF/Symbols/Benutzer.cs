/*
 * Turns the current user's row, and the employee and department rows joined to it, into named
 * template symbols. The Symbole table maps each lowercase symbol name to a handler and its
 * parameter types. Most handlers return text read from the data row `dr`. The rest return an empty
 * string and instead change state that callers read afterwards: Druckart, Dateiname, JobStatus,
 * JobLöschen and InsertIntoDruckliste. Others add a follow-up job or raise a dialog on the
 * symbol's Schrift. Reset clears only the print type and job status between runs.
 */
using System;
using System.Linq;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using ParamTypen = SchriftNET.Symbol.ParamTypen;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// Zusammenfassung für Benutzer.
	/// </summary>
	public class Benutzer : Objekt
	{
		/// <summary>
		/// Filled by the "dateiname" symbol with the first non-empty line of its parameter; Reset
		/// does not clear it.
		/// </summary>
		public string Dateiname;

		protected override string tablename
		{
			get { return "GBBenutzer"; }
		}

		protected override string select
		{
			get
			{
				// The left outer joins keep users who have no employee or department row; their
				// columns then come back as DBNull, which the handlers' ToString calls render as
				// empty text. The alias "Abteilung" is the column read by Abteilung().
				return "select GBBenutzer.*, Raum, Telefon, " +
							"Handy, Fax, Email, Hauptaufgaben, " +
							"#Adresse#Niederlassung, GBAbteilung.Name Abteilung, " +
							"#Adresse " +
						"from GBBenutzer " +
							"left outer join GBMitarbeiter on GBMitarbeiter.#Benutzer=GBBenutzer.ID " +
							"left outer join GBAbteilung ON GBMitarbeiter.#Abteilung=GBAbteilung.ID";
			}
		}

		protected override ObjektSymbol[] Symbole
		{
			get
			{
				// Each entry gives the symbol name, its handler and the types of its positional
				// parameters; an entry with no types takes no parameters. A new array is built on
				// every read of the property.
				return new ObjektSymbol[]{
											 new ObjektSymbol("benutzerid", new ResultFunktion(ControlID), ParamTypen.Optional | ParamTypen.Int), 
											 new ObjektSymbol("_datum", new ResultFunktion(Datum)), 
											 new ObjektSymbol("diktatz", new ResultFunktion(Diktatzeichen)),
											 new ObjektSymbol("unterschrift", new ResultFunktion(Unterschrift), ParamTypen.Optional | ParamTypen.String),
											 new ObjektSymbol("installation", new ResultFunktion(Installation), ParamTypen.Optional | ParamTypen.String),
											 new ObjektSymbol("funktion", new ResultFunktion(Funktion)),
											 new ObjektSymbol("anlagen",new ResultFunktion(Anlagen), ParamTypen.String, ParamTypen.String),
											 new ObjektSymbol("druckart",new ResultFunktion(setDruckart), ParamTypen.String),
											 new ObjektSymbol("dateiname",new ResultFunktion(setDateiname), ParamTypen.Optional | ParamTypen.String),
											 new ObjektSymbol("jobstatus",new ResultFunktion(setJobStatus), ParamTypen.String, ParamTypen.Optional | ParamTypen.Bool),
											 new ObjektSymbol("indruckliste",new ResultFunktion(InDruckliste), ParamTypen.Optional | ParamTypen.Bool),
											 new ObjektSymbol("folgejob",new ResultFunktion(FolgeJob), ParamTypen.String, ParamTypen.Optional | ParamTypen.Int, ParamTypen.Optional | ParamTypen.String, ParamTypen.Optional | ParamTypen.Bool),
											 new ObjektSymbol("maniederlassung", new ResultFunktion(Niederlassung), ParamTypen.Optional | ParamTypen.String),
											 new ObjektSymbol("maabteilung", new ResultFunktion(Abteilung)),
											 new ObjektSymbol("maraum", new ResultFunktion(Raum)),
											 new ObjektSymbol("matelefon", new ResultFunktion(Telefon)),
											 new ObjektSymbol("mamobil", new ResultFunktion(Mobil)),
											 new ObjektSymbol("mafax", new ResultFunktion(Fax)),
											 new ObjektSymbol("maemail", new ResultFunktion(EMail)),
											 new ObjektSymbol("maadresse", new ResultFunktion(MaAdresse), ParamTypen.Optional | ParamTypen.String),
											 new ObjektSymbol("mahaupttätigkeit", new ResultFunktion(Haupttätigkeit)),
											 new ObjektSymbol("svtyp", new ResultFunktion(Schriftverkehrstyp))
										 };
			}
		}

		/// <summary>
		/// Starts as true, so output goes into the print list unless a template sets "indruckliste"
		/// to something other than J.
		/// </summary>
		private bool insertIntoDruckliste = true;

		private string InDruckliste(ObjektSymbol symbol)
		{
			// The current flag is passed as the default, so calling the symbol without a parameter
			// leaves the flag unchanged.
			InsertIntoDruckliste = IsTrue(symbol, 0, InsertIntoDruckliste);
			// With a parameter the symbol only sets the flag and emits nothing; without one it
			// emits the current value as "J" or "N".
			return symbol.ParameterDefined(0) ? String.Empty : (InsertIntoDruckliste) ? "J" : "N";
		}

		public string Niederlassung(ObjektSymbol s)
		{
			Adresse a = new Adresse();

			// If the employee has no branch address, the office address from the installation
			// settings is used; if that is not an int either, the result is empty.
			object adressId = dr["#Adresse#Niederlassung"];
			if(adressId == DBNull.Value) 
				adressId = VELVORA.GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen.Büroadresse;

			if(! (adressId is int))
				return string.Empty;

			a.ID = (int)adressId;
			return a.AdresseVarIntern(s);
		}

		public string Abteilung(ObjektSymbol s)
		{
			return dr["Abteilung"].ToString();
		}

		public string Raum(ObjektSymbol s)
		{
			return dr["Raum"].ToString();
		}

		public string Telefon(ObjektSymbol s)
		{
			return dr["Telefon"].ToString();
		}

		public string Mobil(ObjektSymbol s)
		{
			return dr["Handy"].ToString();
		}

		public string Fax(ObjektSymbol s)
		{
			return dr["Fax"].ToString();
		}

		public string EMail(ObjektSymbol s)
		{
			return dr["Email"].ToString();
		}

		public string MaAdresse(ObjektSymbol s)
		{
			Adresse a = new Adresse();
			// Unlike Niederlassung there is no fallback: with no address ID on the employee row
			// the result is empty.
			object adressId = dr["#Adresse"];

			if (!(adressId is int))
			{
				return string.Empty;
			}

			a.ID = (int)adressId;
			return a.AdresseVarIntern(s);
		}

		public string Haupttätigkeit(ObjektSymbol s)
		{
			return dr["Hauptaufgaben"].ToString();
		}

		public string Schriftverkehrstyp(ObjektSymbol s)
		{
			return s.Schrift.ParentName;
		}

		private string druckart = null;
		public string Druckart
		{
			get { return druckart; }
			set { druckart = value; }
		}

		public string setDruckart(ObjektSymbol s)
		{
			// Stores the raw parameter unchanged and emits nothing; Reset sets it back to null.
			Druckart = s.GetParam(0);
			return "";
		}

		private string setDateiname(ObjektSymbol s)
		{
			// Without a parameter the previous Dateiname is kept.
			if (s.ParameterDefined(0))
			{
				var dateiname = s.GetParam(0);
				Dateiname = GetFirstLine(dateiname);
			}

			return "";
		}

		private static string GetFirstLine(string text)
		{
			// Splits on both the platform newline and a bare "\n" and drops empty pieces, so
			// leading blank lines are skipped. For example, "\r\nbrief.rtf\r\nalt.rtf" gives
			// "brief.rtf", and an empty string gives an empty array, which returns string.Empty.
			string[] splitting = text.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
			if (splitting == null || splitting.Length == 0)
			{
				return string.Empty;
			}

			return splitting[0];
		}

		private string jobStatus = null;

		public string JobStatus
		{
			get { return jobStatus; }
		}

		private bool jobLöschen = false;
		public bool JobLöschen
		{
			get { return jobLöschen; }
		}

		public string setJobStatus(ObjektSymbol s)
		{
			// The status is stored in upper case. The delete flag comes from the optional second
			// parameter and falls back to false, so each call without that parameter clears it.
			jobStatus = s.GetParam(0).ToUpper();
			jobLöschen = IsTrue(s, 1);
			return "";
		}

		/// <summary>
		/// Only "J", in either case, counts as true; "ja" or "1" give false. An absent parameter
		/// returns defaultValue.
		/// </summary>
		private bool IsTrue(ObjektSymbol s, int parameterIndex, bool defaultValue = false)
		{
			if (s.ParameterDefined(parameterIndex))
				return s.GetParam(parameterIndex).ToUpper() == ("J");

			return defaultValue;
		}



		public string Diktatzeichen(ObjektSymbol s)
		{
			// An empty or DBNull Diktatzeichen falls back to the lower-cased Kurzname; for
			// example, Kurzname "MUE" gives "mue".
			var diktatzeichen = dr["Diktatzeichen"].ToString();
			if (diktatzeichen.Length == 0)
			{ 
				diktatzeichen = dr["Kurzname"].ToString().ToLower();
			}

			return diktatzeichen;
		}

		public string Datum(ObjektSymbol s)
		{
			// Uses the document's date, not the user row, formatted with the current culture's
			// short date pattern.
			var datum = s.Schrift.Datum;
			return datum.ToShortDateString(); 
		}

		public string Unterschrift(ObjektSymbol s)
		{
			// Parameter 0 k -> Kurzname statt Unterschrift ausgeben
			bool kurzname = false;
			// Only the parameter "k", in either case, switches to Kurzname; any other value
			// outputs Unterschrift.
			if(s.ParameterDefined(0) && ((string)s.GetParameter(0)).ToLower() == "k")
				kurzname = true;

			return dr[kurzname ? "Kurzname" : "Unterschrift"].ToString();
			
		}

		/// <summary>
		/// Clears only the print type and job status; jobLöschen, Dateiname and
		/// insertIntoDruckliste keep their values.
		/// </summary>
		public void Reset()
		{
			druckart = null;
			jobStatus = null;
		}

		public string Funktion(ObjektSymbol s)
		{
			// Without a user ID there is nothing to look up, so no database call is made.
			if(dr["ID"] is DBNull)
				return "";

			// Takes the function of the first employee row that belongs to this user and has a
			// function set; the "?" placeholder is bound by position to the user ID below.
			string sql = "SELECT NAME FROM GBFunktion WHERE ID = (SELECT top 1 #Funktion FROM GBMitarbeiter JOIN GBAdresse ON GBAdresse.ID = #Adresse WHERE #Benutzer = ? AND #Funktion IS NOT NULL)";

			var command = GBDB.Instance.CreateCommand(sql);
			command.Parameters.Add(GBDB.Instance.CreateParameter(dr["ID"]));
			object ret = command.ExecuteScalar();
			
			// ExecuteScalar returns null when no row matches, which gives an empty result.
			if(ret != null)
				return ret.ToString();
			
			return String.Empty;
		}

		public string Installation(ObjektSymbol s)
		{
			// Looks up a public property of the settings object by reflection, matching the
			// parameter case-insensitively. LastOrDefault means that if two property names differ
			// only in case, the later one wins. A null property value returns an empty string.
			var objectType = VELVORA.GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen.GetType();
			var properties = objectType.GetProperties();
			var parameter = s.GetParam(0).ToUpper();

			var property = properties.LastOrDefault(p => parameter == p.Name.ToUpper());
			if (property != null)
				return property.GetValue(VELVORA.GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen, null)?.ToString() ?? String.Empty;

			// For an unknown name it throws an exception whose message lists every available
			// property name, one per line.
			var errMsg = String.Format(VELVORA.GEObüro.ML.ml.ml_string(4303, "Installationsvariable '{0}' ist nicht vorhanden. Folgende Variablen stehen zur Verfügung: \n"), s.GetParam(0));
			Array.ForEach(properties, p => errMsg += $"{ p.Name }\n");

			throw new Exception(errMsg);
		}

		public string Anlagen(ObjektSymbol s)
		{
			// Raises an attachment dialog on the document, with parameter 0 as the hint and
			// parameter 1 as the single dialog parameter. The symbol's text is whatever the dialog
			// handler leaves in Result.
			SchriftNET.DialogEventParameters sd = new SchriftNET.DialogEventParameters();
			sd.DialogTyp = SchriftNET.DialogEventParameters.DialogTypen.Anlage;
			sd.Hinweis = (string)s.GetParameter(0);
			sd.Parameter = new string[1] { (string)s.GetParameter(1) };

			s.Schrift.OnDialog(sd);

			return sd.Result;
		}

		public string FolgeJob(ObjektSymbol s)
		{
			var folgejob = new VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrAssistent.FolgeJob();
			// Parameter 0 is the file name and parameter 1 the optional address ID. Parameter 2 is
			// an order number, turned into an order ID, and parameter 3 is stored unconverted.
			folgejob.filename = (string)s.GetParameter(0);
			if (s.ParameterDefined(1))
			{
				folgejob.adressid = (int)s.GetParameter(1);
			}

			if (s.ParameterDefined(2))
			{
				// An order number is accepted only when the document belongs to an order, that is,
				// when Auftrag.ID is not 0.
				if (s.Schrift.Auftrag.ID == 0)
					throw new Exception(VELVORA.GEObüro.ML.ml.ml_string(2678, "eine Auftragsnummer darf nur bei Auftragsschriftverkehr angegeben werden !"));

				var command = GBDB.Instance.CreateCommand("select id from gbauftrag where nummer=?");
				command.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(2)));
				var auftrobj = command.ExecuteScalar();
				// Any non-int scalar, including null for an unknown number, leads to the "not
				// found" exception, which quotes the number that was passed in.
				if (auftrobj is int)
				{
					folgejob.auftragid = (int)auftrobj;
				}
				else
				{
					throw new Exception(string.Format(VELVORA.GEObüro.ML.ml.ml_string(2679, "Auftrag '{0}' nicht vorhanden"), command.Parameters[0].Value));
				}
			}
			folgejob.doku = s.GetParameter(3);

			// Registers the job on the document and emits no text.
			s.Schrift.AddFolgeJob(folgejob);

			return "";
		}

		public bool InsertIntoDruckliste
		{
			get { return insertIntoDruckliste; }
			set { insertIntoDruckliste = value; }
		}
	}
}
