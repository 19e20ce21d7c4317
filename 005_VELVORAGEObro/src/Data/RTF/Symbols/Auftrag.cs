/*
 * Exposes one job record to the document template engine. Each named symbol is bound to a method
 * that reads, formats or changes the loaded row `dr`, runs its own SQL, or queues a statement on
 * the document's statement list. Write symbols change `dr` only outside preview, often after an
 * input dialog decided by isZuweisung; SaveChanges then stores the row and bumps the
 * correspondence number when an event was set. Event and remark symbols build statement objects
 * that run when the document executes its list, or at once through the document's VorgangSetzen
 * callback. Parcel symbols share one cached DataSet, which is cleared on ID change and on save.
 * The *tabelle methods build commands for table output through the inherited CreateCommand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using SchriftNET;
using DataRowExtension = VELVORA.Core.Data.Extensions.DataRowExtension;
using ParamTypen = SchriftNET.Symbol.ParamTypen;
using Wms.Client.IO;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
	/// <summary>
	/// Symbol provider for a job row. The row `dr`, the key `ID`, MoneyFormat, Userdaten and
	/// CreateCommand are used here but declared outside this class.
	/// </summary>
	public class Auftrag : NotizObjekt
	{

		#region Konstruktor

		/// <summary>
		/// Table name handed to the base class through the override.
		/// </summary>
		protected override string tablename => "gbauftrag";

        /// <summary>
        /// The job row joined with its type, project, storage location, responsible staff member
        /// and on-site staff member (aliases vot/votadr), plus the user data columns. The aliases
        /// Verantwortlich, Verantwortlichk, Öbvi and ÖbviK are the columns that Verantwortlich(s,
        /// …) reads as spaltenName plus a suffix. The name expressions give Vorname + ' ' +
        /// Nachname. With Vorname 'V' and no Nachname the result is 'V ' ; with no Vorname and
        /// Nachname 'N' it is 'N'; with neither it is NULL.
        /// </summary>
        protected override string select => @"
select GBAuftrag.*, GBAuftragsart.Name Auftragsart, GBAuftragsart.Kurzname Auftragsartkurz, GBProjekt.Name Projekt,  
GBMitarbeiter.Name as Verantwortlichk, 
isnull(GBAdresse.Vorname+' ','') + isnull(GBAdresse.Nachname,case when GBAdresse.Vorname is null then null else '' end) as Verantwortlich, 
GBLagerort.Name Lagerort,
vot.Name as ÖbviK,
isnull(votadr.Vorname+' ','') + isnull(votadr.Nachname,case when votadr.Vorname is null then null else '' end) as Öbvi, GBAuftragUserdaten.*
from GBAuftrag 
join GBAuftragsart on #Auftragsart=GBAuftragsart.ID 
left join GBProjekt on #Projekt=GBProjekt.ID 
left join GBAuftragUserdaten on GBAuftrag.ID=GBAuftragUserdaten._#Auftrag 
left join GBLagerort on GBAuftrag.#Lagerort=GBLagerort.ID 
left join GBMitarbeiter on GBMitarbeiter.ID=#Mitarbeiter#Verantwortlich 
left join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID
left join GBMitarbeiter vot on vot.ID=#Mitarbeiter#VorOrtTermin 
left join GBAdresse votadr on vot.#Adresse=votadr.ID
";

        #endregion

        #region Symboldefinition

        /// <summary>
        /// Binds each lowercase symbol name to its method and declares the parameter types the
        /// template may pass. Every parcel symbol shares FlurstücksListe, which picks the column to
        /// print from the symbol's own name. A new array is built on every get.
        /// </summary>
        protected override ObjektSymbol[] Symbole
		{
			get
			{
				return new[]
				       	{
				       		new ObjektSymbol("auftragsid",new ResultFunktion(ControlID),ParamTypen.Mixed),
				       		new ObjektSymbol("auftrag",new ResultFunktion(Auftragsnummer)),
				       		new ObjektSymbol("abschnittsname",new ResultFunktion(Abschnittsname)),
                            new ObjektSymbol("abschnittsnummer", new ResultFunktion(Abschnittsnummer)),
				       		new ObjektSymbol("aufart",new ResultFunktion(Auftragsart),ParamTypen.Alphanum),
							new ObjektSymbol("firma", new ResultFunktion(Firma), ParamTypen.Alphanum),
				       		new ObjektSymbol("objekt",new ResultFunktion(Objektbez)),
				       		new ObjektSymbol("strasse",new ResultFunktion(Strasse)),
							new ObjektSymbol("korrnr", new ResultFunktion(Korrespondenz)),
				       		new ObjektSymbol("grundwert",new ResultFunktion(Bodenwert),ParamTypen.Alphanum),
				       		new ObjektSymbol("bauwert",new ResultFunktion(Gebäudewert), ParamTypen.Alphanum),
				       		new ObjektSymbol("normalherstellungskosten",new ResultFunktion(Normalherstellungskosten), ParamTypen.Alphanum),
				       		new ObjektSymbol("projekt",new ResultFunktion(Projekt)),
				       		new ObjektSymbol("betreff",new ResultFunktion(Betreff)),
				       		new ObjektSymbol("bemerkung",new ResultFunktion(BemerkungSetzen), ParamTypen.Alphanum,ParamTypen.Alphanum),
				       		new ObjektSymbol("bemerkausgabe",new ResultFunktion(BemerkungsAusgabe), ParamTypen.Alphanum),
							new ObjektSymbol("flur",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum),
							new ObjektSymbol("flurstück",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum),
							new ObjektSymbol("flurstücksadresse",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum),
							new ObjektSymbol("gemarkung",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum),
						    new ObjektSymbol("gemeinde",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum),
							new ObjektSymbol("gemarkschlüssel",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("buchfläche",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("flurstückslage",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("buchungsblattkennzeichen",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("buchungsnr",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("grundbuchblatt",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("rechtswertflst",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("hochwertflst",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
							new ObjektSymbol("baulastnr",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
	                        new ObjektSymbol("nutzungsart",new ResultFunktion(FlurstücksListe), ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum,ParamTypen.Alphanum, ParamTypen.Alphanum),
				       		new ObjektSymbol("region",new ResultFunktion(FlurstücksRegionListe), ParamTypen.Numeric),
				       		new ObjektSymbol("auftragsdaten",new ResultFunktion(Auftragsdaten), ParamTypen.Alphanum, ParamTypen.String, ParamTypen.Mixed),
				       		new ObjektSymbol("rechtswert",new ResultFunktion(Rechtswert),ParamTypen.Alphanum),
				       		new ObjektSymbol("hochwert",new ResultFunktion(Hochwert),ParamTypen.Alphanum),
							new ObjektSymbol("lagerort",new ResultFunktion(Lagerort),ParamTypen.Mixed),
							new ObjektSymbol("verantwortlich",new ResultFunktion(Verantwortlich),ParamTypen.Alphanum,ParamTypen.Alphanum),
				       		new ObjektSymbol("votöbvi",new ResultFunktion(VotÖbvi),ParamTypen.Alphanum,ParamTypen.Alphanum),
				       		new ObjektSymbol("nebenkosten",new ResultFunktion(Nebenkosten),ParamTypen.Numeric,ParamTypen.Money,ParamTypen.Mixed),
				       		new ObjektSymbol("datenverzeichnis",new ResultFunktion(Datenverzeichnis)),
				       		new ObjektSymbol("technikpfad",new ResultFunktion(Technikpfad),ParamTypen.Alphanum),
				       		new ObjektSymbol("notizen",new ResultFunktion(Notizen)),
				       		new ObjektSymbol("grafik",new ResultFunktion(Grafik),ParamTypen.Numeric,ParamTypen.Numeric,ParamTypen.Alphanum, ParamTypen.Mixed),
							new ObjektSymbol("festpreis",new ResultFunktion(Festpreis),ParamTypen.Money),
							new ObjektSymbol("nekopreis",new ResultFunktion(Nekopreis),ParamTypen.Money)
				       	};
			}
		}

		/// <summary>
		/// Zwischengespeicherte Daten zurücksetzen, wenn sich die ID geändert hat.
		/// </summary>
		/// <param name="e">mit auswertbaren Daten</param>
		protected override void OnIdChanged(EventArgs e)
		{
			// The base handler runs first; then the per-job state is reset so nothing cached for
			// the previous job leaks into the new one.
			base.OnIdChanged(e);
			// Forces the next parcel symbol to reload the parcel rows for the new ID.
			flurstücksdaten = null;
			_vorganggesetzt = false;
            // A real job (non-zero ID) makes the first VorgangSetzen assign a fresh correspondence
            // number and mark it for SaveChanges.
            SetKorrespondenznr = ID != 0;
		}

		#endregion

		#region Vorgangsset

		/// <summary>
		/// Deferred statement for one event: the document's statement list holds it, and Exec
		/// stores the event only when `execute` is set, which is false in preview.
		/// </summary>
		public class VorgangStatement : Statement
		{
			Vorgang v;
			bool execute;
		    private readonly Auftrag auftrag;

			public VorgangStatement(Vorgang v, bool execute, Auftrag auftrag)
			{
				this.v = v;
				this.execute = execute;
				this.auftrag = auftrag;
			}

			public void Exec()
			{
				if (execute)
				{
					v.Save();
					// Runs after Save so that v.ID is the stored key; ExecuteVorgangSqlCmd does
					// nothing for IDs of zero or less or when no template was given.
					auftrag.ExecuteVorgangSqlCmd(v.ID);
				}
			}
		}

		/// <summary>
		/// Set by VorgangSetzen when it hands out a new correspondence number. SaveChanges reads it
		/// to write the incremented number into the row, then clears it.
		/// </summary>
		private bool _vorganggesetzt;
        /// <summary>
        /// Public switch, set on ID change, that chooses whether VorgangSetzen starts a new
        /// correspondence number or reuses the stored one plus one.
        /// </summary>
        public bool SetKorrespondenznr;

        public override void SaveChanges()
        {
            // When an event was set, the stored number grows by one before saving. A stored 5
            // becomes 6, which matches the number VorgangSetzen used; a NULL becomes 2.
            if (_vorganggesetzt)
                dr["Korrespondenznr"] = (dr["Korrespondenznr"] is long) ? (long)dr["Korrespondenznr"] + 1 : 2;
            base.SaveChanges();
            // Cleared after the save so a later document does not increment the number again, and
            // the parcel cache is dropped so saved changes are reread.
            _vorganggesetzt = false;
            flurstücksdaten = null;
        }
        #endregion

        #region Symbole

        /// <summary>
        /// The only reader here that checks for a missing row; it returns an empty string instead
        /// of failing.
        /// </summary>
        public string Auftragsnummer(ObjektSymbol s)
		{
			if (dr != null)
				return dr["Nummer"].ToString();
			else
				return String.Empty;
		}

		public string Abschnittsname(ObjektSymbol s)
		{
			// The cast requires a text column; DBNull gives an empty string.
			if (!(dr["Abschnittname"] is DBNull))
				return (string)dr["Abschnittname"];
			else
				return String.Empty;
		}

        public string Abschnittsnummer(ObjektSymbol s)
        {
            // Convert.ToString prints the section number in any numeric type; DBNull gives an
            // empty string.
            if (!(dr["Abschnitt"] is DBNull))
                return Convert.ToString(dr["Abschnitt"]);
            else
                return string.Empty;
        }

		#region Pfade
		/// <summary>
		/// Sucht Pfad für das Technikprogramm, das über den Parameter identifiziert ist,
		/// oder sonst den ersten Pfad in der Technikliste, oder einen Leerstring.
		/// In der Technikkarte gibt es sollte maximal ein Programm/Technikpfad-Paar sein.
		/// Die Variablen werden in den Pfaden ersetzt.
		/// </summary>
		/// <param name="s">als Substitution benutztes Objekt. 
		/// Der Parameter ist der Name des gewünschten Programmes, oder ein Leerstring</param>
		public string Technikpfad(ObjektSymbol s)
		{
		    // Parameter 0 is optional; an empty program name takes the row path or the first
		    // configured data path.
		    string programmName = string.Empty;
		    if (s.ParameterDefined(0))
		        programmName = (string)s.GetParameter(0);
            return Technikpfad(programmName);
		}

	    /// <summary>
	    /// Resolves the path for a program name and then substitutes variables in it with the job
	    /// ID. A path stored on the row is returned unchanged.
	    /// </summary>
	    public string Technikpfad(string programmName)
	    {
            // Treats both null and an empty string as "no program given".
            bool spezifikationDefined = (programmName != null) && (programmName != string.Empty);
            string pfad = string.Empty;
            if (spezifikationDefined)
            {
                TechnischesProgramm aktuellesTechnischesProgramm = null;
                //nach Programm suchen, wenn es bekannt ist
                foreach (TechnischesProgramm tp in GEObüroMain.GBEinstellungen.Programm)
                {
                    if (tp.Bezeichnung == programmName)
                    {
                        aktuellesTechnischesProgramm = tp;
                        break;
                    }
                }
                // A program with no paths counts as not found and falls back to the
                // unspecified-program branch through recursion.
                if (aktuellesTechnischesProgramm != null && aktuellesTechnischesProgramm.Pfade.Count > 0)
                    pfad = aktuellesTechnischesProgramm.Pfade[0].Pfad;
                else
                    pfad = Technikpfad(string.Empty);
            }
            else
            {
                //Programmname nicht bekannt, erste Pfad/Programm-Paar benutzen, falls vorhanden
                string t = dr["TechnikPfad"].ToString();
                // A path stored on the row takes precedence over every configured path.
                if (t != string.Empty)
                    return t; //nicht ersetzen, ist Abschnittspfad
                TechnischeDatenPfadCollection dpc = GEObüroMain.GBEinstellungen.DatenPfad;
                // An empty data path list leaves pfad empty, so the substitution below receives an
                // empty string.
                if (dpc.Count > 0)
                    pfad = dpc[0].Pfad; //Programmname ignorieren, erstes Paar nehmen
            }
            // Placeholders in the chosen path are replaced in the context of this job's ID.
            VariablenErsetzer ve = new VariablenErsetzer();
            return ve.Konvertiere(pfad, ID);
        }

		#endregion

		#region Art, Name, etc.

		/// <summary>
		/// Without a parameter, gives the full job type name. The selector "k" gives the short name
		/// and "a" gives the department that owns the type. Selectors are compared in lower case;
		/// any other selector yields an empty string.
		/// </summary>
		public string Auftragsart(ObjektSymbol s)
		{
			string result = string.Empty;
			if (s.ParameterDefined(0)) 
            {
                string sqlCmd;

                switch (((string)s.GetParameter(0 /*Auswahl*/)).ToLower())
                {
                    case "k":
                        result = dr["Auftragsartkurz"].ToString();
                        break;
                    case "a":
                        // The type key comes from the row and is concatenated into the query; top
                        // 1 takes a single department even if several match.
                        sqlCmd = @"select top 1 gbabteilung.name from gbabteilung join gbauftragsart on gbauftragsart.#abteilung = gbabteilung.id where gbauftragsart.id = " + dr["#Auftragsart"];
                        object abteilung = GBDB.Instance.CreateCommand(sqlCmd).ExecuteScalar();
                        // ExecuteScalar returns null when no row matches, and that case is shown
                        // as empty.
                        if (abteilung == null)
                            result = String.Empty;
                        else
                            result = abteilung.ToString();
                        break;
                }
            }
			else
                result = dr["Auftragsart"].ToString();
			return result;
		}

	    /// <summary>
	    /// Returns -1 when #Firma is not an int, for example DBNull for a job without a company.
	    /// </summary>
	    public override int Firma()
	    {
	        if (dr["#Firma"] is int)
	            return (int)dr["#Firma"];
	        return -1;
	    }

        public string Objektbez(ObjektSymbol s)
		{
			return dr["Objekt"].ToString();
		}

		public string Strasse(ObjektSymbol s)
		{
			// The street symbol prints the Lage column.
			return dr["Lage"].ToString();
		}

		public string Korrespondenz(ObjektSymbol s)
		{
			// The `as long?` conversion yields null for DBNull or for any non-long value, and the
			// symbol then prints nothing.
			long? nr = dr["Korrespondenznr"] as long?;
			if (nr == null)
				return "";
			// Shows the number the next event will get. A stored 4 prints "5", the same value
			// VorgangSetzen assigns while SetKorrespondenznr is set.
			return (nr.Value + 1).ToString();
		}

		#endregion

		#region Wertigkeiten
		/// <summary>
		/// With no parameter, only prints the value. A string parameter outside preview may set it:
		/// "J" asks for input only when the value is empty or zero, "N" leaves it unchanged, and
		/// any other text, such as "250000", is itself converted and stored. The formatted value is
		/// returned in every case.
		/// </summary>
		public string Bodenwert(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				object pm = s.GetParameter(0);
				if (!s.Schrift.Voransicht && pm is string)
				{
					string param = (string)pm;
					// No selection dialog name is given, so isZuweisung opens a free input dialog.
					if (isZuweisung(s, ref param, dr["Bodenwert"], null, ""))
						dr["Bodenwert"] = Convert.ToDecimal(param);
				}
			}
			return MoneyFormat(dr["Bodenwert"]);
		}

		/// <summary>
		/// Same assignment rules as Bodenwert, applied to the Gebäudewert column.
		/// </summary>
		public string Gebäudewert(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				object pm = s.GetParameter(0);
				if (!s.Schrift.Voransicht && pm is string)
				{
					string param = (string)pm;
					if (isZuweisung(s, ref param, dr["Gebäudewert"], null, ""))
						dr["Gebäudewert"] = Convert.ToDecimal(param);
				}
			}
			return MoneyFormat(dr["Gebäudewert"]);
		}

		/// <summary>
		/// Same assignment rules as Bodenwert, applied to the Normalherstellungskosten column.
		/// </summary>
		public string Normalherstellungskosten(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				object pm = s.GetParameter(0);
				if (!s.Schrift.Voransicht && pm is string)
				{
					string param = (string)pm;
					if (isZuweisung(s, ref param, dr["Normalherstellungskosten"], null, ""))
						dr["Normalherstellungskosten"] = Convert.ToDecimal(param);
				}
			}
			return MoneyFormat(dr["Normalherstellungskosten"]);
		}
		#endregion

		#region Bearbeiter

		/// <summary>
		/// On-site staff member. The selection dialog is not filtered by staff group, unlike the
		/// responsible staff member.
		/// </summary>
		public string VotÖbvi(ObjektSymbol s)
		{
			return Verantwortlich(s, "#Mitarbeiter#VorOrtTermin", "ÖbVI", false);
		}

        /// <summary>
        /// Responsible staff member. In the selection dialog, staff whose Mitarbeitergruppe is 1
        /// are excluded.
        /// </summary>
        public string Verantwortlich(ObjektSymbol s)
        {
            return Verantwortlich(s, "#Mitarbeiter#verantwortlich", "Verantwortlich", true);
        }

        /// <summary>
        /// Parameter 0 chooses the output: empty gives the name column, "k" gives the short name
        /// column (the suffix is appended, e.g. "Verantwortlichk"), and text containing "%" is a
        /// pattern for Adresse.AdresseFormat. Parameter 1 may assign a staff ID under the
        /// isZuweisung rules. Column lookup in a DataRow falls back to case-insensitive matching,
        /// so "ÖbVI" finds "Öbvi".
        /// </summary>
        private string Verantwortlich(ObjektSymbol s, string gbAuftragsSpaltenName, string spaltenName, bool filterMessgehilfen)
        {
            string tempResult = string.Empty;
            string tmpMkrz = string.Empty;
            if (s.ParameterDefined(0))
            {
                object pm = s.GetParameter(0);
                if (pm is string)
                    tmpMkrz = pm.ToString();
            }

            if (s.ParameterDefined(1))
            {
                object pm = s.GetParameter(1);
                if (!s.Schrift.Voransicht && pm is string)
                {
                    string param = pm.ToString();
                    //Mitarbeitervorgabe aktualisieren
                    string filter = filterMessgehilfen ? "#Mitarbeitergruppe<>1" : string.Empty;
                    // The staff key column receives either the dialog's choice or the parameter
                    // text itself as the new ID.
                    if (isZuweisung(s, ref param, dr[gbAuftragsSpaltenName], "Mitarbeiter", filter))
                    {
                        dr[gbAuftragsSpaltenName] = param;
                        //und den nächsten Verantwortlichen als Name speichern
                        string cmd = null;
                        // After assigning, the matching display text is looked up and written into
                        // the row so the output below shows the new person without reloading. Only
                        // the empty and "k" selectors build a query here.
                        if (tmpMkrz == string.Empty)
                            cmd += "select " + new AdressDataManager().Person +
                                   " from GBMitarbeiter left join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID where GBMitarbeiter.ID = ?"; //alle
                        else if (tmpMkrz.ToLower() == "k") //nur Mitarbeiterkurzname
                            cmd += "select GBMitarbeiter.Name from GBMitarbeiter where GBMitarbeiter.ID = ?";
                        // A "%" pattern or any other selector skips this lookup, because the
                        // address is read directly further down.
                        if (cmd != null)
                        {
                            OleDbCommand command = GBDB.Instance.CreateCommand(cmd);
                            command.Parameters.Add(GBDB.Instance.CreateParameter(param));
                            object no = command.ExecuteScalar();
                            // ExecuteScalar yields null when the ID has no staff row; the cached
                            // display column is then left as it was.
                            if (no != null)
                                dr[spaltenName + tmpMkrz] = no.ToString();
                        }
                    }
                }
            }

            // With no staff member assigned, the symbol prints an empty string.
            if (dr[gbAuftragsSpaltenName] != DBNull.Value)
            {
                if (tmpMkrz.Contains("%"))
                {
                    string sqlQuery = @"
select GBAdresse.* 
from GBMitarbeiter 
left join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID 
where GBMitarbeiter.ID = " + dr[gbAuftragsSpaltenName];
                    // Reads the full address of the staff member. If no row comes back, the plain
                    // name column is used, without the suffix.
                    using (DataTable dt = GBDB.Instance.CreateTableAndFill(sqlQuery))
                    {
                        tempResult = dt.Rows.Count > 0
                            ? Adresse.AdresseFormat(dt.Rows[0], tmpMkrz)
                            : dr[spaltenName].ToString();
                    }
                }
                else
                    tempResult = dr[spaltenName + tmpMkrz].ToString();
            }

            return tempResult;
        }

        #endregion
        

        #region Projekt, Lagerort

        public string Projekt(ObjektSymbol s)
        {
            return dr["Projekt"].ToString();
        }

        public string Betreff(ObjektSymbol s)
        {
            return dr["Betreff"].ToString();
        }


		/// <summary>
		/// The storage location belongs to the main job. Parameter 0, an int and outside preview,
		/// writes a new location straight to the database; a negative value clears it. Without a
		/// parameter the location is read. When a parameter is present the symbol returns an empty
		/// string.
		/// </summary>
		public string Lagerort(ObjektSymbol s)
		{
			string result = string.Empty;

            int auftragId = DataRowExtension.GetValue<int>(dr, "ID", DataRowVersion.Default);

			if (s.ParameterDefined(0))
			{ 
				object pm = s.GetParameter(0);
				if (!s.Schrift.Voransicht && pm is int)
				{
					// A negative ID becomes SQL NULL, so the location is removed rather than set
					// to a non-existent key.
					string param = (int)pm < 0 ? "NULL" : pm.ToString();

					//Aktualisierung muss wirklich auf den Auftrag gehen, da der Lagerort am Hauptauftrag lebt
					string cmd = string.Format("UPDATE GBAuftrag SET #Lagerort = {0} where ID = ISNULL((select #Auftrag#Hauptauftrag from GBAuftrag where ID = {1} and Abschnitt is not null),{2})", param, auftragId, auftragId);
					GBDB.Instance.CreateCommand(cmd).ExecuteNonQuery();
				}
			}
			else
			{
                // Built for every read but run only for sections, where the joined Lagerort column
                // of the section row is not the one wanted.
                string cmd = string.Format(@"SELECT Name from GBLagerort inner join GBAuftrag on GBAuftrag.#Lagerort = GBLagerort.ID where GBAuftrag.ID = ISNULL((select #Auftrag#Hauptauftrag from GBAuftrag where ID = {0} and Abschnitt is not null),{1})", auftragId, auftragId);
				if (DataRowExtension.GetValue<int?>(dr, "Abschnitt", DataRowVersion.Default) is int) // Abschnitt
				{
					//bei Abschnitten muss der Lagerort des Hauptauftrags ermittelt werden
                    result = Convert.ToString(GBDB.Instance.CreateCommand(cmd).ExecuteScalar());
				}
				else
				{
                    // A main job uses the location already joined by the select statement.
                    result = dr["Lagerort"].ToString();
				}				
			}
			return result;
		}

		#endregion

		#region Nebenkosten

		/// <summary>
		/// Parameter 0 is the short name of the cost type, parameter 1 the text stored as Betrag,
		/// and parameter 2 the count, which defaults to 1. The row is inserted immediately rather
		/// than queued, and the symbol prints nothing.
		/// </summary>
		public string Nebenkosten(ObjektSymbol s)
		{
			string art = s.GetParam(0);
			object text = s.GetParameter(1);
			object anzahl = 1;
			if (s.ParameterDefined(2))
				anzahl = s.GetParameter(2);
			// Nebenkosten anlegen 
			string cmd = "insert into GBnebenkosten(Datum,abgerechnet,#Nebenkostenart,#Abrechnungsart,#Auftrag, Anzahl, Betrag) " + // Betrag wird benötigt, da er wie Anzahl am Auftrag gemerkt, aber gedruckt werden muss
				"select TOP 1 CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), 0, ID, #Abrechnungsart , ?, ?, ? " +
				"from gbnebenkostenart " + "where Kurzname=?";
			if (!s.Schrift.Voransicht)
			{
				// The parameters are positional "?" markers, so they are added in the order of the
				// statement: job, count, amount, short name.
				OleDbCommand command = GBDB.Instance.CreateCommand(cmd);
				command.Parameters.Add(GBDB.Instance.CreateParameter(dr["ID"]));
				command.Parameters.Add(GBDB.Instance.CreateParameter(anzahl));
				command.Parameters.Add(GBDB.Instance.CreateParameter(text));
				command.Parameters.Add(GBDB.Instance.CreateParameter(art ?? string.Empty));
				int count = command.ExecuteNonQuery();
				// Zero affected rows means no cost type had that short name, and this aborts the
				// document with a translated message.
				if (count == 0)
					throw new Exception(String.Format(ml.ml_string(2669, "Es konnten keine Nebenkosten eingefügt werden, da die Art {0} nicht gefunden wurde."), art));
			}
			return "";
		}
		#endregion

		#region Sonstiges
		/// <summary>
		/// Prints the row's TechnikPfad as stored, without the program lookup and variable
		/// substitution done by Technikpfad.
		/// </summary>
		public string Datenverzeichnis(ObjektSymbol s)
		{
			return dr["TechnikPfad"].ToString();
		}

		/// <summary>
		/// Embeds a map image centred on the job's coordinates; nothing happens unless both
		/// Rechtswert and Hochwert are doubles, i.e. not DBNull. Parameters 0 and 1 are the image
		/// size in pixels, parameter 2 an optional WMS setting name and parameter 3 an optional
		/// extent width. The symbol itself prints nothing.
		/// </summary>
		public string Grafik(ObjektSymbol s)
		{
			object right = dr["Rechtswert"];
			object high = dr["Hochwert"];
			if (right is double && high is double)
			{
				int width = (int)s.GetParameter(0);
				int height = (int)s.GetParameter(1);

				// Prefers the WMS setting named in the row; otherwise the one flagged IsStandard.
				// First throws when no setting carries that flag.
				WMSData tmpWms = GEObüroMain.GBEinstellungen.WMSDataSet.FirstOrDefault(o => o.Name == dr["WMSName"] as string) ?? GEObüroMain.GBEinstellungen.WMSDataSet.First(o => o.IsStandard);

				WMSData wms = tmpWms;
				// An explicit setting name overrides the row's choice, and an unknown name aborts
				// with an exception instead of falling back.
				if (s.ParameterDefined(2))
				{
				    string wmsName = (string)s.GetParameter(2);
				    wms = GEObüroMain.GBEinstellungen.WMSDataSet.FirstOrDefault(o => o.Name == wmsName);
					if (wms == null)
						throw new Exception("Die ausgewählte WMS-Einstellung konnte nicht gefunden werden.");
				}

				double r = (double)right;
				double h = (double)high;

				WMSPicture pic = new WMSPicture();
				pic.LayerName = wms.LayerName;
				pic.SRS = wms.Srs;

				// The extent is square, with its side taken from parameter 3 or the setting.
				// Integer division halves it: r = 1000 and breite 200 give MinX 900 and MaxX 1100;
				// an odd breite 101 gives a 100-wide box.
				int breite = s.ParameterDefined(3) ? (int)s.GetParameter(3) : wms.AusschnittBreite;
				int hoehe = breite;
				pic.MinX = r - breite / 2;
				pic.MaxX = r + breite / 2 ;
				pic.MinY = h - hoehe / 2 ;
				pic.MaxY = h + hoehe / 2;
				pic.ImageFormat = wms.ImageFormat;
				pic.WMSVersion = wms.WmsVersion;
				pic.URL = wms.Url;
				Image image = null;
				// Errors while fetching the image are shown in a message box, and the document
				// continues without the picture.
				try
				{
					image = pic.GetImage( width, height );
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message);
				}
				if (image != null)
					s.Schrift.IncludeImage(image);
			}
				
			return "";
		}
		#endregion

		
		public string Auftragsdaten(ObjektSymbol s) //Für 2. BenuteDefinierte Taste Symbol
		{
			// Reads or writes the job's user data row, keyed by the _#Auftrag column.
			return Userdaten(s, "GBAuftragUserdaten", "_#Auftrag");
		}

		#region Rechtswert / Hochwert
		/// <summary>
		/// Same assignment rules as Bodenwert, except the stored value is a double and the raw
		/// value is printed rather than money-formatted.
		/// </summary>
		public string Rechtswert(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				object pm = s.GetParameter(0);
				if (!s.Schrift.Voransicht && pm is string)
				{
					string param = (string) pm;
					if (isZuweisung(s, ref param, dr["Rechtswert"], null, ""))
					{
						if (param.IndexOf(",") == -1)	// No "," in string
							param = param.Replace(".", ","); // Will change all "." into ","
						dr["Rechtswert"] = Convert.ToDouble(param);
					}
				}
			}
			return dr["Rechtswert"].ToString();
		}

		/// <summary>
		/// Decides whether a symbol parameter should be written. "J" (any case) asks via a dialog
		/// only when the current value is empty or zero, returns true and places the dialog result
		/// in param. With a current value it returns false. "N" returns false. Any other text
		/// returns true with param untouched, so the parameter itself is the new value.
		/// </summary>
		private bool isZuweisung(ObjektSymbol s, ref string param, object o, string auswahlName, string filter = "")
		{
			bool ret = true;
			if (param.ToUpper() == "J")
			{
				// The DBNull, null and "" checks come first, so Convert.ToDecimal only sees values
				// that passed them.
				if (o is DBNull || o == null || o.Equals("") || o.Equals(0) || Convert.ToDecimal(o).Equals((Decimal) 0))
				{
					SchriftNET.DialogEventParameters e = new DialogEventParameters();
					// A selection name turns the dialog into a pick list, and filter narrows it;
					// without a name the user types the value freely.
					if (auswahlName != null && auswahlName != String.Empty)
					{
						e.DialogTyp = DialogEventParameters.DialogTypen.Auswahl;
						e.Hinweis = string.Format(ml.ml_string(1969,"Bitte Wert für {0} auswählen"),s.Name);
					    e.Parameter = new[] {auswahlName, filter};
					}
					else
					{
						e.DialogTyp = DialogEventParameters.DialogTypen.Eingabe;
						e.Hinweis = String.Format(ml.ml_string(2670,"Bitte Wert für {0} eingeben"),s.Name);
						e.Parameter = new [] {""};
					}
					// The result is read right after OnDialog returns and replaces the "J" in
					// param.
					s.Schrift.OnDialog(e);
					param = e.Result;
				}
				else
					ret = false;
			}
			else if (param.ToUpper() == "N")
				ret = false;
			return ret;
		}


		public string Hochwert(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				object pm = s.GetParameter(0);
				if (!s.Schrift.Voransicht && pm is string)
				{
					string param = (string) pm;
					if (isZuweisung(s, ref param, dr["Hochwert"], null, ""))
						dr["Hochwert"] = Convert.ToDouble(param);
				}
			}
			return dr["Hochwert"].ToString();
		}

		#endregion

		/// <summary>
		/// Fixed price symbol, stored in the Festpreis column.
		/// </summary>
		private string Festpreis(ObjektSymbol s)
		{
			return xxpreis(s, "Festpreis");
		}

		/// <summary>
		/// Additional cost price symbol, stored in the Nebenkosten column.
		/// </summary>
		private string Nekopreis(ObjektSymbol s)
		{
			return xxpreis(s, "Nebenkosten");
		}

		/// <summary>
		/// With parameter 0 the value is converted to decimal and printed, even in preview; it is
		/// stored in the row only outside preview. Without a parameter the stored value of the
		/// column is printed.
		/// </summary>
		private string xxpreis(ObjektSymbol s, string name)
		{
			string result = string.Empty;
			if (s.ParameterDefined(0))
			{
				decimal val = Convert.ToDecimal(s.GetParameter(0));
				result = MoneyFormat(val);
				if (!s.Schrift.Voransicht)
					dr[name] = val;
			}
			else
			{
				result = MoneyFormat(dr[name]);
			}
			return result;
		}

		#region Bemerkungen/Vorgänge

		/// <summary>
		/// Setzt eine "Standardbemerkung" an den aktuellen Auftrag.
		/// </summary>
		/// <param name="s">Bemerkungstext, optional: Vorgangsart</param>
		public string BemerkungSetzen(ObjektSymbol s)
		{
			if (s.ParameterDefined(0))
			{
				// With parameter 1 the remark type is looked up by short name in a subquery;
				// without it the type key is fixed at 1.
				string art = s.ParameterDefined(1) ? "(SELECT ID FROM GBBemerkungsart WHERE Kurzname = ?)" : "1";
				string sqlCmd = String.Format("insert into gbbemerkung(#auftrag,#bemerkungsart,datum,#benutzer#bearbeiter,bemerkung) values(?,{0},?,?,?)", art);
				OleDbCommand cmd = GBDB.Instance.CreateCommand(sqlCmd);
				// The "?" markers are filled in order: job, optional type short name, timestamp,
				// current user, text. The type parameter therefore has to be added right after the
				// ID.
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(ID));
				if (s.ParameterDefined(1))
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(1)));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(DateTime.Now));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(GBForm.UserID));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0)));
				// The insert is queued, not run. In preview the statement is created with execute
				// false.
				s.Schrift.StmtList.Add(new BemerkungSetzenStatement(cmd, !s.Schrift.Voransicht));
			}
			return "";
		}

		/// <summary>
		/// Queued remark insert; after base.Exec it runs the command itself when execute is set.
		/// </summary>
		public class BemerkungSetzenStatement : CommandStatement
		{
			public BemerkungSetzenStatement(OleDbCommand cmd, bool execute)
				: base(cmd, execute)
			{
			}

			public override void Exec()
			{
				base.Exec();
				// Anything other than exactly one inserted row aborts with the command text in the
				// message.
				if (execute && cmd.ExecuteNonQuery() != 1)
					throw new Exception(String.Format(ml.ml_string(2671,"Bemerkung: Fehler bei: {0}"), cmd.CommandText));
			}
		}

		/// <summary>
		/// Prints the oldest remark of this job. With parameter 0 only remarks starting with that
		/// text are considered, and the matched prefix is cut off. Example: search "Hinweis:"
		/// (length 8) on "Hinweis: Tor offen" returns " Tor offen".
		/// </summary>
		public string BemerkungsAusgabe(ObjektSymbol s)
		{
			string sqlCmd = "select top 1 Bemerkung from GBBemerkung where #Auftrag=" + ID;
			int length = 0;
			string searchText = null;
			if (s.ParameterDefined(0))
			{  // Suchtext angegeben
				searchText = s.GetParameter(0).ToString();
				// The length is taken before escaping, so escape characters added for LIKE do not
				// change how much is cut.
				length = searchText.Length;
				// Wildcards in the search text are escaped with '!' to match the ESCAPE clause,
				// and the appended "%" turns it into a prefix search.
				searchText = DataBase.EscapeLikeString(searchText, "!");
				sqlCmd += " and Bemerkung like ? escape '!'";
			}
			sqlCmd += " order by datum";

			OleDbCommand command = GBDB.Instance.CreateCommand(sqlCmd);
			if (searchText != null)
				command.Parameters.Add(GBDB.Instance.CreateParameter(searchText + "%"));
			var claim = command.ExecuteScalar() as string;
			if (claim != null)
				return claim.Substring(length); //Anfang des Textes entfernen
			return string.Empty;
		}
		#region Vorgänge

		/// <summary>
		/// Event symbols, kept in a separate array from Symbole; a new array is built on each get.
		/// </summary>
		public ObjektSymbol[] VorgangSymbole
		{
			get
			{
				return new[]
				{
					new ObjektSymbol("vorgang",		new ResultFunktion(VorgangSetzen), ParamTypen.Numeric,ParamTypen.Alphanum,ParamTypen.Date,ParamTypen.Date,ParamTypen.Alphanum,ParamTypen.Mixed),
					new ObjektSymbol("vorgangsdaten",new ResultFunktion(VorgangsDaten), ParamTypen.Numeric,ParamTypen.Mixed,ParamTypen.Numeric,ParamTypen.Mixed,ParamTypen.Boolean),
					new ObjektSymbol("vorgangschließen",new ResultFunktion(VorgangSchliessen),ParamTypen.Numeric,ParamTypen.Mixed,ParamTypen.Date,ParamTypen.Alphanum ),
					new ObjektSymbol("vorgangsfrist",new ResultFunktion(VorgangsFrist), ParamTypen.Alphanum ),
					new ObjektSymbol("vorgangsql",new ResultFunktion(VorgangSqlCmd), ParamTypen.Numeric)
				};
			}
		}

		public string VorgangSqlCmd(ObjektSymbol s)
		{
		    // Stores an SQL template on this instance; it is applied in ExecuteVorgangSqlCmd each
		    // time a VorgangStatement of this job executes. A later vorgangsql symbol replaces the
		    // earlier template.
		    vorgangSqlCmd = s.GetParameter(0).ToString();
            return "";
		}
	    private string vorgangSqlCmd;


	    /// <summary>
	    /// Creates an event for this job. Parameter 0 is the event type, 1 the date, 2 the
	    /// deadline, 3 the end, 4 the remark and 5 an optional recipient address ID. It also
	    /// installs a document callback that can create further events at once for other documents
	    /// or addresses.
	    /// </summary>
	    private string VorgangSetzen(ObjektSymbol s)
		{
            //mit welcher Adresse ist der Vorgang verknüpft: Adresse des Schriftstücks oder aus zusätzlichen Empfängerfeldern
			int empfaengerId = s.Schrift.Adresse.ID;
			if (s.ParameterDefined(5))
			    empfaengerId = (int)s.GetParameter(5);

            //-- Korrespondenznr
            long korrespondenznr = 0;
			// The first event after an ID change takes the stored number plus one, or 1 when none
			// is stored. It also flags SaveChanges to write the increment back.
			if (SetKorrespondenznr)
			{
				if (dr["Korrespondenznr"] is long)
					korrespondenznr = (long)dr["Korrespondenznr"] + 1; //Für jeden weiteren mit vorgang zu versehenden Auftrag inkrementieren
				else
					korrespondenznr = 1;
				_vorganggesetzt = true;
			}
			else
			    if (dr != null)
			    {
			        // Later events reuse the stored number plus one; the cast requires a stored
			        // long at this point.
			        korrespondenznr = ((long)dr["Korrespondenznr"]) + 1; //bereits gesetzer Vorgang von diesem Dokument
			    }

		    // The event for the document's own address is queued now.
		    setVorgang(s, ID, empfaengerId, korrespondenznr);
            // Each call replaces the callback. It reuses this call's correspondence number and
            // symbol parameters, and runs the statement immediately with the given document and
            // address.
            s.Schrift.VorgangSetzen = (docId, adressId) => setVorgang(s, ID, adressId, korrespondenznr, documentId: docId, sofort: true);
		    return string.Empty;
		}

	    private void setVorgang(ObjektSymbol s, int auftragID, int adressID, long korrespondenznr, int? documentId = null, bool sofort = false)
	    {
            // The document may veto events per address; without a veto callback every address is
            // allowed.
            if (!(s.Schrift.AllowVorgangSetzen?.Invoke(adressID) ?? true))
                return;

            var voID = new Vorgang();
            voID.AuftragId = auftragID;
            // Address IDs of zero or less leave the event without an address.
            if (adressID > 0)
                voID.AdresseId = adressID;

            //Parameter auswaschen
	        voID.SetVorgangsart((string)s.GetParameter(0));
            // Event types below 10 and type 256 are refused here and abort the document with a
            // translated message.
            if (voID.VorgangsartId < 10 || voID.VorgangsartId == 256) //10 Angebot (kein Vorgang!); 2.. Rechnung; fiktive = 256
	            throw new Exception(ml.ml_string(4286, "Angebots-, Rechnungs- und Mahnvorgänge können nicht mit \\Vorgang gesetzt werden.\nKorrigieren sie ihre Vorlage."));
            if (s.ParameterDefined(1))
            {
                
                // A future date for a type that Vorgang.IsPlanbar accepts only sets the planned
                // date. Any other date becomes the event date with its time; without a parameter
                // the document date is used.
                var datum = Convert.ToDateTime(s.GetParameter(1));
				//Ist der übergebene Datumsparameter ein planbarer Vorgang und ein Datum aus der Zukunft?
                //ja: geplant setzen, sonst anlegen
                if (Vorgang.IsPlanbar(voID.VorgangsartId) && (datum > DateTime.Now))
                {
					voID.Geplant = datum;
                }
				else //nicht anlegen, sondern normal und ggf. beenden
                {
					voID.SetDatumMitZeit(datum);
				}
            }
            else
                voID.Datum = s.Schrift.Datum;

            // The deadline and end parameters are cast directly, so they must arrive as DateTime.
            if (s.ParameterDefined(2))
                voID.Frist = (DateTime)s.GetParameter(2);
            if (s.ParameterDefined(3))
                voID.Ende = (DateTime)s.GetParameter(3);

	        voID.Korrespondenznr = korrespondenznr;
	        // The callback passes an explicit document ID; otherwise the current document's ID is
	        // converted to int.
	        voID.DokumentId = documentId ?? Convert.ToInt32(s.Schrift.DocumentID);

	        voID.Bemerkung = (string) s.GetParameter(4);
            // For PersonAuswahl 1 or 2, a "Person n" marker is appended after any existing remark
            // text with "; ". Example: remark "Anruf" with PersonAuswahl 2 gives "Anruf; Person
            // 2".
            if (s.Schrift.Adresse.PersonAuswahl == 1 || s.Schrift.Adresse.PersonAuswahl == 2) //vertraulich oder geheim
            {
                if (voID.Bemerkung == null)
					voID.Bemerkung = String.Empty;
                if (voID.Bemerkung.Length > 0)
                    voID.Bemerkung += "; ";
                voID.Bemerkung += ml.ml_string(4575, "Person ") + s.Schrift.Adresse.PersonAuswahl; //für Statistik die Text "Person 1" bzw. "Person 2"
            }
            voID.VorgangÜbergeordnet = s.Schrift.Vorgangübergeordnet;
            voID.BenutzerId = s.Schrift.Benutzer.ID;
            // In preview the statement is built but created with execute false, so Exec stores
            // nothing.
            var stmt = new VorgangStatement(voID, !s.Schrift.Voransicht, this);
            if (sofort)
                stmt.Exec();
            else
                s.Schrift.StmtList.Add(stmt);
        }

        /// <summary>
        /// Replaces the {VORGANGID}, {ANGEBOTID} and {RECHNUNGID} placeholders textually and runs
        /// the result. The offer and invoice IDs default to -1. With vorgangID 77, "… where
        /// id={VORGANGID}" becomes "… where id=77".
        /// </summary>
        public void ExecuteVorgangSqlCmd(int vorgangID, int angebotsID = -1, int rechnungID = -1)
        {
            if (vorgangID > 0)
                if (!string.IsNullOrEmpty(vorgangSqlCmd))
                {
                    var sqlCommand = vorgangSqlCmd.Replace("{VORGANGID}", vorgangID.ToString()).
                        Replace("{ANGEBOTID}", angebotsID.ToString()).Replace("{RECHNUNGID}", rechnungID.ToString());
                    GBDB.Instance.CreateCommand(sqlCommand).ExecuteNonQuery();
                }
        }

		/// <summary>
		/// Prints fields of one event chosen by type short name (parameter 0). Parameter 2 is a
		/// %-format string, parameter 3 the position in date order, negative counting from the
		/// newest, and parameter 4 whether section events are included. The method is static, so it
		/// works from the document's job and address rather than this instance.
		/// </summary>
		private static string VorgangsDaten(ObjektSymbol s)
		{
			int auftragId = 0;
			int adresseId = 0;
			// When the document has a job, parameter 1 filters by address; without a job the
			// document's address filters and parameter 1 names the job.
			if (s.Schrift.Auftrag.ID > 0) // derzeit Auftragssymbol verfügbar
			{
				auftragId = s.Schrift.Auftrag.ID;
				if (s.ParameterDefined(1)) // Adresse
					adresseId = (int)s.GetParameter(1);
			}
			else
			{
				adresseId = s.Schrift.Adresse.ID;
				if (s.ParameterDefined(1)) // Auftrag
					auftragId = (int)s.GetParameter(1);
			}
			string arten = (string)s.GetParameter(2);
			int versuch = s.ParameterDefined(3) ? (int)s.GetParameter(3) : 1;
			bool mitAbschnitt = s.ParameterDefined(4) ? (bool)s.GetParameter(4) : false;

			StringBuilder sbCmd = new StringBuilder(150);
			//									  0                   1      2                3               4          5                6       7          8             9                 
			sbCmd.Append(@"
select
	CASE WHEN datum IS NULL THEN GEPLANT ELSE Datum END Datum,
	ende,
	gbvorgang.frist,
	korrespondenznr,
	bemerkung,
	#adresse,
	betrag,
	bezahlt,
	GBBenutzer.Kurzname,
	gbvorgang.#Dokument
from gbvorgang
join gbvorgangsart on #vorgangsart=gbvorgangsart.id
LEFT JOIN
(
	select
		#vorgang,
		convert (money, t.Summe) Betrag,
		convert (money, t.gezahlt) Bezahlt ,
		Buchungszeichen
	from gbrechnung
	join
	(
		select
			#rechnung,
			sum(case when #Buchungsart between 0 and 200 then betrag else 0 end) Summe,
			sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt
		from gbbuchung
		group by #rechnung
	) t on gbrechnung.id=t.#rechnung
) a ON GBVorgang.ID=a.#Vorgang
left join GBBenutzer on GBBenutzer.ID=GBVorgang.#Benutzer#Bearbeiter
where gbvorgangsart.kurzname=?
");
			if (auftragId != 0)
			{
				if (mitAbschnitt)
				{//auftragsvorgänge inkl. Abschnittsvorgänge anzeigen (Auftrag von einem Abschnitt aus geöffnet - soll sortierte Übersicht aller Vorgänge wie im Hauptauftrag bekommen)
					sbCmd.Append(" and gbvorgang.#auftrag IN(");
					// AND binds tighter than OR, so this matches the job itself or any section
					// whose main job it is; both markers take the same job ID.
					sbCmd.Append(@"select id from gbauftrag where ID = ? OR #Auftrag#Hauptauftrag=? AND Abschnitt is NOT NULL");
					sbCmd.Append(")");
				}
				else
				{//nur Auftragsvorgänge, aber nicht die der Abschnitte anzeigen (Abschnitt wurde geöffnet)
					sbCmd.Append(" and gbvorgang.#auftrag=?");
				}
			}
			if (adresseId != 0)
				sbCmd.Append(" and gbvorgang.#adresse=?");
			sbCmd.Append(" order by datum");
			// A negative position sorts newest first, so -1 selects the latest event.
			if (versuch < 0)
				sbCmd.Append(" desc");

			OleDbCommand cmd = GBDB.Instance.CreateCommand(sbCmd.ToString());
			// Parameters follow the "?" order: type, job (twice with sections), address.
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0)));
			if (auftragId != 0)
			{
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(auftragId));
				if (mitAbschnitt)
				{
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(auftragId));
				}
			}
			if (adresseId != 0)
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(adresseId));

			StringBuilder sb = new StringBuilder();
			using (OleDbDataReader dr = cmd.ExecuteReader())
			{
				// Reads forward to the requested row: position 3 calls Read three times and stays
				// on the third row. Too few rows print "0" when the format contains "%a",
				// otherwise nothing.
				versuch = Math.Abs(versuch);
				while (versuch-- > 0)
					if (!dr.Read())
					{
						dr.Close();
						return (arten.IndexOf("%a") >= 0) ? "0" : "";
					}
				bool fSymbol = false;
				// A '%' marks the next character as a field code, matched case-insensitively, and
				// "%%" prints a literal '%'. Example: "Nr. %k" with Korrespondenznr 7 gives "Nr.
				// 7". Unknown codes throw, and a '%' at the very end prints nothing.
				foreach (char ch in arten)
				{
					if (fSymbol)
					{
						switch (Char.ToLower(ch))
						{
							case '%':
								sb.Append(ch);
								break;
							case 's':	// Datum ohne Zeit
								sb.Append(dr.GetDateTime(0).ToShortDateString());
								break;
							case 't':	// Zeit ohne Datum
								sb.Append(dr.GetDateTime(0).ToShortTimeString());
								break;
							case 'e':	// Ende
								if (!dr.IsDBNull(1))
									sb.Append(dr.GetDateTime(1).ToShortDateString());
								break;
							case 'f':	// Frist
								if (!dr.IsDBNull(2))
									sb.Append(dr.GetDateTime(2).ToShortDateString());
								break;
							case 'k':	// Korrespondenznr
								if (!dr.IsDBNull(3))
									sb.Append(dr.GetInt64(3).ToString());
								break;
							case 'b':	// Bemerkung
								if (!dr.IsDBNull(4))
									sb.Append(dr.GetString(4).ToString());
								break;
							case 'a':	// Empfänger
								sb.Append(!dr.IsDBNull(5) ? dr.GetInt32(5).ToString() : "0");
								break;
							case 'r':	// Rechnung
								sb.Append(MoneyFormat(dr.GetValue(6)));
								break;
							case 'z':	// ... gezahlt
								sb.Append(MoneyFormat(dr.GetValue(7)));
								break;
							case 'u':	// Username
								if (!dr.IsDBNull(8))
									sb.Append(dr.GetString(8));
								break;
							case 'd':   // GBVorgang.#Dokument
								// Appending DBNull adds an empty string, because DBNull.ToString()
								// is empty.
								sb.Append(dr["#Dokument"]);
								break;
							default:
								throw new Exception(String.Format(ml.ml_string(2674, "unbekanntes Format %{0}"), ch));
						}
						fSymbol = false;
					} // if (fSymbol)
					else if (ch != '%')
						sb.Append(ch);
					else
						fSymbol = true;
				} // foreach
			}
			return sb.ToString();
		}

		/// <summary>
		/// Sets the end date of every open event of the type named in parameter 0, matched with the
		/// same job and address logic as VorgangsDaten. Parameter 2 is the end date and parameter 3
		/// a new remark. The statements are queued with execute true, and nothing is queued in
		/// preview.
		/// </summary>
		private static string VorgangSchliessen(ObjektSymbol s)
		{
			int auftragId = 0;
			int adresseId = 0;
			if (s.Schrift.Auftrag.ID > 0) // derzeit Auftragssymbol verfügbar
			{
				auftragId = s.Schrift.Auftrag.ID;
				if (s.ParameterDefined(1)) // Adresse
					adresseId = (int)s.GetParameter(1);
			}
			else
			{
				adresseId = s.Schrift.Adresse.ID;
				if (s.ParameterDefined(1)) // Auftrag
					auftragId = (int)s.GetParameter(1);
			}
			DateTime datum = s.ParameterDefined(2) ? (DateTime)s.GetParameter(2) : s.Schrift.Datum;
			if (s.Schrift.Voransicht)
				return string.Empty;

			StringBuilder sbCmd = new StringBuilder(150);
			// Only events whose end is still empty are candidates, and the optional job and
			// address filters add "?" markers in the order the parameters are added.
			sbCmd.Append("select GBVorgang.ID from GBVorgang join GBVorgangsart on GBVorgang.#Vorgangsart=GBVorgangsart.id where Ende is null and GBVorgangsart.Kurzname=?");
			if (auftragId > 0)
				sbCmd.Append(" and GBVorgang.#Auftrag=?");
			if (adresseId > 0)
				sbCmd.Append(" and GBVorgang.#Adresse=?");
			using (DataTable t = new DataTable())
			{
				using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sbCmd.ToString()))
				{
					OleDbCommand cmd = da.SelectCommand;
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0)));
					if (auftragId > 0)
						cmd.Parameters.Add(GBDB.Instance.CreateParameter(auftragId));
					if (adresseId > 0)
						cmd.Parameters.Add(GBDB.Instance.CreateParameter(adresseId));
					da.Fill(t);
				}
				// Finding no event only shows an information box; the document carries on and the
				// symbol prints nothing.
				if (t.Rows.Count == 0)
					MessageBox.Show(String.Format(ml.ml_string(2675, "kein Vorgang der Art {0} zum Schließen gefunden"), s.GetParameter(0)), s.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
				foreach (DataRow dr in t.Rows)
				{
					Vorgang v = new Vorgang((int)dr[0]);
					// Event types 2 to 9 abort the document instead of being closed.
					if (v.VorgangsartId > 1 && v.VorgangsartId < 10)
					    throw new Exception(ml.ml_string(4283, @"Rechnungsvorgänge können nicht über \Vorgangschließen geschlossen werden"));
                    // CheckEnde is turned off before Ende is assigned.
                    v.CheckEnde = false;
					v.Ende = datum;
					if (s.ParameterDefined(3)) 
						v.Bemerkung = (string)s.GetParameter(3);
					// The document's job is passed so its vorgangsql template runs after each
					// closed event is saved.
					s.Schrift.StmtList.Add(new VorgangStatement(v, true, s.Schrift.Auftrag));
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Prints the deadline defined on the event type with the given short name; an unknown type
		/// or a null parameter gives an empty string.
		/// </summary>
		private string VorgangsFrist(ObjektSymbol s)
		{
			OleDbCommand cmd = GBDB.Instance.CreateCommand("SELECT Frist FROM GBVorgangsart WHERE Kurzname = ?");
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(s.GetParameter(0) ?? string.Empty));
			object result = cmd.ExecuteScalar();
			if (result != null)
				return result.ToString();
			return string.Empty;
		}
		#endregion
		#endregion

		#region Flurstücks-Sachen

		/// <summary>
		/// Parcel rows of this job, shared by all parcel symbols. The three fields below record the
		/// parameters the rows were loaded with.
		/// </summary>
		protected DataSet flurstücksdaten;
		protected bool flurstücksdaten_alle;
		protected string[] flurstücksdaten_info;
		protected bool flurstücksdaten_ohneadresse;

		/// <summary>
		/// Lists county, district or state names of the job's parcels for parameter "k", "b" or
		/// "l". It builds a throwaway symbol named after the column and runs FlurstücksListe with
		/// "; " as its only argument, so all parcel rows are considered.
		/// </summary>
		public string FlurstücksRegionListe(ObjektSymbol s)
		{
			string objektName = "";

			switch (s.GetParameter(0).ToString().ToLower() /*Auswahl*/)
			{
				case "k":
					objektName = "kreisname";
					break;
				case "b":
					objektName = "bezirkname";
					break;
				case "l":
					objektName = "landname";
					break;
			}
			// inneres ObjektSymbol für den Aufruf von FlurstücksListe(ObjektSymbol)
			ObjektSymbol innerFlurstücksListeObjektSymbol = new ObjektSymbol(objektName, 
				new ResultFunktion(FlurstücksListe), 
				new[]
				               	{
				               		ParamTypen.Alphanum,
				               		ParamTypen.Alphanum,
				               		ParamTypen.Alphanum,
				               		ParamTypen.Alphanum
				               	});
			return innerFlurstücksListeObjektSymbol.Result(new string[] {"; "});
		}

		private bool IsOhneAdresse(string parameter)
		{
			// Only "n" or "N" selects rows without an address; any other text does not.
			return ((parameter == "n") || (parameter == "N"));
		}

		/// <summary>
		/// bei allen nacheinander aufgerufenen Gemarkungssymbolen nur beim ersten Symbol laden
		/// </summary>
		/// <param name="alle"></param>
		/// <param name="ohneAdresse"></param>
		private void RefreshFlurstücksdaten(ObjektSymbol s, bool alle, bool ohneAdresse)
		{
			int parameternr = s.Name.ToLower() == "gemarkschlüssel" ? 4 : 3;
			string parameter;
		    if (!s.ParameterDefined(parameternr))
		        parameter = "";
		    else parameter = (string)s.GetParameter(parameternr) ?? "";
		    // Spaces are removed and the text split on commas. "A, B" becomes ["A","B"], and an
		    // empty text becomes one empty entry, which adds no filter.
		    string[] optionalFlurinfo = parameter.Replace(" ",string.Empty).Split(',');
			if (flurstücksdaten == null || (flurstücksdaten_alle != alle) || (flurstücksdaten_info != optionalFlurinfo) || (flurstücksdaten_ohneadresse != ohneAdresse))
			{
				StringBuilder sbCommand = new StringBuilder();

				// {0} is replaced by the firm-or-person expression that becomes the
				// flurstücksadresse column. The address type comes from addresses linked to the
				// parcel's job or to its main job.
				sbCommand.Append(string.Format(@"
	select gbgemarkung.schlüssel gemarkschlüssel,
		gbgemarkung.name gemarkung, GBGemarkungsGemeinde.Name gemeindename,
		GBGemarkungsKreis.Name kreisname, GBGemarkungsBezirk.Name bezirkname, GBGemarkungsLand.Name landname,
		gbauftraggemarkung.flur, gbauftraggemarkung.flurstück, gbauftraggemarkung.#flurstücksinfo,
    [Buchfläche]
    ,[Flurstückslage]
    ,gbauftraggemarkung.Rechtswert as RechtswertFlst
    ,gbauftraggemarkung.Hochwert as HochwertFlst
    ,[BaulastNr]
    ,[Nutzungsart]
    ,[Buchungsblattkennzeichen], Buchungsnr, Grundbuchblatt,
	{0}
	flurstücksadresse, gbadresse.id as _Adresse,gbadresstyp.Kurzname AS AdresstypKurzname
	from gbauftraggemarkung
	JOIN GBGemarkungsLinks on GBGemarkungsLinks.#gemarkung=gbauftraggemarkung.#gemarkung
	left Join GBGemarkung ON GBGemarkung.ID =GBGemarkungsLinks.#Gemarkung
	left Join GBGemarkungsLand ON GBGemarkungsLand.ID =GBGemarkungsLinks.#GemarkungsLand
	left Join GBGemarkungsBezirk ON GBGemarkungsBezirk.ID =GBGemarkungsLinks.#GemarkungsBezirk
	left Join GBGemarkungsKreis ON GBGemarkungsKreis.ID =GBGemarkungsLinks.#GemarkungsKreis
	left Join GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID =GBGemarkungsLinks.#GemarkungsGemeinde
	left join gbauftrag on gbauftrag.ID = gbauftraggemarkung.#Auftrag
	left join gbauftragadresse on (gbauftragadresse.#auftrag = gbauftrag.#auftrag#hauptauftrag or gbauftragadresse.#auftrag = gbauftraggemarkung.#auftrag) AND gbauftraggemarkung.#adresse=gbauftragadresse.#adresse
	left join gbadresstyp on gbauftragadresse.#adresstyp=gbadresstyp.ID
	left join gbadresse on gbadresse.id=gbauftraggemarkung.#adresse
	left join gbflurstücksinfo on gbflurstücksinfo.id = gbauftraggemarkung.#flurstücksinfo
	where gbauftraggemarkung.#auftrag=?", new AdressDataManager().FirmaOderPerson));
				if (optionalFlurinfo.Length > 0)
				{
                    var attributes = new List<string>();
				    string sqlAttributes;

				    // "-1" selects parcels without an info entry; other entries match the info
				    // short name with LIKE, so "%" and "_" in them act as wildcards.
				    foreach (var info in optionalFlurinfo)
					    if (info == "-1")
							attributes.Add("gbauftraggemarkung.#flurstücksinfo IS NULL");
						else if (!string.IsNullOrEmpty(info))
							attributes.Add("gbflurstücksinfo.Kurzname like '" + info.Replace("'", "''") + "'");

                    sqlAttributes = string.Join(" or ", attributes.ToArray());
				    if (!string.IsNullOrEmpty(sqlAttributes))
				        sbCommand.Append(" and(" + sqlAttributes + ")");
				}
				if (!alle)
				{
					// In address mode only unassigned parcels and those of the document's address
					// are loaded; the second "?" takes that address ID.
					sbCommand.Append(" and (gbauftraggemarkung.#adresse is null or gbauftraggemarkung.#adresse=?)");
				}
				// The sort by key, Flur and Flurstück is what lets FlurstücksListe merge
				// neighbouring rows.
				sbCommand.Append(" order by gbgemarkung.schlüssel, gbauftraggemarkung.flur, gbauftraggemarkung.flurstück");

				OleDbCommand cmd = GBDB.Instance.CreateCommand(sbCommand.ToString());
				cmd.Parameters.AddWithValue("", ID);
				if (!alle)
				{
					cmd.Parameters.AddWithValue("", s.Schrift.Adresse.ID);
				}
				// The parameters are recorded together with the new DataSet, so the next call can
				// compare them.
				flurstücksdaten = new DataSet();
				flurstücksdaten_alle = alle;
				flurstücksdaten_info = optionalFlurinfo;
				flurstücksdaten_ohneadresse = ohneAdresse;
				using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
				{
					adapter.Fill(flurstücksdaten);
				}
			}
		}

		/// <summary>
		/// Joins one column of the parcel rows into a text, with the column taken from the symbol
		/// name. Parameter 0 is the separator (default "; "), parameter 1 the address mode ("n"
		/// keeps only parcels without address), parameter 2 an address type short name, and
		/// parameter 3 "J" for shortened keys on gemarkschlüssel.
		/// </summary>
		public string FlurstücksListe(ObjektSymbol s)
		{
			// An undefined parameter 1 means all parcels regardless of address.
			bool alle = (!s.ParameterDefined(1) || s.Schrift == null);
			bool ohneAdresse = !alle && IsOhneAdresse((string)s.GetParameter(1));
			RefreshFlurstücksdaten(s, alle, ohneAdresse);
			StringBuilder result = new StringBuilder();
			string trenntext = s.ParameterDefined(0) ? (string)s.GetParameter(0) : "; ";
			string adresse = s.ParameterDefined(2) ? (string)s.GetParameter(2) : "";
			// Becomes true when at least one loaded parcel belongs to the document's address; only
			// then does the address mode filter rows below.
			bool nurEigeneDaten = !alle ? (flurstücksdaten.Tables[0].Select("_Adresse = " + s.Schrift.Adresse.ID) != null && flurstücksdaten.Tables[0].Select("_Adresse = " + s.Schrift.Adresse.ID).Length > 0) : false;

            var name = s.Name.ToLower();
            // English symbol names are translated to the German column names before use.
            if (Dictionary.TryGetKey(Objekt.enTranslation, name, out string extranslation))
			    name = extranslation ;
			bool gemarkschlüsselOhneSchrägstrich = (name == "gemarkschlüssel") && s.ParameterDefined(3) && s.GetParameter(3).ToString().ToUpper() == "J";
		    // The gemeinde symbol reads the gemeindename column; every other symbol reads the
		    // column of its own name.
		    var spaltenName = name == "gemeinde" ? "gemeindename" : name; //Name der SQL-Spalte wenn "gemeindename" ansonsten Parametername

			DataRow drold = null;
			foreach (DataRow row in flurstücksdaten.Tables[0].Rows)
			{
				// When the address owns parcels, "n" keeps only rows without address and any other
				// mode keeps only rows with one; otherwise every row passes.
				if ((nurEigeneDaten && ((ohneAdresse && (row["_Adresse"] is DBNull)) || (!ohneAdresse && !(row["_Adresse"] is DBNull)))) || (!nurEigeneDaten))
				{
					if (string.IsNullOrEmpty(adresse) || adresse.Equals(row["AdresstypKurzname"]))
					{
						// A row is printed when its value differs from the previous printed row,
						// or when the Gemarkung differs (for flurstück also the Flur). Rows (G1,
						// Flur 1, 5), (G1, Flur 1, 6), (G1, Flur 2, 6) give "5, 6; 6". The first
						// join uses ", " because Gemarkung and Flur are the same; the second uses
						// the separator because the Flur changed.
						bool samebezirkeländerflst = (drold != null) && drold[spaltenName].Equals(row[spaltenName]);
						bool same = (drold != null) && drold["Gemarkung"].Equals(row["Gemarkung"]) && (name != "flurstück" || drold["Flur"].Equals(row["Flur"]));

						if (!samebezirkeländerflst || !same && name != "gemeindename")
						{
							string text = row[spaltenName].ToString();
							if (text != string.Empty)
							{
								if (result.Length > 0)
								{
									// A leading "***" is stripped from the separator and forces it
									// even inside the same Flur, so "***; " prints "; " where ", "
									// would appear.
									string vTrenntext = GetTrenner(trenntext); //Leerzeichen davor wenn Parameter "***" am Anfang
									if (same && (name == "flurstück") && !IsForceTrenner(trenntext)) //"***" am Anfang ereugt <br><space>
										vTrenntext = ", ";
									result.Append(vTrenntext);
								}
								// The Gemarkung name is cut at its first '#' unless '#' is the
								// first character: "Nord#2" prints "Nord".
								if (name == "gemarkung" && text.IndexOf("#") > 0)
								{
									text = text.Substring(0, text.IndexOf("#"));
								}
								if (name == "gemarkschlüssel" && gemarkschlüsselOhneSchrägstrich)
								{
								    // With parameter 3 "J" the first two characters of the key are
								    // dropped: "051234" prints "1234".
								    text = text.Substring(2,text.Length - 2); //erste 2 Stellen des Gemarkungsschlüsselses entfernen
								}
								result.Append(text);
							}
							// The previous row advances even when its text was empty, so the next
							// comparison uses this row.
							drold = row;
						}
					}
				}
			}
			return result.ToString();
		}

        /// <summary>
        /// die "***" bzw. das " ***" wird ggf. entfernt
        /// </summary>
        /// <param name="trenntext"></param>
        private string GetTrenner(string trenntext)
        {
            // Removes the three leading '*' characters when present and returns the rest of the
            // separator.
            return IsForceTrenner(trenntext) ? trenntext.Substring(3) : trenntext;
        }

        /// <summary>
        /// true = "***" am Anfang des Parametertextes
        /// </summary>
        private bool IsForceTrenner(string trenntext)
        {
		    return trenntext.StartsWith("***");
	    }

		#endregion

		#region ExecuteCommands

		/// <summary>
		/// Lists the sections of this job and its related jobs from
		/// GetAuftragIdAndAbschnittIDsAsCsv. Schätzwert is the section's Nebenkosten (0 when NULL)
		/// plus the sum of Stundensatz × Dauer over its estimates. The untitled NULL column holds a
		/// position in the result.
		/// </summary>
		public OleDbCommand Abschnittstabelle(string[] Parameter)
		{
            string ids = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(ID);
            string cmd = @"
select
	Abschnittname, Festpreis, null, cast(isnull(Nebenkosten,0)+sum(GBSchätzung.Stundensatz*GBSchätzung.Dauer) as money) Schätzwert ,
	Abschnitt
from GBAuftrag
left join GBSchätzung on GBSchätzung.#Auftrag=GBAuftrag.ID
where Abschnitt is not null and GBAuftrag.ID in (" + ids + @")
group by Abschnittname, Festpreis, Nebenkosten,Abschnitt
order by Abschnitt ";

            return GBDB.Instance.CreateCommand(cmd);
		}

		public OleDbCommand Vorgangstabelle(string[] Parameter)
		{
			string cmdGetBuchungssummeUndGezahltes;
			// Users whose rights include Keine_Geldbeträge get a one-row subquery of NULLs, so the
			// amount columns print empty.
			if (!GEObüroMain.meineRechte.Keine_Geldbeträge)
				cmdGetBuchungssummeUndGezahltes = "select #rechnung, sum(case when #Buchungsart between 0 and 200 then betrag else 0 end) Summe, sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt from gbbuchung group by #rechnung";
			else
				cmdGetBuchungssummeUndGezahltes = "select null #rechnung, null Summe, null gezahlt"; //Muss null zurueckgeben, sonst stürzt das Programm über den join der Abfrage unten ab

			// The address name expression puts a CR LF between its parts.
			string cmdAdresse = string.Format(new AdressDataManager().AdressName, "char(13)+char(10)+");

			// Uhrzeit pads hour and minute to two digits, so 9:05 prints "09:05".
			string sqlCommand = @"
select case when GBVorgang.#Dokument is null then 'n' else 'j' end Dokument,
	GBVorgang.Datum, GBVorgang.Frist, GBVorgang.Ende,
	" + SqlVorgangsStatus.GetColumnQuery("GBVorgang", true) + @",
	GBVorgangsart.Kurzname+' '+GBVorgangsart.Name,
	GBVorgang.Korrespondenznr,
	isnull(GBAdresse.Kurzname+' ','')+" + cmdAdresse + @" Adressat,
	a.Betrag, a.Bezahlt, GBVorgang.Bemerkung, a.Buchungszeichen,
	GBVorgangsart.Kurzname, GBVorgangsart.Name, GBAdresse.Kurzname,
	" + cmdAdresse + @",
	" + new AdressDataManager().FirmaOderPerson + @" as Name1,
	GBBenutzer.Kurzname bearbeiter, GBAdresse.ID, Abschnittname Abschnitt,
	case when datepart (HH,GBVorgang.Datum) < 10 then '0' + convert(varchar,datepart (HH,GBVorgang.Datum))
	else convert(varchar,datepart (HH,GBVorgang.Datum)) end
	+ ':' +
	case when datepart (mi,GBVorgang.Datum) < 10 then '0' + convert(varchar,datepart (MI,GBVorgang.Datum))
	else convert(varchar,datepart (MI,GBVorgang.Datum)) end Uhrzeit,
	geplant
from GBVorgang
join GBVorgangsart on GBVorgang.#Vorgangsart=GBVorgangsart.ID
left join GBAdresse on GBVorgang.#Adresse=GBAdresse.ID
left join (
	select #vorgang, convert (money, t.Summe) Betrag,
		convert (money, t.gezahlt) Bezahlt ,
		Buchungszeichen
	from GBRechnung
	join (" + cmdGetBuchungssummeUndGezahltes + @") t on GBRechnung.id=t.#rechnung
) a on GBVorgang.ID=a.#Vorgang
join GBAuftrag on #auftrag=GBAuftrag.id
left join GBBenutzer on GBBenutzer.id=#Benutzer#Bearbeiter";

			// The event type short name is the filter column and the table is sorted by date, then
			// correspondence number.
			return CreateCommand( sqlCommand, ID, Parameter,"GBVorgangsart.Kurzname", "datum, GBVorgang.Korrespondenznr" );
		}

		public OleDbCommand Bemerkungstabelle(string[] Parameter)
		{
			// Remarks of the job with user and type; type short name is the filter column, date
			// the sort.
			return CreateCommand("select gbbemerkung.Datum, gbbemerkung.Bemerkung, gbbenutzer.name Benutzer, gbbemerkungsart.name Art, gbbemerkungsart.Kurzname, gbbemerkungsart.Kurzname+' '+gbbemerkungsart.name, Abschnittname Abschnitt from gbbemerkung join gbbemerkungsart on gbbemerkung.#bemerkungsart = gbbemerkungsart.id left join gbbenutzer on gbbemerkung.#benutzer#bearbeiter=gbbenutzer.id join gbauftrag on #auftrag=gbauftrag.id", ID, Parameter,"gbbemerkungsart.kurzname","datum");
		}

		public OleDbCommand Termintabelle(string[] Parameter)
		{
			AdressDataManager adressDataManager = new AdressDataManager();
			// The placeholder is removed from the address name expression so it can be used inside
			// the subqueries below.
			string adressName = adressDataManager.AdressName.Replace("{0}", "");
			string cmdRessourcen = RessourceHelper.GetRessourceSelect(false, false);

			// CONVERT style 108 truncated to five characters gives hh:mi, and style 120 truncated
			// to sixteen gives date and time to the minute. FOR XML PATH('') joins each
			// appointment's resource names, one per line.
			string cmd = "select gbtermin.Betreff,gbtermin.Beschreibung,gbterminart.kurzname,gbterminart.name ,gbtermin.Datum_von,CONVERT(VARCHAR(5),gbtermin.Datum_von,108) AS Start, gbtermin.Datum_bis,CONVERT(VARCHAR(5),gbtermin.Datum_bis,108) as Ende, gbtermin.Ort,"
				+ "MitarbeiterErstelltName.MitarbeiterErstelltName ,CONVERT(VARCHAR(16),gbtermin.erzeugt,120),"
				+ "MitarbeiterGeändertName.MitarbeiterGeändertName ,CONVERT(VARCHAR(16),gbtermin.geändert,120),"
				+ "Convert(varchar, gbtermin.progress) +' %', Ressourcen.Ressourcen "
				+ "from gbtermin "
				+ "left join gbterminart on gbterminart.id = gbtermin.#Terminart "
				+ "left join gbmitarbeiter as geändert_von on geändert_von.id = gbtermin.#Mitarbeiter#geändert_von "
				+ "left join gbmitarbeiter on gbmitarbeiter.id =gbtermin.#Mitarbeiter#erzeugt_von "
				+ "left join (select id," + adressName + " as MitarbeiterErstelltName from GBAdresse) as MitarbeiterErstelltName on MitarbeiterErstelltName.ID = gbmitarbeiter.#Adresse "
				+ "left join (select id," + adressName + " as MitarbeiterGeändertName from GBAdresse) as MitarbeiterGeändertName on MitarbeiterGeändertName.ID = geändert_von.#Adresse "
				+ "left join (select gbtermin.ID, ( SELECT ressource.name + char(10)  FROM (" + cmdRessourcen + ") as ressource   "
				+ "left join gbterminressource on gbtermin.id = gbterminressource.#termin   "
				+ "WHERE gbterminressource.#ressource = ressource.ID   "
				+ "ORDER BY ID   "
				+ "FOR XML PATH('') ) AS Ressourcen from GBTermin group by gbtermin.id) as Ressourcen on Ressourcen.ID = GBTermin.ID ";

			return CreateCommand(cmd, ID, Parameter, "", "Datum_von");
		}

		public OleDbCommand Nebenkostentabelle(string[] Parameter)
		{
			// Additional costs with type, billing type, group and linked item data; the trailing
			// arguments pass "GBNebenkosten." to CreateCommand.
			return CreateCommand("select GBAuftrag.Abschnittname, GBNebenkosten.Datum, GBNebenkostenart.Kurzname+' '+GBNebenkostenart.Name, GBNebenkosten.Text, GBNebenkosten.Anzahl, GBNebenkosten.Betrag, GBAbrechnungsart.Name AS Abrechnungsart,GBNebenkostenart.Kurzname,GBNebenkostenart.Name, gbnebenkostengruppe.Name AS Gruppe, gbnebenkostenart.Preis As Einzelpreis, GBRechnungsdaten.Ansatznr as Ansatznummer, isnull(GBRechnungsdaten.Ansatzname,'') as Ansatzname, isnull(GBArtikelstamm.Kurzname,'') as Leistung_Kurzname, isnull(GBArtikelstamm.Name,'') as Leistung_Name, isnull(GBArtikelstamm.Paragraph,'') as Leistung_Paragraph from GBNebenkosten join GBNebenkostenart on GBNebenkosten.#Nebenkostenart=GBNebenkostenart.ID join GBAuftrag on GBNebenkosten.#Auftrag=GBAuftrag.ID join GBAbrechnungsart on GBNebenkosten.#Abrechnungsart=GBAbrechnungsart.ID left outer join GBNebenkostengruppe on gbNebenkostenart.#nebenkostengruppe=gbnebenkostengruppe.id left join GBRechnungsdatenArtikelstamm on GBNebenkosten._RechnungsdatenArtikelstamm = GBRechnungsdatenArtikelstamm.ID left join GBRechnungsdaten on GBRechnungsdatenArtikelstamm.#Rechnungsdaten = GBRechnungsdaten.ID left join GBArtikelstamm on GBRechnungsdatenArtikelstamm.#Artikelstamm = GBArtikelstamm.ID ",
				ID, Parameter, "GBNebenkostenart.kurzname", "datum", false, false, "GBNebenkosten.");
		}

		public OleDbCommand Stundentabelle(string[] Parameter)
		{
		    var adressDataManager = new AdressDataManager();

		    // Bis adds (Ist duration + pause) × 60 minutes to the start when the Ist duration is
		    // positive: start 08:00, 2.5 and 0.5 give 180 minutes, i.e. 11:00. The staff group is
		    // the "bill as" group when set, otherwise the member's own group.
		    string cmd = @"
select
	GBTagezeile.Datum,
	GBMitarbeiter.Name+' '+" + adressDataManager.Person + @",
	GBTagezeile.Soll#Dauer AS Stunden,
	GBAuftrag.Abschnittname AS Abschnitt,
	GBTätigkeitsart.Kurzname+' '+GBTätigkeitsart.Name,
	GBTagezeile.Bemerkung,
	GBMitarbeiter.Name,
	" + adressDataManager.FirmaOderPerson + @" as Name1 ,
	GBTätigkeitsart.Kurzname,
	GBTätigkeitsart.Name,
	GBTagezeile._Ist#Dauer as MA_Stunden,
	GBRechnungsdaten.Ansatznr as Ansatznummer,
	isnull(GBRechnungsdaten.Ansatzname,'') as Ansatzname,
	isnull(GBArtikelstamm.Kurzname,'') as Leistung_Kurzname,
	isnull(GBArtikelstamm.Name,'') as Leistung_Name,
	isnull(GBArtikelstamm.Paragraph,'') as Leistung_Paragraph,
	GBMitarbeitergruppe.Name as abrechnen_als,
	CONVERT(VARCHAR(5),GBTagezeile.Start_Uhrzeit, 108) AS Von,
	CONVERT(VARCHAR(5), dateadd(minute, case when GBTagezeile._Ist#Dauer > 0 then (GBTagezeile._Ist#Dauer + coalesce(GBTagezeile.Pause,0)) * 60 else coalesce(GBTagezeile.Pause,0) end, GBTagezeile.Start_Uhrzeit), 108) as Bis,
	GBTagezeile.Pause,
	GBMitarbeiter.Name AS Mitarbeiter_Kurzname,
	" + adressDataManager.FirmaOderPerson + @" AS Mitarbeiter_Name1,
	GBAuftrag.Abschnitt AS Abschnittsnummer
from GBTagezeile
join GBAuftrag on GBTagezeile.#Auftrag = GBAuftrag.ID
join GBMitarbeiter on GBTagezeile.#Mitarbeiter = GBMitarbeiter.ID
join GBMitarbeitergruppe on isnull(#Mitarbeitergruppe#abrechnen_als, #Mitarbeitergruppe)=GBMitarbeitergruppe.ID
join GBTätigkeitsart on GBTagezeile.#Tätigkeitsart = GBTätigkeitsart.ID
join GBAdresse on GBAdresse.id = GBMitarbeiter.#Adresse
left join GBRechnungsdatenArtikelstamm on GBTagezeile._RechnungsdatenArtikelstamm = GBRechnungsdatenArtikelstamm.ID
left join GBRechnungsdaten on GBRechnungsdatenArtikelstamm.#Rechnungsdaten = GBRechnungsdaten.ID
left join GBArtikelstamm on GBRechnungsdatenArtikelstamm.#Artikelstamm = GBArtikelstamm.ID
";
			return CreateCommand(cmd, ID, Parameter, "GBTätigkeitsart.kurzname", "GBTagezeile.datum", false, false, "GBTagezeile.");
		}

		public OleDbCommand Flurstücktabelle(string[] Parameter)
		{
		    var adressDAL = new AdressDataManager();
        
		    // {0} is the address name with CR LF between its parts and {1} the firm-or-person
		    // expression; DISTINCT drops rows duplicated by the joins.
		    string cmd = string.Format(@"
select distinct 
	GBGemarkung.Name Gemarkung,
	GBGemarkung.Schlüssel,
	Flur,
	Flurstück,
	isnull(GBAdresse.Kurzname+char(13)+char(10),'') + {0} AdressemitKurzname,
	GBAdresse.Kurzname, {0} as Adresse,{1} as Name1,
	GBGemarkungsGemeinde.Name GemeindeName,
	GBAdresse.ID, Abschnittname, GBFlurstücksinfo.Kurzname as FlurstückinfoKurz ,GBFlurstücksinfo.Name as FlurstücksinfoLang, 
	GBGemarkungsKreis.Name KreisName, GBGemarkungsBezirk.Name BezirkName, GBGemarkungsLand.Name LandName
	,[Buchfläche]
  ,cast([Flurstückslage] as varchar(max)) as [Flurstückslage]
  ,cast([Buchungsblattkennzeichen] as varchar(max)) as [Buchungsblattkennzeichen]
  ,GBAuftragGemarkung.[Rechtswert]
  ,GBAuftragGemarkung.[Hochwert]
  ,cast([BaulastNr] as varchar(max)) as [BaulastNr]
  ,cast([Nutzungsart] as varchar(max)) as [Nutzungsart]
	, Grundbuchblatt
	, Buchungsnr
from GBAuftragGemarkung 
join GBAuftrag on GBAuftrag.ID=GBAuftragGemarkung.#Auftrag 
JOIN GBGemarkungsLinks on GBGemarkungsLinks.#gemarkung=gbauftraggemarkung.#gemarkung
left Join GBGemarkung ON GBGemarkung.ID =GBGemarkungsLinks.#Gemarkung
left Join GBGemarkungsLand ON GBGemarkungsLand.ID =GBGemarkungsLinks.#GemarkungsLand
left Join GBGemarkungsBezirk ON GBGemarkungsBezirk.ID =GBGemarkungsLinks.#GemarkungsBezirk
left Join GBGemarkungsKreis ON GBGemarkungsKreis.ID =GBGemarkungsLinks.#GemarkungsKreis
left Join GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID =GBGemarkungsLinks.#GemarkungsGemeinde
left join GBAdresse on GBAdresse.ID=GBAuftragGemarkung.#Adresse 
left join GBFlurstücksinfo on GBFlurstücksinfo.ID = GBAuftragGemarkung.#Flurstücksinfo ",
                string.Format(adressDAL.AdressName, "char(13)+char(10)+")
                , adressDAL.FirmaOderPerson);
		    // A non-empty Parameter[1] (address type) adds the joins needed to filter by address
		    // type.
		    if (Parameter[1] != string.Empty)
                cmd += @"
join GBAuftragAdresse on GBAuftragAdresse.#Adresse=GBAuftragGemarkung.#Adresse 
join GBAdresstyp on GBAuftragAdresse.#Adresstyp=GBAdresstyp.ID ";

			string auftragid = ID.ToString();
            // "J" in Parameter[2] widens the list to this job and its sections; the value is
            // cleared after being applied here.
            if (Parameter[2].ToUpper() == "J")
			{ 		//Informationen zum Hauptauftrag mit allen zugehörigen Abschnitten
                auftragid = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(ID);
				Parameter[2] = string.Empty;
			}
            cmd += $"where GBAuftragGemarkung.#Auftrag in ({auftragid}) ";
			// Parameter[3] filters by parcel info short name with LIKE after quotes are doubled,
			// and is cleared afterwards.
			if (Parameter[3] != string.Empty)
			{	//Flurstücksinfo Kurzname gefiltert
                string flurstücksinfo = Parameter[3].Replace("'", "''");
                cmd += $" and gbflurstücksinfo.Kurzname like '{flurstücksinfo}' ";
			    Parameter[3] = string.Empty;
            }
			// A section looks up addresses on its main job's family, a main job on its own.
			// CreateCommand then receives only the address type, placed at index 3, filtered on
			// GBAdresstyp.Kurzname.
			if (Parameter[1] != string.Empty)
            {
                //jetzt nach den Adressen des Hauptauftrages suchen
                string abschnitts = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(dr.IsNull("Abschnitt")? ID : (int)dr["#Auftrag#Hauptauftrag"]);

                cmd += $" and GBAuftragAdresse.#Auftrag in ({abschnitts}) "; // Hauptauftrag #Auftrag
				return CreateCommand(cmd, ID, new[] {null, null, null, Parameter[1], null}, "GBAdresstyp.Kurzname", "Gemarkung");
			}
			return CreateCommand(cmd, ID, Parameter, "", "Gemarkung");
		}

		/// <summary>
		/// File movement history of the job. Parameter[3] may limit the rows to the newest n.
		/// </summary>
		public OleDbCommand Aktenwanderungstabelle(string[] Parameter)
		{
			string sortierung = "Datum";
			string topExpression = string.Empty;
			if (Parameter[3] != string.Empty)
			{  //nur x Ausgaben
				// Convert.ToInt32 throws for a non-numeric count, and the "top" only returns the
				// newest rows because the sort is switched to descending.
				topExpression = "top " + Convert.ToInt32(Parameter[3]) + " ";
				//da mit "top" der Datensatzanfang gesetzt wird muss die Sortierreihenfolge umgedreht werden
				//soll Datum zuletzt heißen "desc" angefügt werden -> es wird das neuste Datum angezeigt
				sortierung += " desc"; //absteigend
				Parameter[3] = string.Empty;//auf leer setzen, damit dies in where Klausel nicht berücksichtigt wir
			}

			string cmd = "select " + topExpression 
                        + "GBLagerort.Name Lagerort, GBBenutzer.Name Benutzer, GBLagerortHistorie.Datum, GBLagerortHistorie.Bemerkung, GBAuftrag.Abschnittname Abschnitt"
                        + " from GBLagerortHistorie left join GBBenutzer on GBLagerortHistorie.#Benutzer=GBBenutzer.id"
                        + " join GBLagerort on GBLagerortHistorie.#Lagerort=GBLagerort.id"
                        + " join GBAuftrag on #Auftrag=GBAuftrag.id ";
			return CreateCommand(cmd, ID, Parameter ,"",sortierung );
		}
		#endregion
    }


	#endregion
}
