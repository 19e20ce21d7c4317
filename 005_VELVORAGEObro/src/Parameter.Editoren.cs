/*
 * Holds the settings object whose properties the property grid shows for the program's general
 * settings, together with the editors and converters that the grid uses for them. Briefanreden
 * picks one of four salutation templates for an address row and fills in its %-placeholders from
 * that row's fields. The properties cover paths for technical data, proxy access, travel-cost and
 * incoming-invoice settings, and read-only values taken from the supervisor settings. The
 * supervisor values are loaded from the database on first use and kept in the shared field
 * supervisorEinstellungen. The nested UITypeEditor classes open dialogs and return the edited
 * value. The TypeConverter classes turn values into grid text and back.
 */
using SqlKata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using System.Collections;
using System.Drawing;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Wizards;
using VELVORA.GEObüro.Settings;
using DialogResult = System.Windows.Forms.DialogResult;

namespace VELVORA.GEObüro
{
	// Diese Klasse hinterlegt die Elemente, die zur Spezialanzeige im PropertieGrid bei Klick auf Einstellungen.
	public partial class Parameter
	{
		public partial class GEObüroEinstellungen : Konfiguration,
			ITechnischeDatenProgramme,
			ISteuerInfo, 
			IGEObüroEinstellungen, 
			IKoordinatenProcessor, 
			IRechnungsOptionenKonfiguration, 
			IBasisPfad, 
			ITagegeldAutomatikParameter,
			IKoStatKonfiguration,
			ITagebuchParameter, IMahnInfo
		{
			#region Piv 2010
			private static bool deserializing = false;

			/// <summary>
			/// Marker attribute with no members; it carries no data, and only its presence on a
			/// property is meaningful.
			/// </summary>
			public class RechnungsdatenAttribute : Attribute
			{
			}

			/// <summary>
			/// Indikatore Lizenz
			/// </summary>
			public class BenutzerLizenzAttribute : Attribute
			{
			}

			/// <summary>
			/// Marker placed on the travel-cost properties further down (DienstreiseFrom2022,
			/// DienstreiseBefore2022 and the Reisekosten settings).
			/// </summary>
			public class DienstreiseAttribute : Attribute
			{
			}

			/// <summary>
			/// Shows a boolean setting as one of the two texts handed to TextBooleanConverter
			/// instead of as true/false.
			/// </summary>
			public class GeschäftsbuchDatenmengeConverter : TextBooleanConverter
			{
				public GeschäftsbuchDatenmengeConverter() : base("Automatik", "Deaktiviert")
				{
				}
			}

			/// <summary>
			/// Salutation templates for letters, one per kind of address; GetAnrede classifies a
			/// row, takes the matching template and replaces its placeholders with the row's
			/// values.
			/// </summary>
			public class Briefanreden
			{
				/// <summary>
				/// Template tokens handled by ReplaceVariablen: %A salutation, %T title, %V first
				/// name, %N last name, %F company, %D department; a 2 after the % (e.g. %2N) reads
				/// the second person's fields.
				/// </summary>
				const string briefanredePersonDefault = "Sehr geehrter %A %T %N,";
				const string briefanredePersonDiversDefault = "Guten Tag %V %N,";
				const string briefanredeEheleuteDefault = "Sehr geehrte %A %T %N, sehr geehrter %2A %2T %2N,";
				const string briefanredeFirmaDefault = "Sehr geehrte Damen und Herren,";
				/// <summary>
				/// Chosen by GetBriefanredeTypFromAdressRow, which tests Eheleute, then Person,
				/// then PersonDivers, and falls back to Firma.
				/// </summary>
				private enum BriefanredeTyp
				{
					Eheleute,
					Person,
					PersonDivers,
					Firma
				}

				/// <summary>
				/// The DefaultValue constants let the property grid show an unchanged template as
				/// the default value.
				/// </summary>
				[DisplayName("Person")]
				[DefaultValue(briefanredePersonDefault)]
				public string Person
				{
					get;
					set;
				}

				[DisplayName("Person (divers)")]
				[DefaultValue(briefanredePersonDiversDefault)]
				public string PersonDivers
				{
					get;
					set;
				}

				[DisplayName("Eheleute")]
				[DefaultValue(briefanredeEheleuteDefault)]
				public string Eheleute
				{
					get;
					set;
				}

				[DisplayName("Firma")]
				[DefaultValue(briefanredeFirmaDefault)]
				public string Firma
				{
					get;
					set;
				}

				public Briefanreden()
				{
					global::Initializer.InitDefaults(this);
				}

				/// <summary>
				/// Both public overloads wrap their row in DataAccessWrapper, so that the private
				/// logic reads fields by name in the same way for a DataRow and a DataRowView.
				/// </summary>
				public string GetAnrede(DataRowView row)
				{
					return GetAnrede(new DataAccessWrapper(row));
				}

				public string GetAnrede(DataRow row)
				{
					return GetAnrede(new DataAccessWrapper(row));
				}

				/// <summary>
				/// Works in three steps: classify the row, take that type's template, then replace
				/// the placeholders. For example, a row with Vorname and Nachname as strings and
				/// #PAnrede = 2 gets the PersonDivers template "Guten Tag %V %N,".
				/// </summary>
				private string GetAnrede(DataAccessWrapper row)
				{
					BriefanredeTyp briefanredeTyp = GetBriefanredeTypFromAdressRow(row);
					string briefanredeForAdressRow = GetBriefanredeForAdressRow(briefanredeTyp);
					return ReplaceVariablen(row, briefanredeForAdressRow);
				}

				/// <summary>
				/// Order matters: a row with second-person data and a second salutation becomes
				/// Eheleute even when the first person is filled too. A row without a name string
				/// or without an int salutation becomes Firma.
				/// </summary>
				private BriefanredeTyp GetBriefanredeTypFromAdressRow(DataAccessWrapper row)
				{
					if (IsEheleuteRow(row))
					{
						return BriefanredeTyp.Eheleute;
					}

					if (IsPersonRow(row))
					{
						return BriefanredeTyp.Person;
					}

					if (IsPersonDiversRow(row))
					{
						return BriefanredeTyp.PersonDivers;
					}

					return BriefanredeTyp.Firma;
				}

				/// <summary>
				/// Needs a second first or last name as string and an int in the second salutation
				/// field; DBNull is not a string, so empty database values count as missing.
				/// </summary>
				private bool IsEheleuteRow(DataAccessWrapper row)
				{
					return (HasVorname2(row) || HasNachname2(row)) && HasAnrede2(row);
				}

				/// <summary>
				/// A person needs a first or last name plus an int salutation that is not 2; value
				/// 2 is the PersonDivers case below.
				/// </summary>
				private bool IsPersonRow(DataAccessWrapper row)
				{
					if (HasVorname(row) || HasNachname(row))
					{
						if (HasAnrede(row))
						{
							return !IsAnredeDivers(row);
						}
					}

					return false;
				}

				/// <summary>
				/// Same tests as IsPersonRow, but true only for salutation value 2.
				/// </summary>
				private bool IsPersonDiversRow(DataAccessWrapper row)
				{
					if (HasVorname(row) || HasNachname(row))
					{
						if (HasAnrede(row))
						{
							return IsAnredeDivers(row);
						}
					}

					return false;
				}

				private bool HasVorname(DataAccessWrapper row)
				{
					return IsString(row, "Vorname");
				}

				private bool HasNachname(DataAccessWrapper row)
				{
					return IsString(row, "Nachname");
				}

				private bool HasVorname2(DataAccessWrapper row)
				{
					return IsString(row, "Vorname2");
				}

				private bool HasNachname2(DataAccessWrapper row)
				{
					return IsString(row, "Nachname2");
				}

				private bool HasAnrede(DataAccessWrapper row)
				{
					return IsInt(row, "#PAnrede");
				}

				/// <summary>
				/// Casts without checking; it is only called after HasAnrede has confirmed the
				/// field holds an int.
				/// </summary>
				private bool IsAnredeDivers(DataAccessWrapper row)
				{
					return (int)row["#PAnrede"] == 2;
				}

				private bool HasAnrede2(DataAccessWrapper row)
				{
					return IsInt(row, "#PAnrede#PAnrede2");
				}

				/// <summary>
				/// Type test rather than content test: DBNull or null fail, while an empty string
				/// still counts as present.
				/// </summary>
				private bool IsString(DataAccessWrapper row, string fieldName)
				{
					return row[fieldName] is string;
				}

				private bool IsInt(DataAccessWrapper row, string fieldName)
				{
					return row[fieldName] is int;
				}

				/// <summary>
				/// Maps the chosen type to the template currently set in the matching property; the
				/// default branch falls back to Firma like the last case.
				/// </summary>
				private string GetBriefanredeForAdressRow(BriefanredeTyp briefanredeTyp)
				{
					string result;
					switch (briefanredeTyp)
					{
						case BriefanredeTyp.Eheleute:
							result = Eheleute;
							break;
						case BriefanredeTyp.Person:
							result = Person;
							break;
						case BriefanredeTyp.PersonDivers:
							result = PersonDivers;
							break;
						case BriefanredeTyp.Firma:
							result = Firma;
							break;
						default:
							result = Firma;
							break;
					}

					return result;
				}

				/// <summary>
				/// Splits the template on spaces and rebuilds it word by word: plain words are
				/// copied, and words starting with % are replaced from the row. A replacement that
				/// comes out empty adds no extra space.
				/// </summary>
				private string ReplaceVariablen(DataAccessWrapper row, string briefanredeDef)
				{
					String[] variablenArray = briefanredeDef.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					StringBuilder stb = new StringBuilder();

					// Ending adjustment is enabled only under a German UI culture and only for
					// templates whose text does not contain "leute".
					bool ntLetzte = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "de" && !briefanredeDef.Contains("leute");
					// Set after a plain word when adjustment is enabled, so that only the first
					// placeholder after a plain word may change that word's ending.
					bool lastReplacement = false;
					foreach (string word in variablenArray)
					{
						String abbrev = word;

						//Identifikatoren für Variablen und Konstanten handlen
						if (word[0] == '%' && word.Length > 1)
						{
							string feldname;
							String wordLower = word.ToLower();
							int l = 2;
							// The key is the first two characters, or three when a digit follows
							// the %: "%2N," gives key "%2n" and rest ",", "%N," gives key "%n" and
							// rest ",". A bare "%2" keeps l = 2 after the bound check.
							if (Char.IsDigit(wordLower[1]))    // %2
								l++;
							if (l > wordLower.Length)
								l = wordLower.Length;
							// The rest comes from the lower-cased word, so text after the
							// placeholder is appended in lower case.
							String rest = wordLower.Substring(l);
							wordLower = wordLower.Substring(0, l);
							switch (wordLower)
							{
								// An int salutation value is cast to ANREDE and shown through that
								// enum's TypeConverter; a non-int value such as DBNull yields an
								// empty word.
								case "%a": // Anrede
								case "%2a":
									object anrede = getAnrede(row, wordLower);
									if (anrede is int)
									{
										ANREDE anredeWert = (ANREDE)anrede;
										abbrev = TypeDescriptor.GetConverter(anredeWert).ConvertToString(anredeWert);
									}
									else abbrev = "";
									break;
								// The title field holds an ID looked up in GBTitel. Titles
								// starting with "Dipl", "B." or "M." are dropped. Any title
								// containing "Prof" becomes "Professor", or "Professorin" when the
								// matching salutation value is the int 1.
								case "%t": // Titel
								case "%2t":
									feldname = "#Titel";
									if (wordLower.Contains("2"))
										feldname += "#Titel2";
									string titel = row[feldname].ToString();
									if (titel != "")
									{
										// The field text is parsed to int before it is put into
										// the query, so a non-numeric title field throws
										// FormatException here.
										string cmdStr = $"select Name from GBTitel where ID={int.Parse(titel, CultureInfo.InvariantCulture)}";
										// A missing GBTitel row gives null from ExecuteScalar,
										// which becomes an empty string.
										abbrev = GBDB.Instance.CreateCommand(cmdStr).ExecuteScalar()?.ToString() ?? string.Empty;
										if (abbrev.StartsWith("Dipl") || abbrev.StartsWith("B.") || abbrev.StartsWith("M."))
										{
											abbrev = string.Empty;
										}
										// "Professorin", wenn Frau
										if (abbrev.Contains("Prof"))
										{
											abbrev = "Professor";
											if (1.Equals(getAnrede(row, wordLower)))
												abbrev = abbrev + "in";
										}
									}
									else abbrev = "";
									break;
								case "%v": // Vorname
								case "%2v":
									feldname = "Vorname";
									if (wordLower.Contains("2"))
										feldname += "2";
									abbrev = row[feldname].ToString();
									break;
								case "%n": // Nachname
								case "%2n":
									feldname = "Nachname";
									if (wordLower.Contains("2"))
										feldname += "2";
									abbrev = row[feldname].ToString();
									break;
								case "%f": // Firma
									abbrev = row["Firma"].ToString();
									break;
								case "%d": // Abteilung
									abbrev = row["Abteilung"].ToString();
									break;
							}
							// The rest is appended even when the replacement is empty, so "%T,"
							// without a title still contributes ",".
							abbrev += rest;
							// Adjusts the plain word just appended to the salutation value: for
							// value 1 a trailing 'r' is removed, otherwise an 'r' is added after a
							// trailing 'e'. For example, "Sehr geehrter %A" with value 1 gives
							// "Sehr geehrte" before the salutation is appended.
							if (lastReplacement)
							{
								// Endung des vorigen Worts an die Anrede anpassen (geehrte/geehrter)
								feldname = "#PAnrede";
								if (wordLower.Contains("2"))
									feldname += "#PAnrede2";
								object objAnrede = row[feldname];

								char last = stb[stb.Length - 1];
								// 1.Equals(object) is true only for a boxed int 1, so DBNull or
								// any other value takes the not-1 path.
								if (last == 'e' && !1.Equals(objAnrede))
									stb.Append('r');
								else if (last == 'r' && 1.Equals(objAnrede))
									stb.Length -= 1;
								lastReplacement = false;
							}
						}
						else
						{
							// Each plain word re-arms the ending adjustment for the next
							// placeholder.
							lastReplacement = ntLetzte;
						}

						// A space goes only between two non-empty pieces, so a missing title or
						// first name leaves no double space.
						if (stb.Length > 0 && abbrev.Length > 0)
							stb.Append(' ');
						stb.Append(abbrev);
					}
					return stb.ToString();
				}

				/// <summary>
				/// Returns the raw first or second salutation value, chosen by whether the
				/// placeholder key contains a 2.
				/// </summary>
				private object getAnrede(DataAccessWrapper row, string wordLower)
				{
					string feldname = "#PAnrede";
					if (wordLower.Contains("2"))
						feldname += "#PAnrede2";
					return row[feldname];
				}
			}

			#region Technische Daten
			/// <summary>
			/// Rebuilt from TechPfade on every read. The text is split on ';', each entry is
			/// trimmed, empty entries are skipped and a trailing backslash is added where missing,
			/// so "C:\Daten; D:\Tech\" gives "C:\Daten\" and "D:\Tech\". The same collection
			/// instance is cleared on each read, so items added to it through the setter or by
			/// callers do not survive the next read.
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public VELVORA.GEObüro.Collections.TechnischeDatenPfadCollection DatenPfad
			{
				get
				{
					if (datenPfad == null) datenPfad = new Collections.TechnischeDatenPfadCollection();
					datenPfad.Clear();
					string[] split = TechPfade.Split(';');
					if (split.Length > 0)
					{
						for(int i = 0; i < split.Length; i++)
						{
							string pfad = split[i].Trim();
							if (pfad.Length > 0)
							{
								if (pfad[pfad.Length-1] != '\\') datenPfad.Add(new TechnischerDatenPfad(pfad + "\\"));
								else datenPfad.Add(new TechnischerDatenPfad(pfad));
							}
						}
					}

					return datenPfad;
				}
				set { datenPfad = value; }
			}

			/// <summary>
			/// Stores the raw text. When read on the main GBEinstellungen instance while saving is
			/// not set, the getter passes the text through
			/// TechnischeDatenWrapper.ersetzer.Konvertiere together with the last order ID.
			/// </summary>
			[ml_Category(5070, "Anbindung technischer Daten")]
			[ml_DisplayName(5376, "Datenpfad Vorlage")]
			[ml_Description(5377, "Hier können Sie ein Verzeichnis angeben, das als Kopiervorlage beim Anlegen eines Datenverzeichnis für einen Auftrag verwendet werden soll.")]
			[Editor(typeof(TechnPfadEditor), typeof(UITypeEditor))]
			public string TechPfadVorlage
			{
				get
				{
					string resultat = techPfadVorlage;
					// While saving is set, the getter returns the stored text itself, unconverted.
					if (this == GEObüroMain.GBEinstellungen && !saving)
					{
						int id = Windows.Forms.Components.AuftragsMenuItem.GetLastAuftragsID();
						resultat = Windows.Forms.Components.TechnischeDatenWrapper.ersetzer.Konvertiere(resultat, id);
					}
					return resultat;
				}
				set { techPfadVorlage = value; }
			}

			/// <summary>
			/// Einstellung, ob technische Daten beim Archivieren eines Auftrags gezippt werden sollen
			/// </summary>
			[ml_Description(5378, "Angabe, ob technische Daten automatisch gezippt werden sollen, wenn Auftrag archiviert wird")]
			[ml_Category(5070, "Anbindung technischer Daten")]
			[ml_DisplayName(5379, "bei Auftragsarchivierung zippen")]
			[TypeConverter(typeof(JaNeinConverter))]
			[DefaultValue(false)]
			public bool AutoZip
			{
				get; set;
			}
			#endregion

			#region Netzwerk
			/// <summary>
			/// The proxy settings are plain values for the grid; DefaultValue only marks what the
			/// grid treats as the default.
			/// </summary>
			[ml_Category(5380, "Netzwerk")]
			[ml_Description(5381, "Wenn Sie einen Proxy verwenden, tragen Sie bitte hier die Proxy-URL ein.")]
			[ml_DisplayName(5382, "Proxy-URL")]
			[global::System.ComponentModel.DefaultValue("")]
			public string Proxy
			{
				get; set;
			}

			[ml_Category(5380, "Netzwerk")]
			[ml_Description(5383, "Wenn Sie einen Proxy verwenden, tragen Sie bitte hier den Port Ihres Proxy-Servers ein.")]
			[ml_DisplayName(5384, "Proxy-Port")]
			[global::System.ComponentModel.DefaultValue(8080)]
			public int ProxyPort
			{
				get; set;
			}

			[ml_Category(5380, "Netzwerk")]
			[ml_Description(5385, "Wenn Sie einen Proxy verwenden, tragen Sie bitte hier den Benutzernamen Ihres Proxy-Servers ein.")]
			[ml_DisplayName(5386, "Benutzername")]
			[global::System.ComponentModel.DefaultValue("")]
			public string ProxyUser
			{
				get; set;
			}

			/// <summary>
			/// PasswortConverter controls how the password is shown in the grid.
			/// </summary>
			[ml_Category(5380, "Netzwerk")]
			[ml_Description(5387, "Wenn Sie einen Proxy verwenden, tragen Sie bitte hier das Passwort des Benutzers Ihres Proxy-Servers ein.")]
			[ml_DisplayName(1534, "Passwort")]
			[global::System.ComponentModel.TypeConverter(typeof(PasswortConverter))]
			[global::System.ComponentModel.DefaultValue("")]
			public string ProxyUserPasswort
			{
				get; set;
			}
			#endregion

			/// <summary>
			/// The grid and lists show this object under the ml text 674 ("Allgemein").
			/// </summary>
			public override string ToString()
			{
				return ml.ml_string(674, "Allgemein");
			}

            public string GetFilePathFor(string name)
            {
                return GEObüroMain.getNameStatNr(name);
            }

			// Einstellungen, die im Supervisor bestimmt werden
			[XmlIgnore, Browsable(false)]
			public int TableLoadLimit
			{
				// Each supervisor-derived property reads GetSupervisorEinstellungen and stores the
				// result in the shared field. When nothing is loaded it uses its own fallback,
				// here a limit of 400. Because a null result is stored back, the database is asked
				// again on every read until a load succeeds.
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return 400;
					else
						return supervisorEinstellungen.TableLoadLimit;
				}
			}
			/// <summary>
			/// Fallback when no supervisor settings exist: no key (null).
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public string VelvoraGoogleGeocodingApiKey
			{
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return null;
					else
						return supervisorEinstellungen.GoogleGeocodingApiKey;
				}
			}
			/// <summary>
			/// Fallback when no supervisor settings exist: false.
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public bool SaveNotizenAsPlainText
			{
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return false;
					else
						return supervisorEinstellungen.SaveNotizenAsPlainText;
				}
			}
			/// <summary>
			/// Fallback when no supervisor settings exist: true, unlike the logging flag below.
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public bool TrimbleAnalyticsActive
			{
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return true;
					else
						return supervisorEinstellungen.TrimbleAnalyticsActive;
				}
			}
			/// <summary>
			/// Fallback when no supervisor settings exist: false.
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public bool LogTrimbleAnalyticsInDatabase
			{
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return false;
					else
						return supervisorEinstellungen.LogTrimbleAnalyticsInDatabase;
				}
			}

			/// <summary>
			/// Fallback when no supervisor settings exist: false.
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public bool ShowPlausibilitäten
			{
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return false;
					else
						return supervisorEinstellungen.ShowPlausibilitäten;
				}
			}

			/// <summary>
			/// Fallback when no supervisor settings exist: true.
			/// </summary>
			[XmlIgnore, Browsable(false)]
			public bool ActiveMdiFloating
			{
				get
				{
					supervisorEinstellungen = GetSupervisorEinstellungen();
					if (supervisorEinstellungen == null)
						return true; // default
					else
						return supervisorEinstellungen.ActiveMdiFloat;
				}
			}

			/// <summary>
			/// Returns the cached instance, or loads the entry "SupervisorEinstellungen" through
			/// LoadFromDb. Once a load has returned a non-null object and a caller has stored it,
			/// later reads no longer touch the database.
			/// </summary>
			private SupervisorEinstellungen GetSupervisorEinstellungen()
			{
				return supervisorEinstellungen ?? (SupervisorEinstellungen)LoadFromDb(typeof(SupervisorEinstellungen), "SupervisorEinstellungen", null);
			}
			#endregion
			#region Eingangsrechnung
			[ml_Category(5390, "Eingangsrechnungen")]
			[ml_Description(5391, "Vorgangsart für das der Eingangsrechnung zugeordnete Dokument")]
            [ml_DisplayName(5392, "Vorgangsart Eingangsrechnung")]
			public Vorgangsart VorgangsartEingangsrechnung
			{
				// Replaces null with Vorgangsart.Empty on read, so callers always get an object.
				get
				{
					if (vorgangsartEingangsrechnung == null)
						vorgangsartEingangsrechnung = Vorgangsart.Empty;
					return vorgangsartEingangsrechnung;
				}
				set { vorgangsartEingangsrechnung = value; }
			}

			[ml_Category(5390, "Eingangsrechnungen")]
			[ml_Description(5393, "Nebenkostenart für die Zuordnung der Eingangsrechnung zum Auftrag")]
            [ml_DisplayName(5394, "Nebenkostenart der Eingangsrechnung")]
			public Nebenkostenart NebenkostenartEingangsrechnung
			{
				// Same null replacement with Nebenkostenart.Empty.
				get
				{
					if (nebenkostenartEingangsrechnung == null)
						nebenkostenartEingangsrechnung = Nebenkostenart.Empty;
					return nebenkostenartEingangsrechnung;
				}
				set { nebenkostenartEingangsrechnung = value; }
			}
			#endregion

            #region Dienstreisekosten

            [ml_Category(1211, "Dienstreise")]
            [Description("Einstellungen für Reisekosten die seit dem 01.01.2022 erfolgten")]
            [DisplayName("Reisekosten ab dem 01.01.2022")]
            [DienstreiseAttribute, TypeConverter(typeof(ExtendedPropertyConverter))]
            public DienstreiseSettingsFrom2022 DienstreiseFrom2022
            {
                // Creates default travel-cost settings on first read, except while loading is set.
                // During a load the getter can return null, and the loaded value arrives through
                // the setter.
                get
                {
                    if (dienstreiseFrom2022 == null && !loading)
                        dienstreiseFrom2022 = new DienstreiseSettingsFrom2022();
                    return dienstreiseFrom2022;
                }
                set { dienstreiseFrom2022 = value; }
            }

            [ml_Category(1211, "Dienstreise")]
            [Description("Einstellungen für Reisekosten die vor dem 01.01.2022 erfolgten")]
            [DisplayName("Reisekosten vor dem 01.01.2022")]
            [DienstreiseAttribute, TypeConverter(typeof(ExtendedPropertyConverter))]
            public DienstreiseSettingsBefore2022 DienstreiseBefore2022
            {
                // Same lazy creation as DienstreiseFrom2022, also suppressed while loading.
                get
                {
                    if (dienstreiseBefore2022 == null && !loading)
                        dienstreiseBefore2022 = new DienstreiseSettingsBefore2022();
                    return dienstreiseBefore2022;
                }
                set { dienstreiseBefore2022 = value; }
            }

            [ml_Category(1211, "Dienstreise")]
            [DienstreiseAttribute]
            [ml_Description(5435, "Max. Anzahl Textzeilen auf einer Seite des Ausdrucks im Dialog Reisekosten (1 bis 3 Textzeilen für 1 Dienstreise)"), ml_DisplayName(5436, "Textzeilen pro Seite des Reisekosten-Ausdrucks")]
            [DefaultValue(30)]
            public int anzahlZeilenReisekosten { get; set; }

            [ml_Category(1211, "Dienstreise")]
            [DienstreiseAttribute]
            [ml_Description(5437, "Name der Übergabedatei an die FiBu im Dialog Reisekosten"), ml_DisplayName(5438, "Dateiname in Reisekosten")]
            [DefaultValue("")]
            public string dateinameReisekosten { get; set; }

            [ml_Category(1211, "Dienstreise")]
            [DienstreiseAttribute]
            [ml_Description(5439, "Stundengrenze, ab der ein Tag (wenn Std. > Stundengrenze) als Außendiensttag im Dialog Reisekosten ausgegeben wird"), ml_DisplayName(5440, "Stundengrenze")]
            [DefaultValue(0)]
            public int Stundengrenze { get; set; }

            #endregion

            #region Suchobjekte

            /// <summary>
            /// Default search objects with consecutive indexes 0 to 4 and their table names;
            /// Tagebuch and SQL have no table. readonly fixes only the array reference, so its
            /// elements can still be changed.
            /// </summary>
            public static readonly SuchObjekt[] DefaultSuchobjekte = {
                new SuchObjekt("Auftrag", 0, "GBAuftrag"),
                new SuchObjekt("Adresse", 1, "GBAdresse"),
                new SuchObjekt("Rechnung", 2, "GBRechnung"),
                new SuchObjekt("Tagebuch", 3, null),
                new SuchObjekt("SQL", 4, null)
        };
            #endregion

			public static int aktuelleFirma = -1;

			#region Editoren/Converter/... für Properties
			/// <summary>
			/// Opens a folder dialog, starting at the application's base directory when no value
			/// exists yet. Cancelling returns the previous value, and the dialog is disposed in
			/// either case.
			/// </summary>
			public class VerzeichnisEditor : System.Windows.Forms.Design.FolderNameEditor
			{
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FolderBrowserDialog folder = new FolderBrowserDialog();
					folder.ShowNewFolderButton = true;
					if(value == null) value = AppDomain.CurrentDomain.BaseDirectory;
					folder.SelectedPath = value as string;
					if(folder.ShowDialog() == DialogResult.OK) value = folder.SelectedPath;
					folder.Dispose();
					return value;
				}
			}

			/// <summary>
			/// Inherits FontEditor for its modal "..." button. Each chosen folder is appended to
			/// the ';'-separated list that DatenPfad later splits: "C:\A" plus a new choice "D:\B"
			/// gives "C:\A;D:\B". Cancelling returns the old text.
			/// </summary>
			public class TechnPfadEditor : System.Drawing.Design.FontEditor
			{
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FolderBrowserDialog folder = new FolderBrowserDialog();
					if (folder.ShowDialog() == DialogResult.OK)
					{
						if (value.ToString().Length > 0)
							return value.ToString() + ";" + folder.SelectedPath;
						else
							return folder.SelectedPath;
					}
					return value.ToString();
				}
			}

			/// <summary>
			/// Shows "..." as the text of any T value, while ExpandableObjectConverter still lets
			/// the grid expand it into sub-properties.
			/// </summary>
			public class GenericExpandableObjectConverter<T> : ExpandableObjectConverter
			{
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if(destinationType == typeof(T)) return true;
					return base.CanConvertTo(context, destinationType);
				}

				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					if(destinationType == typeof(string) && value is T) return "...";
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			/// <summary>
			/// Returns the dialog's WortListe whatever button closed it.
			/// </summary>
			private class WortIndexEditor : System.Drawing.Design.FontEditor
			{
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FormWortIndex frm = new FormWortIndex();
					frm.ShowDialog(GEObüroMain.gbform);
					return frm.WortListe;
				}
			}

			/// <summary>
			/// Starts the dialog with the current array, or an empty one when the value is null or
			/// of another type. Only OK replaces the value, with a new array built from WmsDataSet.
			/// </summary>
			private class WMSSettingsEditor : System.Drawing.Design.FontEditor
			{
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					var frm = new WMSSettingsForm();
					frm.Init(value as WMSData[] ?? new WMSData[0]);
					frm.ShowDialog(GEObüroMain.gbform);
					if(frm.DialogResult != DialogResult.OK) return value;

					return frm.WmsDataSet.ToArray();
				}
			}

			/// <summary>
			/// Converts a List&lt;string&gt; to and from one line, joining with ", " and splitting
			/// on exactly ", ". "a, b" round-trips to two items, but "a,b" stays one item.
			/// </summary>
			private class GenericStringListConverter : TypeConverter
			{
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					return destinationType == typeof(string);
				}

				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					return string.Join(", ", ((List<string>)value).ToArray());
				}

				public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
				{
					return sourceType == typeof(string);
				}

				public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
				{
					return new List<string>(((String)value).Split(new string[] { ", " }, StringSplitOptions.None));
				}
			}

			/// <summary>
			/// Lets the user choose in FormAnzeigenFür, in Kurzname mode, starting from the current
			/// text; OK returns the new ComboListe and any other result keeps the old value.
			/// </summary>
			private class KurznameAnzeigenFürEditor : System.Drawing.Design.FontEditor
			{
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FormAnzeigenFür frm = new FormAnzeigenFür(FormAnzeigenFür.AnzeigenFürEnum.Kurzname, value.ToString(), GBDB.Instance);
					frm.ShowDialog(GEObüroMain.gbform);
					if(frm.DialogResult == DialogResult.OK) return frm.ComboListe;
					else return value;
				}
			}

			/// <summary>
			/// Zeigt eine Adresse (ihre ID) mit ihrem Namen an.
			/// </summary>
			public class AdressConverter : TypeConverter
			{
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
				}

				/// <summary>
				/// Non-numeric or null values show as an empty cell. Otherwise the address name is
				/// read for that ID, and an unknown ID also gives an empty string.
				/// </summary>
				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					if (destinationType == typeof(string))
					{
						int id;
						// No address, or none chosen yet, is shown as an empty cell.
						if (value == null || !int.TryParse(value.ToString(), out id))
							return string.Empty;
						// The name expression comes from AdressDataManager.AdressName formatted
						// with "', ' +"; the ID itself is passed as the parameter for the "?"
						// placeholder.
						string sql = "SELECT " + string.Format(new AdressDataManager().AdressName, "', ' +") + " FROM GBAdresse WHERE ID=?";
						return GBDB.Instance.ExecuteScalar<string>(sql, id) ?? string.Empty;
					}
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			/// <summary>
			/// Editor, um eine Adresse auswählen zu können; liefert ihre ID.
			/// </summary>
			public class AdressEditor : System.Drawing.Design.FontEditor
			{
				/// <summary>
				/// Offers every address, not only current ones (ForceNurLaufendeEinträge = false),
				/// and preselects the current ID when it parses. XtraControlBox returns null when
				/// nothing is confirmed.
				/// </summary>
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					var comboBox = new GBComboBoxAdresse { Dock = DockStyle.Fill, ForceNurLaufendeEinträge = false };
					var comboBoxProvider = new ComboBoxProvider(comboBox);
					int id;
					if (value != null && int.TryParse(value.ToString(), out id))
						comboBoxProvider.Value = id;
					int? adresseId = XtraControlBox<int?>.Show(GEObüroMain.gbform, context?.PropertyDescriptor?.DisplayName, ml.ml_string(694, "Adresse:"), comboBoxProvider, false);
					// Cancelling keeps the old value.
					return adresseId.HasValue ? adresseId.Value : value;
				}
			}

			/// <summary>
			/// Editor, um die Felder für die Anzeige einer Farbe auswählen zu können.
			/// </summary>
			private class FarbeAnzeigenFürEditor : FontEditor
			{
				/// <summary>
				/// Same flow as KurznameAnzeigenFürEditor, but FormAnzeigenFür runs in Farbe mode.
				/// </summary>
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FormAnzeigenFür form = new FormAnzeigenFür(FormAnzeigenFür.AnzeigenFürEnum.Farbe, value.ToString(), GBDB.Instance);
					form.ShowDialog(GEObüroMain.gbform);
					return form.DialogResult == System.Windows.Forms.DialogResult.OK ? form.ComboListe : value;
				}
			}

			public class UmsatzsteuerEditor : FontEditor
			{
				/// <summary>
				/// context.Instance must be a FilterTypeDescriptor; its SelectedObject is the
				/// settings object given to the controller, along with an account repository, a
				/// check for the BS_FIBU or BS_FIBUXL module and a lazily created user
				/// communicator. Its result comes from the wizard working on that settings object,
				/// not from the return value, which is always null.
				/// </summary>
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					var controller = new UmsatzsteuerController(
						((FilterTypeDescriptor)context.Instance).SelectedObject as IGEObüroEinstellungen, 
						new KontoRepository(GBDB.Instance), 
						() => GEObüroMain.LizenzManager.Module.BS_FIBU || GEObüroMain.LizenzManager.Module.BS_FIBUXL,
						new Lazy<IUserCommunicator>(() => Core.Forms.CoreFactory.CreateUserCommunicator(null)));
					controller.ViewModel = new UmsatzsteuerWizardViewModel(controller);
					using (var form = new UmsatzsteuerWizardForm(controller.ViewModel))
						form.ShowDialog();

					return null;
				}
			}

			public class SuchObjektEditor : FontEditor
			{
				/// <summary>
				/// Edits a copy in FormSuchObjekte. On OK it sets the static
				/// GBComboBoxSuche.Changed flag before returning the new array; on cancel the old
				/// array is kept.
				/// </summary>
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FormSuchObjekte form = new FormSuchObjekte((SuchObjekt[])value);
					form.ShowDialog(GEObüroMain.gbform);
					if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
					{
						GBComboBoxSuche.Changed = true;
						return form.ResultArray;
					}
					return value;
				}
			}

			public class MultipleOptionsConverter : TypeConverter
			{
				/// <summary>
				/// Claims every target type; only non-null values shown as strings become "...",
				/// and everything else goes to the base converter.
				/// </summary>
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					return true;
				}

				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					if (destinationType == typeof(string) && value != null)
						return "...";
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			public class SuchObjektConverter : TypeConverter
			{
				/// <summary>
				/// Shows a search-object array as "..." in the grid; the array itself is edited
				/// through SuchObjektEditor.
				/// </summary>
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if (destinationType == typeof(SuchObjekt[]))
						return true;
					return base.CanConvertTo(context, destinationType);
				}

				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					if (destinationType == typeof(string) && value is SuchObjekt[])
						return "...";
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			public class FeiertagEditor : FontEditor
			{
				/// <summary>
				/// Preselects the current holidays; value as Feiertag[] passes null for any other
				/// type. Only OK returns the new array.
				/// </summary>
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					FormFeiertage form = new FormFeiertage();
					form.SetSelectedFeiertage(value as Feiertag[]);
					form.ShowDialog(GEObüroMain.gbform);
					if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
						return form.ResultArray();
					return value;
				}
			}

			public class FeiertagConverter : TypeConverter
			{
				/// <summary>
				/// Shows a holiday array as "..." in the grid, paired with FeiertagEditor for the
				/// actual editing.
				/// </summary>
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if (destinationType == typeof(Feiertag[]))
						return true;
					return base.CanConvertTo(context, destinationType);
				}

				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					if (destinationType == typeof(string) && value is Feiertag[])
						return "...";
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			private class StringFontEditor : FontEditor
			{
				/// <summary>
				/// Keeps a font as the text "Name;Size" with an invariant-culture size, for example
				/// "Arial;9.75". Text without exactly two parts opens the dialog with no font, and
				/// a null value returns an empty string without opening it.
				/// </summary>
				public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
				{
					if (value == null)
						return string.Empty;

					Font font = null;
					string[] parts = ((string)value).Split(new char[] { ';' });

					if (parts.Length == 2)
						font = new Font(parts[0], Convert.ToSingle(parts[1], CultureInfo.InvariantCulture));

					font = base.EditValue(context, provider, font) as Font;

					// A null font from the base editor is stored as an empty string rather than a
					// font text.
					if (font == null)
						return string.Empty;
					else
						return font.Name + ";" + font.Size.ToString(CultureInfo.InvariantCulture);
				}
			}

			private class LandConverter : ExpandableObjectConverter
			{
				/// <summary>
				/// Always shows an empty string, so the grid row stays blank while
				/// ExpandableObjectConverter still offers the sub-properties.
				/// </summary>
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if (destinationType == typeof(string))
						return true;
					return base.CanConvertTo(context, destinationType);
				}

				public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
				{
					if (destinationType == typeof(string))
						return string.Empty;
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			public class MoneyConverter : TypeConverter
			{
				public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
				{
					if (sourceType == typeof(string))
						return true;
					return base.CanConvertFrom(context, sourceType);
				}

				/// <summary>
				/// Parses with NumberStyles.Currency in the current culture, so under de-DE
				/// "1.234,50 €" gives 1234.50m. Blank or unparsable text gives null, not an
				/// exception.
				/// </summary>
				public override object ConvertFrom(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value)
				{
					if (value is string)
					{
						decimal betrag;
						if (string.IsNullOrWhiteSpace((string)value) || !decimal.TryParse((string)value, NumberStyles.Currency, CultureInfo.CurrentCulture, out betrag))
							return null;
						return betrag;
					}
					return base.ConvertFrom(context, culture, value);
				}

				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if (destinationType == typeof(string))
						return true;
					return base.CanConvertTo(context, destinationType);
				}

				/// <summary>
				/// Formats a non-null decimal with the current culture's currency format ("C"); the
				/// cast expects a decimal.
				/// </summary>
				public override object ConvertTo(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value,
					Type destinationType)
				{
					if (destinationType == typeof(string) && value != null)
						return ((decimal)value).ToString("C");
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			public class ZeitConverter : TypeConverter
			{
				public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
				{
					if (sourceType == typeof(string))
						return true;
					return base.CanConvertFrom(context, sourceType);
				}

				/// <summary>
				/// Reads "H:MM" by swapping ':' for the culture's decimal separator before parsing.
				/// Hours and minutes come from GBTimeTextBox and are limited to 0–59 minutes and
				/// 0–23 hours, and any hour above 23 becomes 23:59. The returned float holds the
				/// hour before the separator and the minute number after it.
				/// </summary>
				public override object ConvertFrom(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value)
				{
					if (value is string)
					{
						string zeitText = (string)value;
						float zeit = float.Parse(zeitText.Replace(":", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
						int minuten = GBTimeTextBox.ConvertFloat2Minuten(zeit);
						if (minuten > 59)
							minuten = 59;
						if (minuten < 0)
							minuten = 0;
						int stunden = GBTimeTextBox.ConvertFloat2Stunden(zeit);
						if (stunden < 0)
							stunden = 0;
						if (stunden > 23)
						{
							stunden = 23;
							minuten = 59;
						}
						return float.Parse(string.Format("{0}{1}{2}", stunden, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, minuten));
					}
					return base.ConvertFrom(context, culture, value);
				}

				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if (destinationType == typeof(string))
						return true;
					return base.CanConvertTo(context, destinationType);
				}

				/// <summary>
				/// Reverses the parse format: 8.3f prints under de-DE as "8,30" with "f2" and is
				/// shown as "8:30".
				/// </summary>
				public override object ConvertTo(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value,
					Type destinationType)
				{
					if (destinationType == typeof(string))
						return ((float)value).ToString("f2").Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ":");
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			/// <summary>
			/// Converter, der Pfadinfo und String wandelt.
			/// </summary>
			private class PfadConverter : TypeConverter
			{
				public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
				{
					if (destinationType == typeof(string))
						return true;
					return base.CanConvertTo(context, destinationType);
				}

				public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
				{
					if (sourceType == typeof(string) || sourceType == typeof(PfadInfo))
						return true;
					return base.CanConvertFrom(context, sourceType);
				}

				/// <summary>
				/// Only text typed into a grid row whose current value is a PfadInfo is handled:
				/// that existing instance gets the new Pfad and is returned. Any other case goes to
				/// the base converter.
				/// </summary>
				public override object ConvertFrom(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value)
				{
					if (value is string)
					{
						GridItem gridItem = context as GridItem;
						if (gridItem != null)
						{
							PfadInfo pfadInfo = gridItem.Value as PfadInfo;
							if (pfadInfo != null)
							{
								pfadInfo.Pfad = value.ToString();
								return pfadInfo;
							}
						}
					}
					return base.ConvertFrom(context, culture, value);
				}

				/// <summary>
				/// Shows only the Pfad text of the PfadInfo; the cast expects a PfadInfo value.
				/// </summary>
				public override object ConvertTo(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value,
					Type destinationType)
				{
					if (destinationType == typeof(string))
						return ((PfadInfo)value).Pfad;
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			public class ProzentConverter : SingleConverter
			{
				/// <summary>
				/// Replaces '%' with a space, so "12,5 %" reaches SingleConverter as a number with
				/// surrounding spaces.
				/// </summary>
				public override object ConvertFrom(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value)
				{
					if (value is string)
						value = ((string)value).Replace('%', ' ');
					return base.ConvertFrom(context, culture, value);
				}

				/// <summary>
				/// Displays any value with " %" appended, for example 12.5 as "12.5 %" or "12,5 %"
				/// depending on the culture's ToString.
				/// </summary>
				public override object ConvertTo(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value,
					Type destinationType)
				{
					if (destinationType == typeof(string))
						return value.ToString() + " %";
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}

			public class MonatConverter : Int32Converter
			{
				/// <summary>
				/// Maps a month name of the current culture, ignoring case, to its 0-based index,
				/// so under de-DE "März" gives 2. Text that matches no month gives 12.
				/// </summary>
				public override object ConvertFrom(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value)
				{
					int monat = 0;
					foreach (string monthName in DateTimeFormatInfo.CurrentInfo.MonthNames)
					{
						if (string.Compare(monthName, value as string, true) == 0)
							return monat;
						++monat;
					}
					return 12;
				}

				/// <summary>
				/// Indexes 0–11 show the month name, and any other int shows as an empty string.
				/// </summary>
				public override object ConvertTo(
					ITypeDescriptorContext context,
					CultureInfo culture,
					object value,
					Type destinationType)
				{
					if (destinationType == typeof(string) && value is int)
					{
						int monat = (int)value;
						if (monat < 0 || monat > 11)
							return string.Empty;
						return DateTimeFormatInfo.CurrentInfo.MonthNames[(int)value];
					}
					return base.ConvertTo(context, culture, value, destinationType);
				}

				public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
				{
					return true;
				}

				/// <summary>
				/// Offers the culture's MonthNames array, which has a thirteenth, empty entry; that
				/// entry maps back to 12 and shows as empty.
				/// </summary>
				public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
				{
					return new TypeConverter.StandardValuesCollection(DateTimeFormatInfo.CurrentInfo.MonthNames);
				}
			}
			#endregion
		}
	}
}
