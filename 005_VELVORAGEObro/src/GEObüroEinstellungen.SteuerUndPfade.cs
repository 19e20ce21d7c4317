/*
 * Holds part of the GEObüro settings object: VAT rates, the offer and invoice number counters, the
 * SEPA creditor id, dunning fees and interest rates, data and template directories. Most values
 * are loaded lazily into backing fields through inherited helpers such as evtlConvert,
 * ReadInstallation and ReadLongParameter, and some setters write back to parameters or
 * installation settings. When IsFirmaAktiv reports the BSMULTIN module, the counters and the
 * creditor id are read from and written to the GBFirma row whose id is aktuelleFirma, so that
 * field must be set before they are used. Counter setters run inside a GBDB transaction and move
 * past numbers already present in the offer or invoice table.
 */
#region Using Directives

using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;

#endregion

namespace VELVORA.GEObüro
{
   public partial class Parameter
   {
      public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme,
         ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad,
         ITagegeldAutomatikParameter, IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
      {
         #region Properties

         /// <summary />
         [ml_Category(674, "Allgemein")]
         [Rechnungsdaten]
         [ml_Description(5168, "ermäßigter Prozentsatz der Umsatzsteuer")]
         [TypeConverter(typeof(ProzentConverter))]
         [ml_DisplayName(5169, "Umsatzsteuer ermäßigt")]
         [RefreshProperties(RefreshProperties.All)]
         [Browsable(false)]
         public float UmsatzsteuerErmäßigt
         {
            get
            {
               // The stored parameter is named UmsatzsteuerNiedrig, not after the property, and
               // the setter writes under that same name.
               evtlConvert(ref _UmsatzsteuerErmäßigt, "UmsatzsteuerNiedrig", 7F, false);
               return _UmsatzsteuerErmäßigt;
            }
            set
            {
               // The guard tests the rate already held, not the new value; the backing field is
               // updated either way. The rate is stored times 100 as text, so a value of 0.07 is
               // written as "7".
               if (_UmsatzsteuerErmäßigt >= 0)
                  WriteStringParameter("UmsatzsteuerNiedrig", (100 * value).ToString());
               _UmsatzsteuerErmäßigt = value;
            }
         }

         /// <summary />
         [ml_Category(674, "Allgemein")]
         [Rechnungsdaten]
         [ml_Description(5170, "alter Normalsatz der Umsatzsteuer")]
         [TypeConverter(typeof(ProzentConverter))]
         [ml_DisplayName(5171, "Alte Umsatzsteuer")]
         [Browsable(false)]
         public float UmsatzsteuerAlt
         {
            get
            {
               // Reads the old rate through evtlConvert under UmsatzsteuerAlt with a fallback of
               // 0.
               evtlConvert(ref _UmsatzsteuerAlt, "UmsatzsteuerAlt", 0, false);
               // Only a positive rate is copied into UmsatzsteuerAltCache, so a zero read leaves
               // an earlier cached value in place.
               if (_UmsatzsteuerAlt > 0)
                  UmsatzsteuerAltCache = _UmsatzsteuerAlt;
               return _UmsatzsteuerAlt;
            }
            set
            {
               // Stored like the other rates, times 100 as text under the parameter the getter reads.
               _UmsatzsteuerAlt = value;
               // A negative value stays in memory but is never written to the parameter store.
               if (value >= 0)
                  WriteStringParameter("UmsatzsteuerAlt", (100 * value).ToString());
            }
         }

         /// <summary />
         [ml_Category(674, "Allgemein")]
         [Rechnungsdaten]
         [ml_Description(5172, "alter erniedrigter Prozentsatz der Umsatzsteuer")]
         [TypeConverter(typeof(ProzentConverter))]
         [ml_DisplayName(5173, "Alte ermäßigte Umsatzsteuer")]
         [Browsable(false)]
         public float UmsatzsteuerErmäßigtAlt
         {
            get
            {
               // Same pattern as UmsatzsteuerAlt, under the parameter name UmsatzsteuerAltNiedrig.
               evtlConvert(ref _UmsatzsteuerErmäßigtAlt, "UmsatzsteuerAltNiedrig", 0, false);
               // Only a positive rate updates UmsatzsteuerErmäßigtAltCache.
               if (_UmsatzsteuerErmäßigtAlt > 0)
                  UmsatzsteuerErmäßigtAltCache = _UmsatzsteuerErmäßigtAlt;
               return _UmsatzsteuerErmäßigtAlt;
            }
            set
            {
               // Stored like the other rates, times 100 as text under the parameter the getter reads.
               _UmsatzsteuerErmäßigtAlt = value;
               if (value >= 0)
                  WriteStringParameter("UmsatzsteuerAltNiedrig", (100 * value).ToString());
            }
         }

         /// <summary />
         [ml_Category(5174, "Nummernzähler")]
         [Rechnungsdaten]
         [ml_Description(5175, "nächste zu vergebende Angebotsnummer")]
         [XmlIgnore]
         [ml_DisplayName(5176, "Angebotsnummer")]
         public long Angebotsnummer
         {
            get
            {
               // Re-reads the counter from storage at most once per second; further reads within
               // that second return the cached _Angebotsnummer.
               if (DateTime.Now > _angebotstimestamp.AddSeconds(1))
               {
                  _Angebotsnummer = getAngebotsnummer();
                  _angebotstimestamp = DateTime.Now;
               }
               return _Angebotsnummer;
            }
            set
            {
               // While _angebotstimestamp still equals DateTime.MinValue the assignment is ignored
               // completely. Only a getter read or an earlier successful set stamps it.
               if (_angebotstimestamp != DateTime.MinValue)
               {
                  // The free-number search and the counter write share one transaction, so both
                  // commit together or, on any exception, both roll back and the exception is
                  // rethrown.
                  GBDB.Instance.BeginTransaction();
                  try
                  {
                     // The stored counter can end up higher than the assigned value if that number
                     // is already used in gbangebot.
                     _Angebotsnummer = nextNumber(value, "gbangebot");
                     _angebotstimestamp = DateTime.Now;
                     setAngebotsnummer();
                     GBDB.Instance.CommitTransaction();
                  }
                  catch
                  {
                     GBDB.Instance.RollbackTransaction();
                     throw;
                  }
               }
            }
         }

         /// <summary>
         /// Starting at value, counts rows in tableName whose nummer equals the candidate and
         /// increments until no row matches. Example: value 100, with rows 100 and 101 present,
         /// gives 102. The loop issues one query per taken number.
         /// </summary>
         private long nextNumber(long value, string tableName)
         {
            var select = "select count(*) from " + tableName + " where nummer=";
            bool exists = true;

            while (exists)
            {
               string command = select + value.ToString();
               // Under BSMULTIN only rows whose #auftrag belongs to a GBAuftrag of the current
               // company count, so the same number may exist for another company.
               if (GEObüroMain.LizenzManager.Module.BSMULTIN)
                  command += " and #auftrag in (select GBAuftrag.ID from GBAuftrag where #Firma=" + aktuelleFirma.ToString() + ")";
               exists = 0 < (int)GBDB.Instance.CreateCommand(command).ExecuteScalar();
               if (exists)
                  value++;
            }
            return value;
         }

         /// <summary />
         [ml_Category(5177, "Büroinformationen")]
         [ml_DisplayName(5178, "Gläubiger ID")]
         [ml_Description(5179, "Gläubiger ID der SEPA Schnittstelle für Lastschriften.")]
         [XmlIgnore]
         public string GläubigerId
         {
            get
            {
               // Without BSMULTIN the id comes from the parameter store. Otherwise it comes from
               // the GBFirma row, or null when no company is selected.
               if (!IsFirmaAktiv())
                  return ReadStringParameter("GläubigerId", false);

               if (aktuelleFirma < 0)
                  return null;
               return
                  GBDB.Instance.ExecuteScalar<string>(String.Format("select GläubigerId from GBFirma where id={0}", aktuelleFirma));
            }
            set
            {
               // Assignments during loading are dropped, so deserialized values never reach the
               // parameter store or the database.
               if (!loading)
               {
                  if (!IsFirmaAktiv())
                     WriteStringParameter("GläubigerId", value);
                  else
                  {
                     // Unlike the getter, which returns null, writing without a selected company
                     // throws.
                     if (aktuelleFirma < 0)
                        throw new ApplicationException(String.Format("keine Firma gewählt: {0} kann nicht geändert werden", "GläubigerId"));
                     // Single quotes are doubled because the value is embedded in the SQL text.
                     GBDB.Instance.ExecuteNonQuery(String.Format("update GBFirma set GläubigerId='{0}' where id={1}", value?.Replace("'", "''"), aktuelleFirma));
                  }
               }
            }
         }

         /// <summary />
         [ml_Category(5174, "Nummernzähler")]
         [Rechnungsdaten]
         [ml_Description(5180, "nächste zu vergebende Rechnungsnummer")]
         [XmlIgnore]
         [ml_DisplayName(5181, "Rechnungsnummer")]
         public long Rechnungsnummer
         {
            get
            {
               // Same one-second read cache as Angebotsnummer, using _rechnungtimestamp.
               if (DateTime.Now > _rechnungtimestamp.AddSeconds(1))
               {
                  _Rechnungsnummer = getRechnungsnummer();
                  _rechnungtimestamp = DateTime.Now;
               }
               return _Rechnungsnummer;
            }
            set
            {
               // Ignored while _rechnungtimestamp is DateTime.MinValue, like the Angebotsnummer
               // setter.
               if (_rechnungtimestamp != DateTime.MinValue)
               {
                  GBDB.Instance.BeginTransaction();
                  try
                  {
                     // The stored counter skips any number already present in gbrechnung.
                     _Rechnungsnummer = nextNumber(value, "gbrechnung");
                     _rechnungtimestamp = DateTime.Now;
                     setRechnungsnummer();
                     GBDB.Instance.CommitTransaction();
                  }
                  catch
                  {
                     GBDB.Instance.RollbackTransaction();
                     throw;
                  }
               }
            }
         }

         /// <summary />
         public long GetNextRechnungsNummer(int firma)
         {
            // Sets the company first, because getNummer and setNummer read aktuelleFirma when
            // BSMULTIN is active.
            aktuelleFirma = firma;

            // Reads and writes the counter through the global GEObüroMain.GBEinstellungen
            // instance, not necessarily this one.
            Parameter.GEObüroEinstellungen gbe = GEObüroMain.GBEinstellungen;
            long rnr = gbe.Rechnungsnummer;
            // Stores the next counter, which nextNumber may raise further. Example: rnr 500 is
            // returned and 501 is stored, or 502 if invoice 501 already exists.
            gbe.Rechnungsnummer = rnr + 1;

            // Zero is what getNummer yields for a missing company or a NULL column. This check
            // comes after the increment, so the counter has already been written.
            if (rnr == 0)
               throw new ApplicationException(ml.ml_string(2687, "es konnte keine Rechnungsnummer vergeben werden"));
            return rnr;
         }

         private long getAngebotsnummer()
         {
            long nummer = getNummer("Angebotsnr", "Angebotsnummer");
            // A negative stored offer number is replaced by 1. Zero and the invoice counter are
            // not adjusted this way.
            if (nummer < 0)
               nummer = 1;
            return nummer;
         }

         private long getRechnungsnummer()
         {
            return getNummer("Rechnungsnr", "Rechnungsnummer");
         }

         /// <summary>
         /// Without BSMULTIN the value comes from parameterName in the parameter store. Otherwise
         /// it comes from column spaltenName of the current GBFirma row, and is 0 when no company
         /// is selected or the column is NULL.
         /// </summary>
         private long getNummer(string spaltenName, string parameterName)
         {
            if (!IsFirmaAktiv())
               return (ReadLongParameter(parameterName, false));

            if (aktuelleFirma < 0)
               return 0;
            string command = String.Format("select {0} from GBFirma where id={1}", spaltenName, aktuelleFirma);
            return GBDB.Instance.ExecuteScalar<long?>(command) ?? 0;
         }

         /// <summary>
         /// False when no LizenzManager exists yet, so the parameter store is used before licensing
         /// is set up.
         /// </summary>
         private static bool IsFirmaAktiv()
         {
            return
               GEObüroMain.LizenzManager != null && GEObüroMain.LizenzManager.Module.BSMULTIN;
         }

         private void setAngebotsnummer()
         {
            setNummer("Angebotsnr", "Angebotsnummer", _Angebotsnummer);
         }

         private void setRechnungsnummer()
         {
            setNummer("Rechnungsnr", "Rechnungsnummer", _Rechnungsnummer);
         }

         /// <summary>
         /// Mirrors getNummer. The value is written as text to the parameter store without
         /// BSMULTIN, or to the company's column otherwise. Writing without a selected company
         /// throws.
         /// </summary>
         private void setNummer(string spaltenName, string parameterName, long wert)
         {
            if (!IsFirmaAktiv())
            {
               WriteStringParameter(parameterName, wert.ToString());
               return;
            }

            if (aktuelleFirma < 0)
               throw new ApplicationException(
                  string.Format(ml.ml_string(2045, "keine Firma gewählt: {0} kann nicht geändert werden"),
                                parameterName));
            string command = string.Format("update GBFirma set {0}={1} where id={2}", spaltenName, wert,
                                           aktuelleFirma);
            GBDB.Instance.ExecuteNonQuery(command);
         }

         /// <summary>
         /// Returns the in-memory baseValue unless BSMULTIN is active. In that case it returns the
         /// GBFirma column, or null without a selected company.
         /// </summary>
         private object getFirmaVariable(string spaltenName, object baseValue)
         {
            if (GEObüroMain.LizenzManager == null || !GEObüroMain.LizenzManager.Module.BSMULTIN)
               return baseValue;

            if (aktuelleFirma < 0)
               return null;
            string command;
            command = string.Format("select {0} from GBFirma where id={1}", spaltenName, aktuelleFirma);
            return GBDB.Instance.ExecuteScalar<object>(command);
         }

         /// <summary>
         /// During loading or without BSMULTIN only the ref field is set. Otherwise only the
         /// database row is updated and baseValue keeps its old content.
         /// </summary>
         private void setFirmaVariable(string spaltenName, ref object baseValue, object wert)
         {
            if (loading || !IsFirmaAktiv())
            {
               baseValue = wert;
               return;
            }

            if (aktuelleFirma < 0)
               throw new ApplicationException(
                  string.Format(ml.ml_string(2045, "keine Firma gewählt: {0} kann nicht geändert werden"),
                                spaltenName));
            // The value is written as quoted text with doubled single quotes, whatever its type.
            string command = string.Format("update GBFirma set {0}='{1}' where id={2}", spaltenName,
                                           wert?.ToString().Replace("'", "''"), aktuelleFirma);
            GBDB.Instance.ExecuteNonQuery(command);
         }

         /// <summary />
         [ml_Category(674, "Allgemein")]
         [Rechnungsdaten]
         [ml_Description(5182, "Anzahl der Tage, die bei einer öffentlich rechtlichen Forderung als Frist gewählt werden sollen.")]
         [ml_DisplayName(5183, "Rechnungsfrist öffentlich rechtlich")]
         public int ÖrfFrist
         {
            get
            {
               // A negative backing value means "not yet read" and triggers the installation
               // lookup. The setter changes only memory.
               if (_örfFrist < 0)
                  _örfFrist = ReadIntInstallation("ÖRFFRIST", false);
               return _örfFrist;
            }
            set { _örfFrist = value; }
         }

         /// <summary />
         [ml_Category(1145, "Management-Cockpit")]
         [ml_Description(5184, "Einstellungen zum Übersichtsbereich des Management-Cockpits")]
         [TypeConverter(typeof(GenericExpandableObjectConverter<ÜbersichtEinstellungen>))]
         [ml_DisplayName(152, "Übersicht")]
         public ÜbersichtEinstellungen ÜbersichtEinstellungen
         {
            get
            {
               // Created on first access, so the getter never returns null even after null was
               // assigned.
               if (übersichtEinstellungen == null)
                  übersichtEinstellungen = new ÜbersichtEinstellungen();
               return übersichtEinstellungen;
            }

            set { übersichtEinstellungen = value; }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [ml_Description(5186, "Mahngebühr, die bei freien Rechnungen (keine öffentlich-rechtliche Forderungen) erhoben werden soll")]
         [TypeConverter(typeof(MoneyConverter))]
         [ml_DisplayName(5187, "Mahngebühr")]
         public decimal Mahngebühr
         {
            get
            {
               // Reads the fee through evtlConvert under Mahngebühr with a fallback of zero. The
               // setter changes only the backing field.
               evtlConvert(ref _Mahngebühr, "Mahngebühr", decimal.Zero, true);
               return _Mahngebühr;
            }
            set
            {
               _Mahngebühr = value;
            }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [ml_Description(5188, "Verzugszinssatz, der bei freien Rechnungen (keine öffentlich-rechtliche Forderungen) erhoben wird")]
         [ml_DisplayName(5189, "Zinssatz 1 für Verzugszinsen (aktuell)")]
         [TypeConverter(typeof(ProzentConverter))]
         public float Verzugszinsen
         {
            get
            {
               // Reads the rate through evtlConvert under Verzugszins. The setter only changes
               // memory.
               evtlConvert(ref _VerzugsZinsen, "Verzugszins", 0, true);
               return _VerzugsZinsen;
            }
            set { _VerzugsZinsen = value; }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [ml_Description(5190, "Zinssatz, der vor der aktuellen Verzinsungsstufe galt.")]
         [TypeConverter(typeof(ProzentConverter))]
         [ml_DisplayName(5191, "Zinssatz 1 für Verzugszinsen (alt)")]
         public float VerzugszinsenAlt
         {
            get
            {
               // Reads through evtlConvert under VerzugszinsAlt, also with a fallback of 0.
               evtlConvert(ref _VerzugsZinsenAlt, "VerzugszinsAlt", 0, true);
               return _VerzugsZinsenAlt;
            }
            set { _VerzugsZinsenAlt = value; }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [Editor(typeof(System.Windows.Forms.DateTimePicker),
            typeof(System.Globalization.DateTimeFormatInfo))]
         [ml_Description(5192, "Datum, bis zu dem bei Mahnungen der alte Zinssatz für Verzugszinsen angewendet wird")]
         [ml_DisplayName(5193, "Zinssatz 1 (alt) gilt bis")]
         public DateTime VerzugszinsenAltBis
         {
            get
            {
               // The fallback handed to evtlConvert is one day after DateTime.MinValue rather than
               // MinValue itself.
               evtlConvert(ref _VerzugsZinsenAltBis, "VerzugszinsAltBis", DateTime.MinValue.AddDays(1), true);
               return _VerzugsZinsenAltBis;
            }
            set { _VerzugsZinsenAltBis = value; }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [ml_Description(5194, "Verzugszinssatz, der bei freien Rechnungen (keine öffentlich-rechtliche Forderungen) erhoben wird für Rechtsgeschäfte, an denen ein Verbraucher nicht beteiligt ist")]
         [ml_DisplayName(5195, "Zinssatz 2 für Verzugszinsen (aktuell)")]
         [TypeConverter(typeof(ProzentConverter))]
         public float VerzugszinsenOV
         {
            // Unlike the non-OV rates, the OV values are plain fields with no parameter lookup.
            get { return _VerzugsZinsenOV; }
            set { _VerzugsZinsenOV = value; }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [ml_Description(5196, "Zinssatz, der vor der aktuellen Verzinsungsstufe galt für Rechtsgeschäfte, an denen ein Verbraucher nicht beteiligt ist.")]
         [TypeConverter(typeof(ProzentConverter))]
         [ml_DisplayName(5197, "Zinssatz 2 für Verzugszinsen (alt)")]
         public float VerzugszinsenAltOV
         {
            get { return _VerzugsZinsenAltOV; }
            set { _VerzugsZinsenAltOV = value; }
         }

         /// <summary />
         [ml_Category(5185, "Mahnung")]
         [Editor(typeof(System.Windows.Forms.DateTimePicker),
            typeof(System.Globalization.DateTimeFormatInfo))]
         [ml_Description(5198, "Datum, bis zu dem bei Mahnungen der alte Zinssatz für Verzugszinsen angewendet wird für Rechtsgeschäfte, an denen ein Verbraucher nicht beteiligt ist")]
         [ml_DisplayName(5199, "Zinssatz 2 (alt) gilt bis")]
         public DateTime VerzugszinsenAltBisOV
         {
            get { return _VerzugsZinsenAltBisOV; }
            set { _VerzugsZinsenAltBisOV = value; }
         }


         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [RefreshProperties(RefreshProperties.All)]
         [Description("Stammverzeichnis aller Daten. Wenn Sie dieses Verzeichnis ändern wollen benötigen Sie Schreibrechte im Programmverzeichnis.")]
         [DisplayName("Datenpfad")]
         [PropertyOrder(2)]
         [XmlIgnore]
         public string Basispfad
         {
            get
            {
               // Returns null while saving; otherwise the path comes from DataDirectory rather
               // than a backing field.
               if (saving)
                  return null;
               return DataDirectory.GetDataPath();
            }
            set
            {
               // The value is given a trailing backslash before it is handed to DataDirectory.
               DataDirectory.DeleteOrWritePathToDataDir(PfadMussAufBackslashEnden(value));
               // Stores what the getter now reports, not the raw input, so the installation entry
               // matches DataDirectory.
               WriteInstallation("Datenpfad", Basispfad);
            }
         }

         /// <summary>
         /// Null and empty strings pass through unchanged; "D:\Daten" becomes "D:\Daten\".
         /// </summary>
         private string PfadMussAufBackslashEnden(string value)
         {
            if (string.IsNullOrEmpty(value))
               return value;
            return !value.EndsWith(@"\") ? value + @"\" : value;
         }

         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [ml_DisplayName(5203, "Zip-Ablage")]
         [ml_Description(
            5096,
            "Verzeichnisse, in denen die ZIP-Dateien abgelegt sind. Es besteht die Möglichkeit, mehrere Verzeichnisse über ';' getrennt anzugeben.")]
         [PropertyOrder(1)]
         public string Ablage
         {
            get
            {
               // Loaded once from the installation entry Dokumentablage. A non-empty value that is
               // not a local or network folder is treated as relative to Datenpfad.
               if (_Ablage == null)
               {
                  _Ablage = ReadInstallation("Dokumentablage", false);
                  if (_Ablage.Length > 0 && !IsLocalOrNetworkFolder(_Ablage))
                  {
                     string basePath = ReadInstallation("Datenpfad", false);
                     // Example: Datenpfad "D:\Daten" and Dokumentablage "Zip" give "D:\Daten\Zip".
                     _Ablage = basePath + @"\" + _Ablage;
                  }
               }

               // Every read goes through BuildPath with Basispfad, so the result can differ from
               // the stored _Ablage.
               return BuildPath(_Ablage, "Ablage", Basispfad, false);
            }
            set
            {
               // SplitBasispfad runs before the list is cleaned.
               _Ablage = SplitBasispfad(value);
               // Empty entries are removed before trimming. "A;;B " splits into "A", "", "B " and
               // becomes "A;B".
               var verifyedAblageResult = from ablage in _Ablage.Split(';') where ablage.Length > 0 select ablage.Trim();
               _Ablage = string.Join(";", verifyedAblageResult);
            }
         }

         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [DisplayName("Datei-Ablage")]
         [PropertyOrder(1)]
         public string DateiDirektPfad
         {
            get
            {
               // Built from the stored value with the DMS fallback and Basispfad on every read.
               return BuildPath(dateiDirektPfad, "DMS", Basispfad, false);
            }
            set
            {
               dateiDirektPfad = SplitBasispfad(value);
            }
         }

         /// <summary />
         [Browsable(false)]
         public string _TempPfad { get; set; }


         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [DisplayName("Temporärer GEObüro-Ordner")]
         [PropertyOrder(1)]
         [Description("Legen Sie hier den Pfad fest, in dem GEObüro temporäre Dateien zwischenspeichern kann.")]
         [XmlIgnore]
         public string TempPfad
         {
            // A null backing value means the system temp folder, which is then looked up on each
            // read.
            get => _TempPfad ?? Path.GetTempPath();
            set
            {
               var defaultTempPath = Path.GetTempPath();
               // Blank input, or input equal to the system temp path ignoring case, stores null.
               // This keeps the default following the system setting instead of freezing one path;
               // only _TempPfad is serialized.
               _TempPfad = string.IsNullOrWhiteSpace(value) ||
                           value.Equals(defaultTempPath, StringComparison.OrdinalIgnoreCase) ? null : value;
            }
         }


         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [ml_Description(5206, "Verzeichnisse, in denen die Vorlagen abgelegt werden. Es besteht die Möglichkeit, mehrere Verzeichnisse über ';' getrennt anzugeben.")]
         [ml_DisplayName(5207, "Vorlagenpfad")]
         [PropertyOrder(6)]
         public string Vorlagenpfad
         {
            get
            {
               // Null becomes empty before BuildPath is called, and this also marks the field as
               // no longer "creating".
               if (_Vorlagenpfad == null)
               {
                  _Vorlagenpfad = string.Empty;
               }
               return BuildPath(_Vorlagenpfad, "Vorlagen");
            }
            set
            {
               // The first assignment while the field is still null (for example during loading)
               // is not written back. Later assignments, or any assignment after a read, are saved
               // via the getter's result.
               bool creating = _Vorlagenpfad == null;
               _Vorlagenpfad = SplitBasispfad(value);
               if (!creating) WriteInstallation("Vorlagenpfad", Vorlagenpfad);
            }
         }

         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [DisplayName("Pfad für die AbrechnungsmoduleResults")]
         [PropertyOrder(4)]
         [Browsable(false)]
         public string AbrechnungsmoduleResultsPath
         {
            get
            {
               // Same lazy empty-string initialisation as Vorlagenpfad.
               if (abrechnungsmoduleResultsPath == null)
               {
                  abrechnungsmoduleResultsPath = string.Empty;
               }
               return BuildPath(abrechnungsmoduleResultsPath, "AbrechnungsmoduleResultsPath");
            }
            set
            {
               // As with Vorlagenpfad, only assignments after the field was first set or read are
               // written to the installation settings.
               bool creating = abrechnungsmoduleResultsPath == null;
               abrechnungsmoduleResultsPath = SplitBasispfad(value);
               if (!creating) WriteInstallation("AbrechnungsmoduleResultsPath", AbrechnungsmoduleResultsPath);
            }
         }

         /// <summary />
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [ml_Description(5208,
            "Verzeichnis, in dem das Telefonbuch abgelegt ist. Herunterladen unter http://www.telefoncd.de/")]
         [ml_DisplayName(5209, "Telefonbuchpfad")]
         [PropertyOrder(5)]
         public string Telefonbuchpfad { get; set; }

         /// <summary />
         [Browsable(false)]
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [ml_Description(5210, "Verzeichnisse, in denen die SQL-Dateien abgelegt werden.")]
         [ml_DisplayName(5211, "Statistikpfad")]
         public string Statistikpfad
         {
            // No null normalisation here; the raw field is passed to BuildPath with the Statistik
            // fallback.
            get { return BuildPath(statistikpfad, "Statistik"); }
            set { statistikpfad = SplitBasispfad(value); }
         }

         /// <summary />
         [Browsable(false)]
         [ml_Category(5200, "Verzeichnisse")]
         [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
         [ml_Description(5212, "Verzeichnisse, in denen die Report-Vorlagen abgelegt werden.")]
         [ml_DisplayName(5213, "Reportpfad")]
         public string Reportpfad
         {
            // Passes the raw field to BuildPath with the Reports fallback; the setter only splits
            // and stores.
            get { return BuildPath(_Reportpfad, "Reports"); }
            set { _Reportpfad = SplitBasispfad(value); }
         }

         /// <summary />
         [ml_Category(1009, "Tagebuch")]
         [DisplayName("Min. Stunden/Tag mehrtägig")]
         [Description("Hier kann die Stundenzahl festgelegt werden, die bei mehrtägigen Dienstreisen beim Abfahrt- und Rückkehrtag mindestens verwendet werden soll.")]
         [DefaultValue(0F /*Stundenzahl*/)]
         public float MinStundenMehrtägigesTageGeld { get; set; }

         /// <summary />
         [ml_Category(1009, "Tagebuch")]
         [DisplayName("Arbeitsstunden pro Tag")]
         [Description("Anzeigen eines Fehlers im Formular Tagebuch beim Feld Gesamtstunden, wenn mehr als die hier definierten Stunden eingegeben wurden.")]
         [DefaultValue(null /*Normalarbeitszeit nicht überprüfen*/)]
         public float? StundenProTag { get; set; }

         /// <summary />
         [ml_Category(1009, "Tagebuch")]
         [DisplayName("Kilometersatz je Beifahrer")]
         [Description("Wenn die Anzahl 'Beifahrer' für 'private Kfz' in den Tagezeilen angegeben werden, kann über diese Einstellung definiert werden, welcher Betrag je Beifahrer und km in der Tagegeldbescheinigung berücksichtigt werden soll.")]
         [TypeConverter(typeof(MoneyConverter))]
         [DefaultValue(null /*kein Beifahrer-Zuschlag*/)]
         public decimal? KilometersatzJeBeifahrer { get; set; }

         /// <summary />
         [ml_Category(1009, "Tagebuch")]
         [DisplayName("Österreichische Tagegelder je Stunde (steuerfrei)")]
         [Description("Für die Berechnung der Tagegelder in Österreich kann hier der Stundensatz für steuerfreie Tagegelder festgelegt werden, der bei der automatischen Berechnung im Tagebuch verwendet wird.")]
         [TypeConverter(typeof(MoneyConverter))]
         [DefaultValue(null)]
         public decimal? TagegeldJeStdSteuerfrei { get; set; }
         #endregion Properties
      }
   }
}
