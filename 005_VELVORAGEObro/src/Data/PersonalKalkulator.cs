/*
 * Computes per-employee time evaluations for a date range. GetMitarbeiterSqlStatement builds the
 * employee query, whose zero columns are later filled in. FillMitarbeiterAuswertung loads day
 * lines and day headers once for all employees, then handles each employee row in turn: setVonBis
 * narrows the range, hours are summed by activity type, getAnzahl counts target hours and missing
 * or extra sheets, and allowances are summed. CalcZuschussStunden separately splits working lines
 * into night and Sunday/holiday hours using the NachtarbeitsZone windows from CreateZonenList.
 * Settings are read from GEObüroMain.GBEinstellungen, and the employee table passed in must carry
 * the columns of the employee query.
 */
using System;
using System.Collections;

using System.Data;
using System.Globalization;

using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Data.OleDb;
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Zusammenfassung für PersonalKalkulator.
	/// </summary>
	public class PersonalKalkulator : IPersonalKalkulator
	{
        /// <summary>
        /// nur1Mit is an SQL fragment starting with "and", appended as-is. Only when it is empty
        /// does the company filter from the main form's combo box apply.
        /// </summary>
        public String GetMitarbeiterSqlStatement(string nur1Mit, DateTime startDatum, DateTime endeDatum)
		{
			if(nur1Mit==string.Empty)
			{
				int firma=-1;

				if(GEObüroMain.gbform.FirmaFilterCombobox!=null)
				{
					firma=(int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
				}

				// Any negative company id, including the initial -1, leaves the query unrestricted
				// by company.
				if(firma>=0)
				{
					nur1Mit=" and #Firma="+firma.ToString();
				}
			}
			
			// Dates are put into the SQL as yyyyMMdd HH:mm:ss text, whatever the culture. An employee
			// is included if not blocked before the start, joined before the end, and not left
			// before the start.
			String sql=@"
select
	ID,
	ID #Mitarbeiter,
	Name  _SortName,
	PersonalNr,
	#Mitarbeitergruppe,
	SollStd_Mo _Mo, SollStd_Di _Di, SollStd_Mi _Mi, SollStd_Do _Do, SollStd_Fr _Fr, SollStd_Sa _Sa, SollStd_So _So,
	0 fehlende_Zettel,
	0 zusätzliche_Zettel,
	0.0e1 Außen,
	0.0e1 Innen,
	0.0e1 Verwaltung,
	0.0e1 Urlaub,
	0.0e1 Urlaubstage,
	0.0e1 Sonderurlaub,
	0.0e1 Feiertage,
	0.0e1 Krankheit,
	0.0e1  _KrankTage,
	0.0e1 Kurzarbeit ,
	0.0e1 Gesamtstunden,
	0.0e1 Sollstunden,
	0.0e1 '+/-', 0.0e1 'Nachtarbeit',
	0.0e1 'Sonn-/Feiertagsstunden',
	0 _workedDays,
	0 Kilometer,
	0.0 Zulage1,
	0.0 Zulage2,
	0.0 Zulage3,
	0.0 Auslagen,
	0.0 TGsteuerfrei,
	0.0 TGsteuerpflichtig,
	0.0 Gesamtzulagen,
	Überstunden_inklusive as _Überstunden_inklusive,
	Firmeneintritt _Firmeneintritt,
	Firmenaustritt _Firmenaustritt,
	AusgewertetBis _AusgewertetBis,
	gesperrt _gesperrt
from GBMitarbeiter
where 
	"+(string.Format(@"(gesperrt is null or gesperrt > '{0}') 
		and (Firmeneintritt < '{1}') and (Firmenaustritt is null or Firmenaustritt > '{2}') ", startDatum.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), endeDatum.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), startDatum.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)))+@"
	"+(GEObüroMain.meineRechte.Eigene_Tagebücher?string.Format("and #Benutzer={0}", GBForm.UserID):string.Empty)+@"
	"+nur1Mit+@"
order by Name
";
			return sql;
		}

        /// <summary>
        /// Fills the placeholder columns of each employee row in dataTable. The two DataSets
        /// receive the loaded lines and headers; a DataSet created inside for a null argument stays
        /// local, because they are passed here by value.
        /// </summary>
        public void FillMitarbeiterAuswertung(DataTable dataTable, DateTime start, DateTime ende,
			bool auchAusgewertete,
			DataSet dataSetTagezeile			, DataSet dataSetTagestamm,
			Hashtable gearbeiteteTage, bool withInfo = false)
		{
			// With no employees nothing is queried and both DataSets are left untouched.
			if(dataTable.Rows.Count==0)
			{
				return;
			}

			string mitarbeiterFilter = "";
			// With exactly one employee both loads are restricted to him. Otherwise all employees'
			// lines in the range are loaded and matched in the loop below.
			if(dataTable.Rows.Count==1) //Nur ein Mitarbeiter
			{
				mitarbeiterFilter+="and #Mitarbeiter="+dataTable.Rows[0]["#Mitarbeiter"]+" ";
			}

			fillAuswertungTagezeile(start, ende, auchAusgewertete, mitarbeiterFilter, ref dataSetTagezeile, withInfo);
			fillAuswertungsTagestamm(start, ende, auchAusgewertete, mitarbeiterFilter, ref dataSetTagestamm);


			#region Schleife Mitarbeiter

			foreach(DataRow row in dataTable.Rows)
			{
				double Auswaerts=0;
				double Innen=0;
				double Verwaltung=0;
				double Urlaub=0;
				double Sonderurlaub=0;
				double Feiertage=0;
				double Krankheit=0;
				double Kurzarbeit=0;
				double KrankTage=0;
				double Urlaubstage=0;

				decimal Zulage1=0;
				decimal Zulage2=0;
				decimal Zulage3=0;
				decimal Auslagen=0;
				decimal TGsteuerfrei=0;
				decimal TGsteuerpflichtig=0;

				int km=0;
				Dictionary<DateTime, int> tageTätigkeitsart = new Dictionary<DateTime, int>();
				Dictionary<DateTime, double> datumSollstunden = new Dictionary<DateTime, double>();

				List<DateTime> ignoreAutoFeiertage = new List<DateTime>();

				DateTime datum = start;
				DateTime ausgewaScheidetAus = ende;
				setVonBis(row, auchAusgewertete, ref datum, ref ausgewaScheidetAus);

				int mitarbeiter = (int)row["#Mitarbeiter"];
				
				#region TagezeileRows
				// With auchAusgewertete the joins to order plots can repeat a line once per plot.
				// Because sorting ends with ID, the copies are adjacent, and only the first copy
				// (the largest Entfernung) is counted.
				object lastId = null;
				foreach(DataRow zeile in dataSetTagezeile.Tables[0].Rows)
				{
					object id = zeile["ID"];
					if(id.Equals(lastId))
						continue;
					lastId = id;

					// Rows of other employees are skipped before the date check, so only this
					// employee's out-of-range rows are deleted.
					if((int)zeile["#Mitarbeiter"]!=mitarbeiter)
						continue;
					//Summen merken

					DateTime d = (DateTime)zeile["Datum"];
					if(d<datum || d>=ausgewaScheidetAus)
					{
						// Deleted rows can no longer be read. They stay in Rows until the
						// AcceptChanges after this loop, which removes them before the next
						// employee's pass.
						zeile.Delete();
						continue;
					}

					int tätigkeitsart=(int)zeile["#Tätigkeitsart"];
					
					bool auftrag=(bool)zeile["auftragsbezogen"];
					bool aussen =(bool)zeile["aussen"];
					bool showZeile = (bool)zeile[GBTagezeile.InfoColumn];

					double urlaubsTage = (double)zeile["UrlaubsStdProTag"];
					double dauer=(Single)zeile["_Ist#Dauer"];

					// Type 1 goes to Urlaub, 2 to Sonderurlaub, 3 to Krankheit, 4 to Feiertage and
					// 256 to Kurzarbeit. Type 5 goes into no total. Any other type goes to
					// Verwaltung when not order-related, else to Außen or Innen by the aussen
					// flag.
					switch(tätigkeitsart)
					{
						case 1:
							Urlaub+=dauer;
							// Hourly mode converts duration into days, e.g. 4 h with 8
							// UrlaubsStdProTag gives 0.5; otherwise each line counts as one whole
							// day.
							Urlaubstage+=GEObüroMain.GBEinstellungen.Urlaubstundenweise ? (dauer/urlaubsTage) : 1;
							break;
						case 2:
							Sonderurlaub+=dauer;
							break;
						case 3:
							Krankheit+=dauer;
							KrankTage+=GEObüroMain.GBEinstellungen.Krankheitstundenweise?dauer/urlaubsTage:1;

							// Dates with sickness or holiday lines are kept out of the automatic
							// holiday detection in getAnzahl. This stops that day's holiday target
							// hours from being added a second time.
							ignoreAutoFeiertage.Add(d);

							break;
						case 4:
							Feiertage+=dauer;

							ignoreAutoFeiertage.Add(d);
							break;
						case 256:
							Kurzarbeit+=dauer;
							break;
						case 5:
							break;
						default:
							// Lines of info activity types add to no working total. They are
							// loaded only when withInfo is set.
							if(!showZeile)
							{
								if(!auftrag)
								{
									Verwaltung+=dauer;
								}
								else if(aussen)
								{
									Auswaerts+=dauer;
								}
								else
								{
									Innen+=dauer;
								}
							}
							break;
					}

					// Only the first type per date is kept. The number of distinct dates becomes
					// _workedDays and marks days with a sheet in getAnzahl, including dates that
					// carry only types 1 to 5.
					if(!tageTätigkeitsart.ContainsKey(d))
					{
						tageTätigkeitsart.Add(d, tätigkeitsart);
					}

						//Kilometer nur in meinen vorhanden
					if(!zeile.IsNull("Privat") && (bool)zeile["Privat"]==true && !zeile.IsNull("_km"))
					{
						km+=(int)zeile["_km"];
					}

				}// Tagezeile
				#endregion TagezeileRows
				dataSetTagezeile.AcceptChanges();

				row["Außen"]=Auswaerts;
				row["Innen"]=Innen;
				row["Verwaltung"]=Verwaltung;
				row["Urlaub"]=Urlaub;
				row["Urlaubstage"]=Urlaubstage;
				row["Sonderurlaub"]=Sonderurlaub;
				row["Feiertage"]=Feiertage;
				row["Krankheit"]=Krankheit;
				row["_KrankTage"]=KrankTage;
				row["Kurzarbeit"]=Kurzarbeit;
				row["_workedDays"]=tageTätigkeitsart.Count;
				row["Kilometer"]=km;

				#region TagestammRows

				// Header target hours override the weekday default for that date; null values are
				// skipped. A second header for the same employee and date would make Add throw.
				foreach(DataRow zeile in dataSetTagestamm.Tables[0].Rows)
				{
					DateTime datumTagestamm = (DateTime)zeile["Datum"];
					if(datumTagestamm < datum ||  datumTagestamm >= ausgewaScheidetAus ||
						(int)zeile["#Mitarbeiter"] != mitarbeiter || !(zeile["Sollstunden"] is double))
						continue;

					datumSollstunden.Add(datumTagestamm, (double)zeile["Sollstunden"]);
				}
				
				// getAnzahl also adds automatic holiday hours to row["Feiertage"], which is why
				// the total below reads that column instead of the local Feiertage.
				getAnzahl(datum, ausgewaScheidetAus, tageTätigkeitsart, datumSollstunden, ignoreAutoFeiertage, row);
				#endregion TagestammRows

				// Example: Außen 30, Innen 5, Verwaltung 2, Urlaub 8 and Feiertage 8 give 53. With
				// Sollstunden 56, "+/-" becomes -3.
				double gesamtStd=Auswaerts+Innen+Verwaltung+Urlaub+Sonderurlaub+(double)row["Feiertage"]+Krankheit+Kurzarbeit;
				row["Gesamtstunden"]=gesamtStd;
				row["+/-"]=gesamtStd-(double)row["Sollstunden"];

				ArrayList tageAließ =
					new ArrayList(tageTätigkeitsart.Keys);

				// Keyed by employee id; Hashtable.Add throws if the same employee appears twice in
				// dataTable.
				if (gearbeiteteTage!=null) 
				{
					gearbeiteteTage.Add(mitarbeiter,tageAließ.ToArray(typeof (DateTime)));
				}
				
				#region TagestammRows

				// The second header pass sums allowances over every in-range header, also those
				// without Sollstunden, treating nulls as 0.
				foreach(DataRow zeile in dataSetTagestamm.Tables[0].Rows)
				{
					DateTime datumTagestamm = (DateTime)zeile["Datum"];
					if(datumTagestamm < datum ||  datumTagestamm >= ausgewaScheidetAus ||
						(int)zeile["#Mitarbeiter"] != mitarbeiter)
						continue;

					//Summen merken
					Zulage1 +=zeile["Zulage1"] is DBNull?0:(decimal)zeile["Zulage1"];
					Zulage2 +=zeile["Zulage2"] is DBNull?0:(decimal)zeile["Zulage2"];
					Zulage3 +=zeile["Zulage3"] is DBNull?0:(decimal)zeile["Zulage3"];
					Auslagen+=zeile["Auslagen"] is DBNull?0:(decimal)zeile["Auslagen"];
					TGsteuerfrei+=zeile["TGsteuerfrei"] is DBNull?0:(decimal)zeile["TGsteuerfrei"];
					TGsteuerpflichtig+=zeile["TGsteuerpflichtig"] is DBNull?0:(decimal)zeile["TGsteuerpflichtig"];
				}

				row["Zulage1"]=Zulage1;
				row["Zulage2"]=Zulage2;
				row["Zulage3"]=Zulage3;
				row["Auslagen"]=Auslagen;
				row["TGsteuerfrei"]=TGsteuerfrei;
				row["TGsteuerpflichtig"]=TGsteuerpflichtig;
				row["Gesamtzulagen"]=Zulage1+Zulage2+Zulage3+Auslagen+TGsteuerfrei+TGsteuerpflichtig;

				#endregion //TagestammRows
			}
			#endregion
		}

		/// <summary>
		/// Returns night windows as offsets from the midnight of the day work starts. The wrap test
		/// reads the settings directly, not the parameters. Example 22:00 to 06:00 gives three
		/// windows: [0:00, 6:00], [46:00, 47:59:59] and [22:00, 30:00]. A window that does not
		/// wrap, such as 0:00 to 5:00, gives [24:00, 29:00] and [0:00, 5:00].
		/// </summary>
		private static ArrayList CreateZonenList(TimeSpan nachtzeitSpanVon, TimeSpan nachtzeitSpanBis)
		{
			ArrayList list = new ArrayList();
			NachtarbeitsZone zone;
			var day = new TimeSpan(1, 0, 0, 0);

			if(GEObüroMain.GBEinstellungen.NachtzeitBis < GEObüroMain.GBEinstellungen.NachtzeitVon)
			{
				zone = new NachtarbeitsZone(new TimeSpan(), nachtzeitSpanBis);
				list.Add(zone);
				nachtzeitSpanBis = nachtzeitSpanBis.Add(day);

				zone = new NachtarbeitsZone(
							nachtzeitSpanVon.Add(day),
							new TimeSpan(1, 23, 59, 59));
				list.Add(zone);
			}
			else
			{
				zone = new NachtarbeitsZone(
							nachtzeitSpanVon.Add(day),
							nachtzeitSpanBis.Add(day));
				list.Add(zone);
			}

			zone = new NachtarbeitsZone(nachtzeitSpanVon, nachtzeitSpanBis);
			list.Add(zone);
			return list;
		}

			
		/// <summary>
		/// Returns one row per counted line with its night and Sunday/holiday hours, and writes the
		/// totals into t's Nachtarbeit and Sonn-/Feiertagsstunden columns. Each line falls into one
		/// category only: a holiday wins over Sunday, and Sunday wins over night work.
		/// </summary>
		public DataTable CalcZuschussStunden(DataTable t, DateTime start, DateTime ende,
											bool auchAusgewertete)
		{
			DataTable dataTab = new DataTable();
			dataTab.Columns.Add("Datum",typeof(DateTime));
			dataTab.Columns.Add("#Mitarbeiter",typeof(int));
			dataTab.Columns.Add("Nachtarbeit",typeof(double));
			dataTab.Columns.Add("Sonn-/Feiertagsstunden",typeof(double));

			//NachtzeitVon und Bis einholen
			Int32 stunden = GBTimeTextBox.ConvertFloat2Stunden(GEObüroMain.GBEinstellungen.NachtzeitVon);
			Int32 minuten = GBTimeTextBox.ConvertFloat2Minuten(GEObüroMain.GBEinstellungen.NachtzeitVon);
			TimeSpan nachtzeitSpanVon = new TimeSpan(stunden, minuten, 0);
			stunden = GBTimeTextBox.ConvertFloat2Stunden(GEObüroMain.GBEinstellungen.NachtzeitBis);
			minuten = GBTimeTextBox.ConvertFloat2Minuten(GEObüroMain.GBEinstellungen.NachtzeitBis);
			TimeSpan nachtzeitSpanBis = new TimeSpan(stunden, minuten, 0);
			ArrayList nachtzeitZonenList = CreateZonenList(nachtzeitSpanVon, nachtzeitSpanBis);

			DataTable dataTableTagezeile = CreateTagezeileDataTable(t, start, ende);
			
			//Schleife Mitarbeiter
			foreach(DataRow row in t.Rows)
			{
				int mitarbeiter=(int)row["#Mitarbeiter"];
				DataRow[] tagezeilenFürMitarbeiter = 
					dataTableTagezeile.Select("[#Mitarbeiter] = " + mitarbeiter);

				double Nachtarbeit=0;
				double zuschlagsstunden = 0;
				double sonnFeiertagsstunden = 0;

				DateTime datum = start;
				DateTime ausgewaScheidetAus = ende;
				setVonBis(row, auchAusgewertete, ref datum, ref ausgewaScheidetAus);

                foreach(DataRow zeile in tagezeilenFürMitarbeiter)
                {
                    DateTime d = (DateTime)zeile["Datum"];
                    // The range from setVonBis is applied only without auchAusgewertete. With it,
                    // every loaded line of the employee counts.
                    if(!auchAusgewertete && (d<datum || d>=ausgewaScheidetAus))
                        continue;
				
                    double sonnzeitZuschlag = 0;
                    double feiertagszeitZuschlag = 0;
                    double nachtzeitZuschlag = 0;

                    IFeiertag[] fierList = GEObüroMain.GBEinstellungen.Feiertage;
                    if(Core.Data.Feiertag.IsDatumFeiertag(fierList, d))
                    {
                        feiertagszeitZuschlag = (Single)zeile["Dauer"];
                        zuschlagsstunden += feiertagszeitZuschlag;
                    }
                    else if(d.DayOfWeek==DayOfWeek.Sunday)
                    {
                        sonnzeitZuschlag = (Single)zeile["Dauer"];
                        sonnFeiertagsstunden += sonnzeitZuschlag;
                    }
                    else if(zeile["von"] is DateTime)
                    {
                        DateTime begintNachBeginnDerNachtarbeit = (DateTime)zeile["von"];
                        // The start keeps only its hour and minute, placed on the line's own date,
                        // so it lines up with the day-based zone offsets.
                        begintNachBeginnDerNachtarbeit = new DateTime(d.Year, d.Month, d.Day, begintNachBeginnDerNachtarbeit.Hour, begintNachBeginnDerNachtarbeit.Minute, 0);

                        // Dauer is in hours, and the end may pass midnight; the zones offset by
                        // one day cover that part.
                        DateTime arbeitsende = begintNachBeginnDerNachtarbeit.AddHours((float)zeile["Dauer"]);
						
                        foreach(NachtarbeitsZone zone in nachtzeitZonenList)
                        {
                            nachtzeitZuschlag += zone.GetNachtarbeitsZonenStunden(begintNachBeginnDerNachtarbeit, arbeitsende);
                        }
                        Nachtarbeit += nachtzeitZuschlag;
                    }

                    // A row is added for every line in range, even when all of its values are
                    // zero.
                    DataRow zuschlagsZeile = dataTab.NewRow();
                    dataTab.Rows.Add(zuschlagsZeile);

                    zuschlagsZeile["Datum"] = d;
                    zuschlagsZeile["#Mitarbeiter"] = mitarbeiter;
                    zuschlagsZeile["Nachtarbeit"] = nachtzeitZuschlag;
                    zuschlagsZeile["Sonn-/Feiertagsstunden"] = sonnzeitZuschlag + feiertagszeitZuschlag;
                }
			
                row["Nachtarbeit"]=Nachtarbeit;
                row["Sonn-/Feiertagsstunden"]=zuschlagsstunden+sonnFeiertagsstunden;
			}

			return dataTab;
		}

		/// <summary>
		/// A night window given as two TimeSpan offsets from the start day's midnight.
		/// </summary>
		private class NachtarbeitsZone
		{
			private readonly TimeSpan vonZone;
			private readonly TimeSpan bisZone;
			public NachtarbeitsZone(TimeSpan von, TimeSpan bis)
			{
				vonZone = von;
				bisZone = bis;
			}
			
			/// <summary>
			/// Clips the interval to the window. Example: window 22:00 to 30:00 and work 20:00 to
			/// 02:00 hits case 3 and gives 02:00 minus 22:00, 4 hours. Work ending exactly at the
			/// window start also reaches case 3 and yields 0.
			/// </summary>
			public double GetNachtarbeitsZonenStunden(DateTime von, DateTime bis)
			{
				DateTime day = von.Date;
				double zone=0;
				
				DateTime beginnZone = day.Add(vonZone);
				DateTime endeZone = day.Add(bisZone);
				
				//Fall1: Beginn und Ende liegen nicht in der Zone
				if( von<beginnZone && bis>endeZone )
				{
					zone = bisZone.Subtract(vonZone).TotalHours;
				}
				//Fall2: Arbeitszeit liegt komplett NICHT in der Zone
				else if(bis < beginnZone || von > endeZone)
				{
					zone = 0;
				}
				//Fall3: Arbeitszeit fängt vor der Zone an, wird aber drin beendet
				else if( von < beginnZone && bis<=endeZone) 
				{
					zone = bis.Subtract(beginnZone).TotalHours;
				}
				//Fall4: Arbeitszeit fängt in der Zone an, endet aber nach der Nachtzone 
				else if( von >= beginnZone && bis > endeZone)
				{
					zone = endeZone.Subtract(von).TotalHours;
				}
				// Fall5: Arbeitszeit liegt komplett in der Zone
				else
				{
					zone = bis.Subtract(von).TotalHours;
				}
				return zone;
			}
			
		}

		/// <summary>
		/// Erstellt die Tagezeile-DataTable. 
		/// Sortiert nach Mitarbeiter.
		/// </summary>
		private DataTable CreateTagezeileDataTable(DataTable t, DateTime start,
												   DateTime ende)
		{
			//Mitarbeiterfilter selectieren
			string mitarbeiterFilter = "";
			// With a single employee the load is restricted to him; otherwise the caller selects
			// per employee.
			if(t.Rows.Count==1) //Nur ein Mitarbeiter
			{
				mitarbeiterFilter+=String.Format("and #Mitarbeiter={0} ", t.Rows[0]["#Mitarbeiter"]);
			}

			//ZuschlagsStd ermitteln
			String stmtZeile= String.Format(@"/* PersonalKalkulator->CalcZuschussStunden */
select
	#Mitarbeiter, Datum,GBTagezeile._Ist#Dauer as Dauer, Start_Uhrzeit as von
from
	GBTagezeile
where
	Datum>='{0}' and Datum<'{1}'
and
	gbtagezeile.#Tätigkeitsart > 5
{2}
order by #Mitarbeiter, Datum
", start.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), ende.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture),mitarbeiterFilter);


			// Only activity types above 5 are loaded, so types 1 to 5 never produce surcharge
			// hours.
			DataTable dataTableTagezeile = GBDB.Instance.CreateTableAndFill(stmtZeile, null);
			
			return dataTableTagezeile;
		}
	
		/// <summary>
		/// Loads day lines into dsOut, and where is appended to the WHERE clause as raw SQL. Bis is
		/// the start time plus the duration divided by 24, which gives the end time in days.
		/// </summary>
		private void fillAuswertungTagezeile(DateTime start, DateTime ende, 
				bool auchAusgewertete, string where, ref DataSet dsOut, bool withInfoRows = false)
		{
			string fromSnippet = string.Empty;
			string orderBySnippet = string.Empty;
			string tätigkeitsartName = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBTätigkeitsart")
				? "Kurzname" : "Name";

			string stmt = @"
select
	GBTagezeile.ID,
	GBTagezeile.#Mitarbeiter,
	GBTagezeile.Datum,
	GBTagezeile.#Tätigkeitsart,
	GBTagezeile._Ist#Dauer,
	GBTagezeile.privat,
	GBTagezeile._km,
	GBTätigkeitsart.auftragsbezogen,
	GBTätigkeitsart.aussen,
	GBTätigkeitsart." + GBTagezeile.InfoColumn + @",
	GBMitarbeiter.UrlaubsStdProTag,
	GBTagezeile.Start_Uhrzeit as Von,
	GBTagezeile.Start_Uhrzeit + case when GBTagezeile._Ist#Dauer > 0 then GBTagezeile._Ist#Dauer / 24.0 else 0 end as Bis 
";

			// The extra columns and order/plot joins are loaded only with auchAusgewertete. The
			// plot join can repeat lines, which the ID check in FillMitarbeiterAuswertung handles.
			if (auchAusgewertete)
			{
				stmt = stmt +",\r\n" +
					@"	cast (case isnull(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe) when 1 then 1 else 0 end as bit) MG,
	GBTätigkeitsart." + tätigkeitsartName + @" tName,
	GBAuftrag.Nummer+isnull('+'+cast (GBAuftrag.Abschnitt as varchar(3)),'') Auftrag,
	GBGemarkung.Name Gemarkung,
	GBTagezeile.Bemerkung,
	GBAuftrag.Lage ";

				fromSnippet = @"
left join GBAuftrag on GBTagezeile.#Auftrag=GBAuftrag.ID 
left join GBAuftragGemarkung on GBAuftragGemarkung.#Auftrag=GBAuftrag.ID 
left join GBGemarkung on GBAuftragGemarkung.#Gemarkung=GBGemarkung.ID ";

				// Descending distance puts the farthest plot first among the copies of a line.
				orderBySnippet = ",GBGemarkung.Entfernung desc";
			}

			var orderBy = GEObüroMain.GBEinstellungen.TagezeileUhrzeit ? "Start_Uhrzeit" : "_sortierung";

			// The info filter sits in the join condition, so excluded types drop whole lines.
			var infoFilter = withInfoRows ? string.Empty : "AND " + GBTagezeile.FilterForNoInfo("GBTätigkeitsart");
			stmt = stmt + $@"
FROM GBTagezeile
join GBTätigkeitsart on GBTagezeile.#Tätigkeitsart=GBTätigkeitsart.ID {infoFilter}
join GBMitarbeiter on GBTagezeile.#Mitarbeiter=GBMitarbeiter.ID
{fromSnippet}
where
	GBTagezeile.Datum>='{start.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}' and GBTagezeile.Datum<'{ende.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}'
	{where}
order by GBMitarbeiter.Name, GBTagezeile.Datum, {orderBy}, GBTagezeile.ID{orderBySnippet}";

			fillDataSet(stmt, ref dsOut);
		}

		/// <summary>
		/// Loads day headers with allowances and target hours in the same range, narrowed by the
		/// same where fragment.
		/// </summary>
		private void fillAuswertungsTagestamm(DateTime start, DateTime ende, bool auchAusgewertete, string where, ref DataSet dsOut)
		{
			string stmt = string.Format(@"
select GBTagestamm.ID,
	GBTagestamm.#Mitarbeiter,
	GBTagestamm.Datum,
	GBTagestamm.TGsteuerfrei,
	GBTagestamm.TGsteuerpflichtig,
	GBTagestamm.Zulage1,
	GBTagestamm.Zulage2,
	GBTagestamm.Zulage3,
	GBTagestamm.Auslagen,
	GBTagestamm.Abfahrt,
	GBTagestamm.Rückkehr,
	GBTagestamm.Sollstunden
from GBTagestamm 
join GBMitarbeiter on GBTagestamm.#Mitarbeiter=GBMitarbeiter.ID 
where Datum>='{0}' and Datum<'{1}' {2} 
order by GBMitarbeiter.Name, Datum", start.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), ende.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), where);
			fillDataSet(stmt, ref dsOut);
		}

		/// <summary>
		/// A null DataSet is replaced with a new one; otherwise the adapter adds the query result
		/// to the existing one.
		/// </summary>
		private void fillDataSet(string sql, ref DataSet ds)
		{
			if (ds == null)
			{
				ds=new DataSet();
			}

            using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.Fill(ds);
            }
        }

		/// <summary>
		/// Narrows the half-open range [von, bis) to the employee. Example: range 1 Jan to 1 Feb,
		/// entry 10 Jan, AusgewertetBis 15 Jan without auchAusgewertete, exit 20 Jan. This gives
		/// von 16 Jan and bis 21 Jan, so the exit day is included. A block date instead becomes bis
		/// unchanged and is excluded.
		/// </summary>
		private void setVonBis(DataRow zeile, bool auchAusgewertete, ref DateTime von, ref DateTime bis)
		{
			if(von<(DateTime)zeile["_Firmeneintritt"])
			{
				von=(DateTime)zeile["_Firmeneintritt"];
			}

			if( (!auchAusgewertete) && zeile["_AusgewertetBis"]!=DBNull.Value)
			{
				// The day after the last evaluated date is the first open day. Raising bis to it
				// as well makes the range empty rather than reversed.
				DateTime ausgewertetBisZeile = ((DateTime)zeile["_AusgewertetBis"]).AddDays(1);
				if(von<ausgewertetBisZeile)
				{
					von=ausgewertetBisZeile;
				}
				if(bis<ausgewertetBisZeile)
				{
					bis=ausgewertetBisZeile;
				}
			}
			
			if(zeile["_gesperrt"]!=DBNull.Value && bis>(DateTime)zeile["_gesperrt"])
			{
				bis=(DateTime)zeile["_gesperrt"];
			}

			if(zeile["_Firmenaustritt"]!=DBNull.Value && bis > (DateTime)zeile["_Firmenaustritt"])
			{
				bis=((DateTime)zeile["_Firmenaustritt"]).AddDays(1);
			}
			von=von.Date;
			bis=bis.Date;
		}

		/// <summary>
		/// German abbreviated day names map DayOfWeek to the weekday target columns of the employee
		/// query, e.g. Monday (1) gives "_Mo".
		/// </summary>
		private string getSollsdtName(int dayOfWeek)
		{
			//von 0 bis 6:
			//So,Mo,Di,Mi,Do,Fr,Sa

			var ci = new CultureInfo("de-de");
			var abbrDayName = ci.DateTimeFormat.AbbreviatedDayNames[dayOfWeek];

			return "_" + abbrDayName; 
		}

		/// <summary>
		/// Walks each day in [von, bis). A day's target comes from the header, or else from the
		/// weekday column. Target hours count only on days with a sheet, unless WerktagsSollStunden
		/// is set. Example: a Monday holiday with target 8, no sheet and WerktagsSollStunden on
		/// adds 8 to Sollstunden and 8 to Feiertage, and is not missing. Matching relies on Datum
		/// values being whole dates.
		/// </summary>
		private void getAnzahl(
			DateTime von, DateTime bis,
			Dictionary<DateTime, int> tageTätigkeitsart,
			Dictionary<DateTime, double> datumSollstunden,
			List<DateTime> ignoreAutoFeiertage,
			DataRow zeile)
		{
			int zusaetzlichGearbeitet = 0;
			int fehlendeZettel = 0;
			double sollstunden = 0;
			double urlaubsstunden = 0;

			// von is a by-value copy, so the caller's date is unaffected.
			for(; von < bis; von = von.AddDays(1))
			{
				bool mitEintrag = tageTätigkeitsart.ContainsKey(von);

				if(!datumSollstunden.TryGetValue(von, out double sollAufDatum))
				{
					sollAufDatum = (double)zeile[getSollsdtName((int)von.DayOfWeek)];
				}

				bool feiertag;
				IFeiertag[] fierList = GEObüroMain.GBEinstellungen.Feiertage;
				feiertag=Core.Data.Feiertag.IsDatumFeiertag(fierList, von) && 
						 !ignoreAutoFeiertage.Contains(von);
				
				if(mitEintrag || GEObüroMain.GBEinstellungen.WerktagsSollStunden)
				{
					sollstunden += sollAufDatum;
					if(!mitEintrag && feiertag)
					{
						urlaubsstunden += sollAufDatum;
					}
				}

				if( mitEintrag )
				{
					if(feiertag || sollAufDatum == 0)
					{
						zusaetzlichGearbeitet++;
					}
				}
				else if(sollAufDatum != 0 && !feiertag)
				{
					fehlendeZettel++;
				}
			}

			// The stored value is the exclusive end date of the evaluated range.
			zeile["_AusgewertetBis"] = bis;
			zeile["zusätzliche_Zettel"] = zusaetzlichGearbeitet;
			zeile["fehlende_Zettel"] = fehlendeZettel;
			zeile["Sollstunden"] = sollstunden;
			// urlaubsstunden holds the target hours of automatic holidays without a sheet.
			zeile["Feiertage"] = (double)zeile["Feiertage"] + urlaubsstunden;
		}
	}
}
