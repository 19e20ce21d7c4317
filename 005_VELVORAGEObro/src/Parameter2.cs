/*
 * Holds the diary, payroll and financial-accounting settings of the main settings class, and the
 * helpers that turn stored paths into usable ones. Many getters load lazily: while the backing
 * field still holds its marker value (null or negative), they read a legacy installation entry or
 * query the database, cache the result and return it, and setters simply overwrite the cache. Path
 * settings are kept relative to the base path through SplitBasispfad and expanded on read through
 * BuildPath and dobuildPath, which also handle semicolon-separated lists. GetAllePfade uses
 * reflection to collect every property marked with a path editor, on this object and on the
 * members of its ExtendedPropertyCollection properties. Some loaders fill several settings at
 * once: convertTageWarn sets both tolerances, the Abfahrt getter also sets Rückkehr, and
 * ConvertFibu also sets FibuFormat and FibuVerfahren.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Forms.Components;
using VELVORA.GEObüro.Windows.Forms;
using System.Collections;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro
{
    public partial class Parameter
    {

        public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad, ITagegeldAutomatikParameter, Abrechnungsmodule.KoStat.IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
        {
            /// <summary>
            /// The value has no installation entry of its own. On first read it comes from the
            /// aussen column of the GBTätigkeitsart row with ID 1 and is cached in the nullable
            /// field. After that the database is not asked again unless the field is reset to null.
            /// </summary>
            [ml_Category(1009, "Tagebuch")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(false)]
            [ml_Description(5243, "wenn aktiv, wird der Erholungsurlaub stundenweise anstelle tageweise abgerechnet")]
            [ml_DisplayName(5244, "Urlaub stundenweise")]
            public bool Urlaubstundenweise
            {
                get
                {
                    if (_urlaubstundenweise == null)
                    {
                        _urlaubstundenweise = (bool)GBDB.Instance.CreateCommand("select aussen from GBTätigkeitsart where ID=1").ExecuteScalar();
                    }
                    return (bool)_urlaubstundenweise;
                }
                set
                {
                    _urlaubstundenweise = value;
                }
            }

            /// <summary>
            /// Null means no rate has been entered; together with TagegeldJeStdSteuerfrei this
            /// decides whether IsTagegeldAutomatikAktiv is true.
            /// </summary>
            [DisplayName("Österreichische Tagegelder je Stunde (steuerpflichtig)")]
            [ml_Category(1009, "Tagebuch")]
            [Description("Für die Berechnung der Tagegelder in Österreich kann hier der Stundensatz für steuerpflichtige Tagegelder festgelegt werden, der bei der automatischen Berechnung im Tagebuch verwendet wird.")]
            [TypeConverter(typeof(MoneyConverter))]
            [DefaultValue(null)]
            public decimal? TagegeldJeStdSteuerpflichtig { get; set; }

            /// <summary>
            /// Only HasValue is checked, so a rate of 0 still counts as set. For example,
            /// steuerfrei 2.5 with steuerpflichtig null gives false, while steuerfrei 0 with
            /// steuerpflichtig 0 gives true.
            /// </summary>
            public bool IsTagegeldAutomatikAktiv()
            {
                return this.TagegeldJeStdSteuerfrei.HasValue && this.TagegeldJeStdSteuerpflichtig.HasValue;
            }


            [ml_DisplayName(5215, "Auftrags-/Mitarbeiterstunden trennen")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5214, "Aktiviert das getrennte Speichern der Stunden zu Mitarbeiter und Auftrag. Wenn 'Ja' werden im 'Auftrag bearbeiten' Formular unter Stunden nur die Auftragsstunden erfasst und nicht die Mitarbeiterstunden. Dies erreicht man nur über das 'Tagebuch bearbeiten' Formular.")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(true)]
            public bool AuftragsMitarbeiterstundenTrennen { get; set; }

            [ml_DisplayName(5217, "Uhrzeit in Tagebuch speichern")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5216, "aktiviert das Speichern der Uhrzeit in jedem Tagebucheintrag")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(false)]
            public bool TagezeileUhrzeit { get; set; }

            /// <summary>
            /// This and the next two surcharges are hidden from the property grid by
            /// Browsable(false) but stay public, so code can still read and assign them; values go
            /// through ProzentConverter.
            /// </summary>
            [Browsable(false)]
            [ml_DisplayName(5219, "Überstunden-Aufschlag")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5218, "Dieser Wert wird in der Kalkulation verwendet.")]
            [TypeConverter(typeof(ProzentConverter))]
            [DefaultValue(0.0f)]
            public float ÜberstundenAufschlag { get; set; }

            [Browsable(false)]
            [ml_DisplayName(5220, "Nacht-Aufschlag")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5218, "Dieser Wert wird in der Kalkulation verwendet.")]
            [TypeConverter(typeof(ProzentConverter))]
            [DefaultValue(0.0f)]
            public float NachtAufschlag { get; set; }

            [Browsable(false)]
            [ml_DisplayName(5221, "Feiertags-Aufschlag")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5218, "Dieser Wert wird in der Kalkulation verwendet.")]
            [TypeConverter(typeof(ProzentConverter))]
            [DefaultValue(0.0f)]
            public float FeiertagsAufschlag { get; set; }

            /// <summary>
            /// With the defaults 20.0 and 6.0 the start value is larger than the end value, so the
            /// night window runs across midnight.
            /// </summary>
            [ml_DisplayName(5222, "Nachtzeit von")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5223, "Uhrzeit, ab wann Nachtzuschlag gewährt wird.")]
            [DefaultValue(20.0f)]
            [TypeConverter(typeof(ZeitConverter))]
            public float NachtzeitVon { get; set; }

            [ml_DisplayName(5224, "Nachtzeit bis")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5223, "Uhrzeit, ab wann Nachtzuschlag gewährt wird.")]
            [DefaultValue(6.0f)]
            [TypeConverter(typeof(ZeitConverter))]
            public float NachtzeitBis { get; set; }

            [ml_DisplayName(5226, "Überstundentoleranz")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5225, "legt fest, ab wieviel Überstunden beim Speichern von Tagebüchern eine Warnung ausgegeben wird.")]
            public float UeberstundenToleranz
            {
                // A negative field marks the tolerance as not loaded. The legacy TAGEWARN entry is
                // tried first; if the field is still negative afterwards (entry empty, unparsable
                // or holding a negative number), it falls back to 0.5.
                get
                {
                    if (ueberstundenToleranz < 0f)
                        convertTageWarn();
                    if (ueberstundenToleranz < 0f)
                        ueberstundenToleranz = .5f;
                    return ueberstundenToleranz;
                }

                // Storing the absolute value keeps the field non-negative after any assignment, so
                // a set value never triggers the legacy load again; assigning -2 stores 2.
                set { ueberstundenToleranz = Math.Abs(value); }
            }

            /// <summary>
            /// Reads TAGEWARN as space-separated numbers, the first for overtime and the second for
            /// missing hours, parsed with invariant culture so a dot is the decimal mark. "1 0.5"
            /// gives 1 and 0.5. Both fields are written whichever getter made the call. Parse
            /// errors are swallowed: a bad first token leaves both fields unchanged, and a bad
            /// second token keeps the first value already stored.
            /// </summary>
            private void convertTageWarn()
            {
                try
                {
                    string s = ReadInstallation("TAGEWARN", false);
                    if (s.Length > 0)
                    {
                        // Splitting on a single space turns double spaces into empty tokens. "1
                        // 0.5" yields "1", "" and "0.5", so the second parse fails and the
                        // missing-hours tolerance keeps its old value.
                        var toleranzen = s.Split(" ".ToCharArray());
                        if (toleranzen.Length > 0)
                            ueberstundenToleranz = float.Parse(toleranzen[0], NumberFormatInfo.InvariantInfo);
                        if (toleranzen.Length > 1)
                            fehlstundentoleranz = float.Parse(toleranzen[1], NumberFormatInfo.InvariantInfo);
                    }
                }
                catch
                { }

            }

            [ml_DisplayName(5228, "Fehlstundentoleranz")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5227, "legt fest, ab wieviel Fehlstunden beim Speichern von Tagebüchern eine Warnung ausgegeben wird.")]
            public float Fehlstundentoleranz
            {
                // Works like UeberstundenToleranz, including the absolute-value setter, but falls
                // back to 0.25 when nothing usable was loaded.
                get
                {
                    if (fehlstundentoleranz < 0f)
                        convertTageWarn();
                    if (fehlstundentoleranz < 0f)
                        fehlstundentoleranz = .25f;
                    return fehlstundentoleranz;
                }

                set { fehlstundentoleranz = Math.Abs(value); }
            }

            [ml_DisplayName(5230, "Tagebuchsperre")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5229, "legt fest, wieviele Tage lang nach der Eingabe ein Tagebuch geändert werden darf. (-1 = Sperre abgeschaltet)")]
            [DefaultValue(-1)]
            public int Tagebuchsperre
            {
                get;set;
            }
            [DisplayName("Tage- und Nebenkosteneingabe bei gesperrten Aufträgen")]
            [Description("legt fest, ob bei gesperrten Aufträgen Tagebucheinträge, Nebenkosten oder Auftragsstunden eingegeben werden dürfen.")]
            [ml_Category(1009, "Tagebuch")]
            public TAGEEINGABESPERREN TageEingabeSperren
            {
                get
                {
                    // The installation entry is stored one lower than the enum value, so the
                    // getter adds one when loading. The setter stores the enum value as is, so the
                    // cached field always holds the enum number, not the stored entry.
                    if (tageEingabeSperren == -1)
                        tageEingabeSperren = (ReadIntParameter("TAGEEINGABESPERREN", false) + 1);
                    // A shifted result of 0 (or any value outside the enum) falls back to the
                    // default setting, ohne_Warnung, the same as a missing entry (0 + 1).
                    if (!Enum.IsDefined(typeof(TAGEEINGABESPERREN), tageEingabeSperren))
                        tageEingabeSperren = (int)TAGEEINGABESPERREN.ohne_Warnung;
                    return (TAGEEINGABESPERREN)tageEingabeSperren;
                }
                set { tageEingabeSperren = (int)value; }
            }


            [ml_DisplayName(5232, "Auto-Vervollständigung bei Auftragswahl")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5231, "Angabe, ob bei der Auftrags-Auswahlbox im Dialog 'Tagebuch bearbeiten' die Autovervollständigung aktiviert sein soll.")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(true)]
            public bool TageAutoComplete { get; set; }

            [ml_DisplayName(5234, "Warnung bei Tagebuch in Zukunft")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5233, "Angabe, ob eine Warnung ausgegeben werden soll, wenn der angelegte Tagebucheintrag in der Zukunft liegt.")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(true)]
            public bool TageZukunftWarnung { get; set; }

            [ml_DisplayName(5240, "Vorgabe  Abfahrt")]
            [ml_Category(1009, "Tagebuch")]
            [ml_Description(5239, "firmenweite Vorbelegung für den Beginn des Außendienstes")]
            [TypeConverter(typeof(ZeitConverter))]
            [DefaultValue(-1)]
            public float Tagebuch_Abfahrt
            {
                // A negative field means not loaded. ADZEITEN holds "Abfahrt;Rückkehr" in
                // invariant culture, so "7.5;16" sets Abfahrt to 7.5 and Rückkehr to 16. An empty
                // entry sets Abfahrt to 0 and leaves Rückkehr untouched. Rückkehr is filled only
                // as a side effect of reading this property.
                get
                {
                    if (tagebuch_Abfahrt < 0f)
                    {
                        var adz = ReadInstallation("ADZEITEN", false);
                        if (adz.Length > 0)
                        {
                            string[] sadz = adz.Split(";".ToCharArray());
                            try
                            {
                                // Both values are zeroed before parsing, so a failed parse leaves
                                // 0 rather than the negative marker, and the entry is not read
                                // again. With "7.5" alone, sadz[1] throws; the exception is
                                // caught, Abfahrt keeps 7.5 and Rückkehr stays 0.
                                tagebuch_Abfahrt = Tagebuch_Rückkehr = 0f;
                                tagebuch_Abfahrt = Convert.ToSingle(sadz[0], System.Globalization.CultureInfo.InvariantCulture);
                                Tagebuch_Rückkehr = Convert.ToSingle(sadz[1], System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch { }
                        }
                        else
                        {
                            tagebuch_Abfahrt = 0;
                        }

                    }
                    return tagebuch_Abfahrt;
                }
                set { tagebuch_Abfahrt = value; }
            }

            /// <summary>
            /// A plain auto-property; its legacy value arrives only when Tagebuch_Abfahrt is first
            /// read while its field is still negative.
            /// </summary>
            [ml_DisplayName(5242, "Vorgabe  Rückkehr")]
            [ml_Category(1009, "Tagebuch")]
            [TypeConverter(typeof(ZeitConverter))]
            [ml_Description(5241, "firmenweite Vorbelegung für das Ende des Außendienstes")]
            [DefaultValue(null)]
            public float Tagebuch_Rückkehr { get; set; }

            /// <summary>
            /// Loaded like Urlaubstundenweise, but from the aussen column of the GBTätigkeitsart
            /// row with ID 3.
            /// </summary>
            [ml_Category(5245, "Lohnbuchhaltung")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(false)]
            [ml_Description(5246, "wenn aktiv, wird Krankheit stundenweise anstelle tageweise abgerechnet")]
            [ml_DisplayName(5247, "Krankheit stundenweise")]
            public bool Krankheitstundenweise
            {
                get
                {
                    if (_krankheitstundenweise == null)
                    {
                        _krankheitstundenweise = (bool)GBDB.Instance.CreateCommand("select aussen from GBTätigkeitsart where ID=3").ExecuteScalar();
                    }
                    return (bool)_krankheitstundenweise;
                }
                set
                {
                    _krankheitstundenweise = value;
                }
            }

            [DisplayName("Immer zwei Nachkommastellen anzeigen")]
            [Description("Wenn 'Nein', werden nur Nachkommastellen angezeigt, wenn auch welche vorhanden sind. Die max. Nachkommastellen sind 7.")]
            [DefaultValue(true)]
            [ml_Category(1009, "Tagebuch")]
            [TypeConverter(typeof(JaNeinConverter))]
            public bool LimitPrecisionFloatTime { get; set; }

            /// <summary>
            /// Returns 2 when LimitPrecisionFloatTime is on and null when it is off, so callers get
            /// a number of decimals only in the fixed-precision case.
            /// </summary>
            public int? GetNachkommastellenForFloatTime()
            {
                if (!LimitPrecisionFloatTime)
                    return null;
                return 2;
            }

            /// <summary>
            /// Values come straight from the property getters, so expanded paths such as Fibupfad
            /// are returned in full, and lazy loaders may run during the call. Duplicates are kept.
            /// A property whose value is null or not a string adds a null entry.
            /// </summary>
            public IEnumerable<string> GetAllePfade()
            {
                List<string> pfade = new List<string>();

                AddPfadeFrom(this, pfade);
                // GetType() gives the runtime type, so properties from every part of this partial
                // class and from base classes are searched for collections too.
                foreach (var item in GetType().GetProperties().Where(o => typeof(ExtendedPropertyCollection).IsAssignableFrom(o.PropertyType)))
                {
                    var propertyCollection = item.GetValue(this) as ExtendedPropertyCollection;
                    if (propertyCollection != null)
                    {
                        foreach (var member in propertyCollection)
                        {
                            AddPfadeFrom(member, pfade);
                        }
                    }
                }
                return pfade;
            }

            private void AddPfadeFrom(object value, List<string> pfade)
            {
                // Uses the runtime type of each value, so members of a collection contribute their
                // own path properties, not only those of the declared item type.
                foreach (var propertyInfo in value.GetType().GetProperties().Where(o => IsPathProperty(o)))
                {
                    pfade.Add(propertyInfo.GetValue(value) as string);
                }
            }

            /// <summary>
            /// A property counts as a path when one of its Editor attributes has FileNameEditor,
            /// VerzeichnisEditor or VorlagenPfadEditor as its first constructor argument. Only the
            /// attribute metadata is inspected, so no editor instance is created.
            /// </summary>
            private bool IsPathProperty(PropertyInfo propertyInfo)
            {
                return (propertyInfo.CustomAttributes.Count(o =>
                    o.AttributeType == typeof(EditorAttribute) && o.ConstructorArguments.Count > 0 &&
                    ((Type)o.ConstructorArguments[0].Value == typeof(FileNameEditor) ||
                    (Type)o.ConstructorArguments[0].Value == typeof(VerzeichnisEditor) ||
                    (Type)o.ConstructorArguments[0].Value == typeof(VELVORA.GEObüro.Windows.Forms.Design.VorlagenPfadEditor)))) > 0;
            }

            /// <summary>
            /// True for text starting with a backslash or containing a colon anywhere, such as
            /// "\\server\share" or "D:\Daten". An empty string returns false before any character
            /// is read.
            /// </summary>
            private bool IsLocalOrNetworkFolder(string path)
            {
                return path.Length > 0 && (path[0] == '\\' || path.IndexOf(':') >= 0);
            }

            /// <summary>
            /// This overload and the next pass on this object's Basispfad; this one also enables
            /// placeholder replacement.
            /// </summary>
            internal string BuildPath(string path, string defaultpath)
            {
                return BuildPath(path, defaultpath, this.Basispfad, true);
            }

            internal string BuildPath(string path, string defaultpath, bool mitTechnDatenVariablen)
            {
                return BuildPath(path, defaultpath, this.Basispfad, mitTechnDatenVariablen);
            }
            internal string BuildPath(string path, string defaultpath, string basispfad, bool mitTechnDatenVariablen)
            {
                // While saving is set, the path is returned exactly as given, without the default
                // and without expansion, so getters read during that time yield the stored
                // relative form.
                if (saving)
                    return path;
                if (path == null || path.Length == 0)
                    path = defaultpath;
                return dobuildPath(path, basispfad, mitTechnDatenVariablen);
            }
            /// <summary>
            /// Expands a semicolon-separated list. With base "C:\GB" and "Fibu;D:\Export;x" the
            /// base becomes "C:\GB\", "Fibu" becomes "C:\GB\Fibu\", "D:\Export" becomes
            /// "D:\Export\", and "x" is dropped. The result is "C:\GB\Fibu\;D:\Export\". An empty
            /// path is replaced by the base path itself.
            /// </summary>
            private string dobuildPath(string tempPath, string basispfad, bool mitTechnDatenVariablen)
            {
                if (!basispfad.EndsWith("\\"))
                    basispfad += "\\";
                if (tempPath.Length == 0)
                    tempPath = basispfad;
                // Replacement happens only when requested and only for the instance held in
                // GEObüroMain.GBEinstellungen, compared by reference. The text is passed to
                // TechnischeDatenWrapper.ersetzer.Konvertiere together with the ID from
                // AuftragsMenuItem.GetLastAuftragsID, and its result replaces the path.
                if (mitTechnDatenVariablen && this == GEObüroMain.GBEinstellungen)
                {
                    int lastAuftragID = AuftragsMenuItem.GetLastAuftragsID();
                    tempPath = TechnischeDatenWrapper.ersetzer.Konvertiere(tempPath, lastAuftragID);
                }
                var pfade = tempPath.Split(";".ToCharArray());
                StringBuilder resultBuilder = new StringBuilder();

                foreach (string item in pfade)
                {
                    string pfad = item.Trim();
                    // Entries of two characters or fewer are skipped entirely, which also guards
                    // the pfad[1] access below.
                    if (pfad.Length > 2)
                    {
                        // An entry counts as absolute if it starts with a backslash or has a colon
                        // as its second character; only other entries get the base path put in
                        // front.
                        if (pfad[0] != '\\' && pfad[1] != ':')
                            resultBuilder.Append(basispfad);
                        resultBuilder.Append(pfad);

                        // Folders get a trailing backslash, files do not. "Vorlagen\brief.dot"
                        // stays as it is, while "Daten.alt\Export" ends with a backslash because
                        // its last dot comes before its last backslash.
                        if (!pfad.EndsWith("\\") && !IsFilePath(pfad))
                            resultBuilder.Append("\\");
                        resultBuilder.Append(';');
                    }
                }
                // Removes the separator added after the last kept entry; if every entry was
                // skipped, the result is an empty string.
                if (resultBuilder.Length > 0)
                    resultBuilder.Length--;
                return resultBuilder.ToString();
            }

            private bool IsFilePath(string filePath)
            {
                // Both searches return -1 when nothing is found, so "Export" gives -1 > -1, which
                // is false, and counts as a folder, while "a.txt" gives 1 > -1 and counts as a
                // file.
                return filePath.LastIndexOf('.') > filePath.LastIndexOf("\\");
            }

            internal string SplitBasispfad(string s)
            {
                return SplitBasispfad(s, this.Basispfad);
            }

            internal string SplitBasispfad(string s, string basispfad)
            {
                // A case-insensitive prefix test over the length of the base path. With base
                // "C:\GB\", "c:\gb\Fibu\" becomes "Fibu\". Any text that does not start with the
                // base, including a shorter one, is returned unchanged.
                if (string.Compare(s, 0, basispfad, 0, basispfad.Length, true) == 0)
                    return s.Substring(basispfad.Length);
                else
                    return s;
            }

            [ml_DisplayName(5249, "Format der exportierten Buchungsdatei")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5248, "Legen Sie fest, in welchem Format die Buchungsdaten an die Finanzbuchhaltung exportiert werden sollen.")]
            [DefaultValue(FibuFormat.ASCII)]
            public FibuFormat FibuFormat
            {
                get;
                set;
            }

            /// <summary>
            /// Runs only from the Fibupfad getter while its field is null. It starts with the
            /// default folder "Fibu", then reads ERFASS split on whitespace: token 0 "e" (any case)
            /// selects Einnahmen-Überschuss and anything else selects Bilanzierung, token 1 is the
            /// folder, and token 2 picks the export format. "E Export datev" gives
            /// Einnahmen-Überschuss, "Export" and Datev.
            /// </summary>
            private void ConvertFibu()
            {
                _Fibupfad = "Fibu";

                string sErfass = ReadInstallation("ERFASS", false);
                if (sErfass.Length > 0)
                {
                    // Split(null) splits on any whitespace but keeps empty tokens, so "E  Export"
                    // makes the folder an empty string, and BuildPath then falls back to "Fibu".
                    string[] l = sErfass.Split(null);
                    for (int i = 0; i < l.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                FibuVerfahren = (l[0].ToLower() == "e") ? FibuVerfahren.EinnahmenÜberschuss : FibuVerfahren.Bilanzierung;
                                break;
                            case 1:
                                _Fibupfad = l[1];
                                break;
                            case 2:
                                // Format names other than these three leave FibuFormat unchanged,
                                // and tokens after the third are ignored.
                                switch (l[2].ToLower())
                                {
                                    case "eurofibu":
                                        FibuFormat = FibuFormat.EuroFIBU;
                                        break;
                                    case "datev":
                                        FibuFormat = FibuFormat.Datev;
                                        break;
                                    case "ascii":
                                        FibuFormat = FibuFormat.ASCII;
                                        break;
                                }
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Loaded once from the Brutto installation entry while the nullable field is null;
            /// after that the cached or assigned value is returned.
            /// </summary>
            [ml_DisplayName(5251, "Brutto-Buchungen")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(5250, "diese Einstellung legt fest, ob an die Finanzbuchhaltung Netto-Buchungen mit getrennten Umsatzsteuer-Buchungen oder Brutto-Buchungen  übergeben werden. Bei Bruttobuchungen muss die Fibu Automatik-Konten eingerichtet haben, um die Umsatzsteuer herauszurechnen")]
            public bool BruttoBuchungen
            {
                get
                {
                    if (_BruttoBuchungen == null)
                    {
                        _BruttoBuchungen = ReadBoolInstallation("Brutto", false);
                    }
                    return (bool)_BruttoBuchungen;
                }
                set { _BruttoBuchungen = value; }
            }

            [ml_DisplayName(5253, "Konten vertauschen")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5252, "wenn diese Einstellung ausgewählt ist, dann werden beim Buchungsexport Konto und Gegenkonto vertauscht, wenn ein negativer Betrag ausgegeben werden müsste.")]
            [TypeConverter(typeof(JaNeinConverter))]
            public bool KontenTauschen
            {
                // Has no legacy entry; an unset field simply becomes true on first read.
                get
                {
                    if (_KontenTauschen == null)
                    {
                        _KontenTauschen = true;
                    }
                    return (bool)_KontenTauschen;
                }
                set { _KontenTauschen = value; }
            }

            [ml_DisplayName(5255, "Fibupfad")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5254, "Pfad, in dem die exportierten Buchungsdateien gespeichert werden sollen.")]
            [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
            public string Fibupfad
            {
                // The field holds the path relative to the base. The getter loads legacy values if
                // needed and expands the path, with "Fibu" under the base path as the default. The
                // setter strips the base path again, so an absolute path under the base is stored
                // in relative form.
                get
                {
                    if (_Fibupfad == null)
                        ConvertFibu();
                    return BuildPath(_Fibupfad, "Fibu");
                }
                set { _Fibupfad = SplitBasispfad(value); }
            }

            [ml_DisplayName(5257, "KontoOffset")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [DefaultValue("")]
            [ml_Description(5256, "Spezialeinstellung für Ämter: tragen sie hier durch Leerzeichen getrennt den Offsetwert für die Kontonummer und danach alle Buchungszeichenanfänge, für die der Offset gilt.")]
            public string KontoOffset { get; set; }


            [ml_DisplayName(5259, "Umnummerierung")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5258, "Möglichkeit, um einzelne Erlöskonten bei der Übergabe an die Fibu zu verändern. Eingabe in der Form alt1=neu1 ... .")]
            [DefaultValue("")]
            public string Umnummerierung { get; set; }

            [ml_DisplayName(5261, "Konto für Mahnkosten")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5260, "Konto, auf das die Mahnungsbeträge gebucht werden.")]
            public GEObüroEinstellungen.Konto Mahnkonto
            {
                get
                {
                    // The account is looked up from the gberlösart row with geokonto -4. A Konto
                    // is built only when the query yields an int; otherwise the field stays null
                    // and the query runs again on the next read.
                    if (_Mahnkonto == null)
                    {
                        // Standard-Mahnkonto setzen, das nicht einzustellen wäre unsinn
                        var maxkonto = GBDB.Instance.CreateCommand("select #konto from gberlösart where geokonto=-4").ExecuteScalar();
                        if (maxkonto is int)
                            _Mahnkonto = new Konto((int)maxkonto);
                    }
                    return _Mahnkonto;
                }
                set { _Mahnkonto = value; }
            }

            /// <summary>
            /// Reads through the Mahnkonto getter, so the lazy database lookup also runs when the
            /// account is reached through this interface view.
            /// </summary>
            [Browsable(false)]
            public VELVORA.GEObüro.Contracts.Data.IKonto MahnkontoInfo => this.Mahnkonto;

            [ml_DisplayName(5263, "Konto für Skonti (gegeben)")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5262, "Konto, auf das die Skontobeträge gebucht werden, die Sie Ihren Kunden gewährt haben")]
            public GEObüroEinstellungen.Konto Skonto_gegeben
            {
                get
                {
                    // While the field is null it is filled from Konto.Convert with the key
                    // GSKONTO; a null result leaves the field null, so the next read calls Convert
                    // again.
                    if (_Skonto_gegeben == null)
                        _Skonto_gegeben = GEObüroEinstellungen.Konto.Convert("GSKONTO");
                    return _Skonto_gegeben;
                }
                set { _Skonto_gegeben = value; }
            }


            [ml_DisplayName(5265, "Konto für Skonti (erhalten) ")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5264, "Konto, auf das die Skontobeträge gebucht werden, die Sie bei Ihren Lieferanten erhalten haben")]
            public GEObüroEinstellungen.Konto Skonto_erhalten
            {
                get
                {
                    // Same lazy pattern as Skonto_gegeben, but with the key ESKONTO.
                    if (_Skonto_erhalten == null)
                        _Skonto_erhalten = GEObüroEinstellungen.Konto.Convert("ESKONTO");
                    return _Skonto_erhalten;
                }
                set { _Skonto_erhalten = value; }
            }

            [ml_DisplayName(5267, "Konto für Forderungsverluste")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5266, "Konto, auf das die Restbeträge gebucht werden, wenn Sie eine nicht vollständig bezahlte Rechnung ausbuchen")]
            [DefaultValue(null)]
            public GEObüroEinstellungen.Konto Forderungsverluste { get; set; }

            [DisplayName("Buchungsdialog anzeigen")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [Description("Auswahl des Verfahrens für die Finanzbuchhaltung")]
            [DefaultValue(BuchungsDialogAnzeige.Nur_bei_offenen_Buchungen)]
            public BuchungsDialogAnzeige ShowBuchungsDialog
            {
                get;
                set;
            }

            /// <summary>
            /// Besides being set directly, this value is overwritten by ConvertFibu whenever
            /// Fibupfad is read while its backing field is null.
            /// </summary>
            [ml_DisplayName(5269, "Art der Finanzbuchhaltung")]
            [ml_Category(1258, "Finanzbuchhaltung")]
            [ml_Description(5268, "Auswahl des Verfahrens für die Finanzbuchhaltung")]
            [DefaultValue(FibuVerfahren.EinnahmenÜberschuss)]
            public FibuVerfahren FibuVerfahren
            {
                get;
                set;
            }

        }
    }
}
