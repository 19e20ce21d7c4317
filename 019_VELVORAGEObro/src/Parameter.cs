/*
 * Nested helper types of the program settings class: a fixed default list of search objects, empty
 * marker attributes, letter-salutation templates that are filled from an address row, and the type
 * converters and modal editors that show and edit single settings in a property grid. For a
 * salutation, GetAnrede wraps the row in a DataAccessWrapper, picks the couple, person or company
 * template, and replaceVariablen substitutes its placeholders word by word. Each editor opens a
 * dialog and returns the new value; most of them return the previous value when the dialog is not
 * confirmed. The converters decide how a value appears as text in the grid.
 */
namespace VELVORA.GEObüro
{
    using DevExpress.XtraEditors;
    using VELVORA.Core;
    using VELVORA.Core.Collections;
    using VELVORA.Core.ComponentModel;
    using VELVORA.Core.Contracts;
    using VELVORA.Core.Data;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.Core.Include;
    using VELVORA.Core.Forms.Models;
    using VELVORA.GEObüro;
    using VELVORA.GEObüro.Abrechnungsmodule.Base;
    using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
    using VELVORA.GEObüro.BL.Controller;
    using VELVORA.GEObüro.BL.ViewModel;
    using VELVORA.GEObüro.ComponentModel;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Contracts.DAL;
    using VELVORA.GEObüro.Contracts.Data;
    using VELVORA.GEObüro.Contracts.Tagebuch;
    using VELVORA.GEObüro.Data;
    using VELVORA.GEObüro.Data.Models;
    using VELVORA.GEObüro.Data.OleDb;
    using VELVORA.GEObüro.Forms;
    using VELVORA.GEObüro.ML;
    using VELVORA.GEObüro.Windows.Forms;
    using VELVORA.GEObüro.Windows.Forms.Controls;
    using Include;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public partial class Parameter
    {
        public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IBasisPfad, ITagegeldAutomatikParameter, IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
        {
            private static bool deserializing = false;
            /// <summary>
            /// Five default search entries with indexes 0 to 4 in order; the Tagebuch and SQL
            /// entries pass null as the third argument, where the first three pass a name.
            /// </summary>
            public static readonly SuchObjekt[] DefaultSuchobjekte = new SuchObjekt[]
            {
                new SuchObjekt("Auftrag", 0, "GBAuftrag"),
                new SuchObjekt("Adresse", 1, "GBAdresse"),
                new SuchObjekt("Rechnung", 2, "GBRechnung"),
                new SuchObjekt("Tagebuch", 3, null),
                new SuchObjekt("SQL", 4, null),
            };
            public static int aktuelleFirma = -1;

            /// <summary>
            /// Eigenschaft für Rechnungsparameter. Wird für alle genutzt.
            /// </summary>
            public class RechnungsdatenAttribute : Attribute { }

            /// <summary>
            /// Eigenschaft für Dienstreiseparameter. Wird für alle genutzt.
            /// </summary>
            public class DienstreiseAttribute : Attribute { }

            #region Converter

            /// <summary>
            /// Converter, der die Strings 'Automatik' und 'Deaktiviert' für den Datenmengen-Schalter einstellt.
            /// </summary>
            public class GeschäftsbuchDatenmengeConverter : TextBooleanConverter
            {
                public GeschäftsbuchDatenmengeConverter() : base("Automatik", "Deaktiviert") { }
            }

            /// <summary>
            /// Speichert die Anrede-Vorlagen für Firmen, Personen und Eheleute.
            /// Ist das zweite Feld im PAnrede-Feld der Tabelle GBAdresse leer, wird die Person-Anrede verwendet, ist es nicht leer, die Eheleute-Anrede. Existieren Vorname, Name und Firma nicht, wird die Firma-Anrede verwendet.
            /// Folgende Variablenzeichen sind möglich:
            /// <list type="table">
            /// <listheader>
            /// <term>Zeichen</term>
            /// <description>Beschreibung</description>
            /// </listheader>
            /// <item>
            /// <term>%a</term>
            /// <description>Anrede (Herr, Frau, Divers)</description>
            /// </item>
            /// <item>
            /// <term>%t</term>
            /// <description>Titel</description>
            /// </item>
            /// <item>
            /// <term>%v</term>
            /// <description>Vorname</description>
            /// </item>
            /// <item>
            /// <term>%n</term>
            /// <description>Nachname</description>
            /// </item>
            /// <item>
            /// <term>%f</term>
            /// <description>Firma</description>
            /// </item>
            /// <item>
            /// <term>Suffix 2</term>
            /// <description>Suffix für beide Personen einer Eheleute-Anrede</description>
            /// </item>
            /// </list>
            /// </summary>
            public class Briefanreden
            {
                /// <summary>
                /// The templates use uppercase placeholders such as %A; they still match because
                /// replaceVariablen lowercases each placeholder word before comparing.
                /// </summary>
                [ml_DisplayName(536, "Person")]
                [ml_DefaultValue(1958, "Sehr geehrter %A %T %N,")]
                public string Person { get; set; }
                [ml_DisplayName(5341, "Eheleute")]
                [ml_DefaultValue(1960, "Sehr geehrte %A %T %N, sehr geehrter %2A %2T %2N,")]
                public string Eheleute { get; set; }
                [ml_DisplayName(1151, "Firma")]
                [ml_DefaultValue(1959, "Sehr geehrte Damen und Herren,")]
                public string Firma { get; set; }
                /// <summary>
                /// Fills the three templates from the same text keys and fallbacks as the
                /// ml_DefaultValue attributes above, so a new instance starts from the localized
                /// defaults.
                /// </summary>
                public Briefanreden()
                {
                    Person = ml.ml_string(1958, "Sehr geehrter %A %T %N,");
                    Eheleute = ml.ml_string(1960, "Sehr geehrte %A %T %N, sehr geehrter %2A %2T %2N,");
                    Firma = ml.ml_string(1959, "Sehr geehrte Damen und Herren,");
                }
                /// <summary>
                /// Both public overloads only wrap the row, so DataRow and DataRowView share one
                /// path for choosing and filling the template.
                /// </summary>
                public string GetAnrede(DataRowView row)
                {
                    return getAnrede(new DataAccessWrapper(row));
                }
                public string GetAnrede(DataRow row)
                {
                    return getAnrede(new DataAccessWrapper(row));
                }
                /// <summary>
                /// The checks use 'is string' and 'is int', so a DBNull value fails them while an
                /// empty string still counts as a name. Example: a row with Nachname2 set and an
                /// int under the second-salutation key gets Eheleute even if the first person's
                /// names are empty; a row with no names at all gets Firma.
                /// </summary>
                private string getAnrede(DataAccessWrapper row)
                {
                    string def = "";
                    if ((row["Vorname2"] is string || row["Nachname2"] is string) && row["#PAnrede#PAnrede2"] is int)
                        def = Eheleute;
                    else if ((row["Vorname"] is string || row["Nachname"] is string) && row["#PAnrede"] is int)
                        def = Person;
                    else
                        def = Firma;
                    return replaceVariablen(row, def);
                }
                private string replaceVariablen(DataAccessWrapper row, string briefanredeDef)
                {
                    // Splitting on spaces and dropping empty entries collapses runs of spaces in
                    // the template to a single space in the result.
                    string[] words = briefanredeDef.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    StringBuilder anrede = new StringBuilder();
                    // Switches on the adjustment of the adjective ending further down; it stays
                    // off for other UI languages and for any template text containing 'leute'.
                    bool neuerSatzAm15Zeichen = (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "de" && !briefanredeDef.Contains("leute"));
                    bool checkPerson = false;
                    for (int i = 0; i < words.Length; i++)
                    {
                        string writeWord = words[i];
                        // A word starting with '%' and longer than one character is a placeholder;
                        // a lone '%' is copied as ordinary text.
                        if (writeWord[0] == '%' && writeWord.Length > 1)
                        {
                            // A digit after '%' marks the second person and makes the key three
                            // characters long. Example: '%2N,' gives detail '%2n' and remStr ',';
                            // '%N,' gives '%n' and ','. The remainder is taken from the lowercased
                            // word, and the clamp covers a word such as '%2' that is shorter than
                            // the key.
                            string detail = writeWord.ToLower();
                            int readLength = 2;
                            if (char.IsDigit(detail[1]))
                                readLength++;
                            if (readLength > detail.Length)
                                readLength = detail.Length;
                            var remStr = detail.Substring(readLength);
                            detail = detail.Substring(0, readLength);
                            switch (detail)
                            {
                                case "%a":
                                case "%2a":
                                    // The salutation value is converted to text only when it is a
                                    // boxed int, through the ANREDE type converter; any other
                                    // value yields an empty word, which later adds no space.
                                    object intres = getAnrede(row, detail);
                                    if (intres is int)
                                    {
                                        ANREDE ianrede = (ANREDE)intres;
                                        TypeConverter convertSinga = TypeDescriptor.GetConverter(ianrede);
                                        writeWord = convertSinga.ConvertToString(ianrede);
                                    }
                                    else
                                        writeWord = "";
                                    break;
                                case "%t":
                                case "%2t":
                                    // For the second person the key becomes '#Titel#Titel2',
                                    // following the same pattern as the salutation key
                                    // '#PAnrede#PAnrede2'.
                                    string titelNeeded = "#Titel";
                                    if (detail.Contains("2"))
                                        titelNeeded += "#Titel2";

                                    // A non-empty title value is parsed as a long with the
                                    // invariant culture and used as ID in GBTitel; a non-numeric
                                    // value makes long.Parse throw, and an ID without a row gives
                                    // an empty word.
                                    string titel = row[titelNeeded].ToString();
                                    if (titel != "")
                                    {
                                        string commandText = "select Name from GBTitel where ID=" + long.Parse(titel, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                                        writeWord = GBDB.Instance.CreateCommand(commandText).ExecuteScalar()?.ToString() ?? string.Empty;
                                        // Titles beginning with Dipl, B. or M. are left out of the
                                        // salutation, and any title containing Prof becomes
                                        // 'Professor', extended to 'Professorin' when the same
                                        // person's salutation value is 1.
                                        if (writeWord.StartsWith("Dipl") || writeWord.StartsWith("B.") || writeWord.StartsWith("M."))
                                            writeWord = string.Empty;
                                        if (writeWord.Contains("Prof"))
                                        {
                                            writeWord = "Professor";
                                            if (1.Equals(getAnrede(row, detail)))//weiblich
                                                writeWord += "in";
                                        }
                                    }
                                    else
                                        writeWord = "";
                                    break;
                                // %v and %n read Vorname and Nachname, with '2' appended for the
                                // second person; %f and %d have no second-person form, so '%2f' or
                                // '%2d' match no case.
                                case "%v":
                                case "%2v":
                                    string vorNeeded = "Vorname";
                                    if (detail.Contains("2"))
                                        vorNeeded = vorNeeded + "2";
                                    writeWord = ((object)row[vorNeeded]).ToString();
                                    break;
                                case "%n":
                                case "%2n":
                                    string nachNeeded = "Nachname";
                                    if (detail.Contains("2"))
                                        nachNeeded = nachNeeded + "2";
                                    writeWord = row[nachNeeded].ToString();
                                    break;
                                case "%f":
                                    writeWord = row["Firma"].ToString();
                                    break;
                                case "%d":
                                    writeWord = row["Abteilung"].ToString();
                                    break;
                            }
                            // Text that followed the placeholder, such as a comma, is put back
                            // after substitution.
                            writeWord += remStr;

                            // Runs only for the first placeholder after a literal word while the
                            // adjustment is on, and changes the ending of the word already in the
                            // builder before the new word is added. Example: 'Sehr geehrter %A'
                            // with salutation value 1 drops the final 'r' to give 'Sehr geehrte';
                            // a word ending in 'e' with any other value gets an 'r' appended.
                            if (checkPerson)
                            {
                                string neeededPerson = "#PAnrede";
                                if (detail.Contains("2"))
                                    neeededPerson += "#PAnrede2";
                                object person = row[neeededPerson];
                                // The builder is never empty here, because checkPerson only
                                // becomes true after a literal word has been appended.
                                char tmp = anrede[anrede.Length - 1];
                                if (tmp == 'e' && !1.Equals(person)) //männlich
                                    anrede.Append('r');
                                else if (tmp == 'r' && 1.Equals(person)) //weiblich
                                    anrede.Length--;
                                checkPerson = false;
                            }
                        }
                        else
                            checkPerson = neuerSatzAm15Zeichen;
                        // A space is added only between two non-empty pieces, so placeholders that
                        // resolve to nothing leave no double or leading space.
                        if (anrede.Length > 0 && writeWord.Length > 0)
                            anrede.Append(' ');

                        anrede.Append(writeWord);
                    }

                    return anrede.ToString();
                }

                /// <summary>
                /// Returns the raw value under the first or second salutation key, depending on
                /// whether the placeholder contains '2'; callers compare it against int values.
                /// </summary>
                private object getAnrede(DataAccessWrapper row, string wordLower)
                {
                    string people = "#PAnrede";
                    if (wordLower.Contains("2"))
                        people = people + "#PAnrede2";
                    return row[people];
                }
            }

            public class VerzeichnisEditor : FolderNameEditor
            {
                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                    folderBrowser.ShowNewFolderButton = true;
                    // With no value set, the browser starts at the application base directory, and
                    // a cancelled dialog then returns that directory instead of null; a value that
                    // is not a string leaves SelectedPath null.
                    if (value == null)
                        value = AppDomain.CurrentDomain.BaseDirectory;
                    folderBrowser.SelectedPath = value as string;
                    if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        value = folderBrowser.SelectedPath;
                    folderBrowser.Dispose();

                    return value;
                }
            }

            /// <summary>
            /// Deriving from FontEditor supplies the modal edit button, while the EditValue
            /// override shows a folder browser instead of a font dialog; the other FontEditor
            /// subclasses here follow the same pattern.
            /// </summary>
            public class TechnPfadEditor : FontEditor
            {
                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    FolderBrowserDialog projektverzeichnis = new FolderBrowserDialog();
                    if (projektverzeichnis.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The chosen folder is appended to a non-empty value with ';' as
                        // separator. Example: value 'A' and selection 'B' give 'A;B'; an empty
                        // value gives just 'B'. Cancelling returns the value as a string.
                        if (value.ToString().Length > 0)
                            return value.ToString() + ";" + projektverzeichnis.SelectedPath;
                        return projektverzeichnis.SelectedPath;
                    }
                    return value.ToString();
                }
            }


            /// <summary>
            /// Makes a settings object expandable in the grid while its own row shows '...' instead
            /// of its ToString text; every other conversion falls back to
            /// ExpandableObjectConverter.
            /// </summary>
            public class GenericExpandableObjectConverter<T> : ExpandableObjectConverter
            {
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
                {
                    if (destinationType == typeof(T))
                        return true;

                    return base.CanConvertTo(context, destinationType);
                }

                public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
                {
                    if (destinationType == typeof(string) && value is T)
                        return "...";

                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }

            /// <summary>
            /// öffnet die Wortindex-Tabelle, zum Überarbeiten der Wortindex-Einträge
            /// </summary>
            private class WortIndexEditor : FontEditor
            {
                /// <summary>
                /// The incoming value is ignored and the form's WortListe is returned however the
                /// dialog was closed.
                /// </summary>
                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    FormWortIndex form = new FormWortIndex();
                    form.ShowDialog(GEObüroMain.gbform);
                    return form.WortListe;
                }
            }

            private class WMSSettingsEditor : FontEditor
            {
                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    var form = new WMSSettingsForm();
                    // A null or non-array value opens the form with an empty list; only an OK
                    // result replaces the value, with a new array built from WmsDataSet.
                    form.Init(value as WMSData[] ?? new WMSData[0]);
                    form.ShowDialog(GEObüroMain.gbform);
                    if (form.DialogResult != System.Windows.Forms.DialogResult.OK)
                        return value;
                    return form.WmsDataSet.ToArray();
                }
            }

            /// <summary>
            /// Wandelt eine Liste von Strings $ mit Trennzeichen in einen durch ', ' getrennte Zeichenkette um.
            /// </summary>
            private class GenericStringListConverter : TypeConverter
            {
                /// <summary>
                /// Conversion is offered only to and from string; the base converter is not
                /// consulted for other types.
                /// </summary>
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
                {
                    return destinationType == typeof(string);
                }

                public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
                {
                    // Items are joined with ', ', so a list of 'a' and 'b' becomes 'a, b'.
                    return string.Join(", ", ((List<string>)value).ToArray());
                }

                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
                {
                    return sourceType == typeof(string);
                }

                public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
                {
                    // Splitting on ', ' with StringSplitOptions.None keeps empty parts: an empty
                    // string yields a list with one empty item, and an item that itself contains
                    // ', ' comes back as two items.
                    return new List<string>(((string)value).Split(new string[] { ", " }, StringSplitOptions.None));
                }
            }

            /// <summary>
            /// Editor, um die Felder für die Anzeige der Kurznamen auswählen zu können.
            /// </summary>
            private class KurznameAnzeigenFürEditor : FontEditor
            {
                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
                {
                    // The current value is passed as text to the form in Kurzname mode; only an OK
                    // result replaces it with the form's ComboListe.
                    FormAnzeigenFür form = new FormAnzeigenFür(FormAnzeigenFür.AnzeigenFürEnum.Kurzname, value.ToString());
                    form.ShowDialog(GEObüroMain.gbform);
                    return form.DialogResult == System.Windows.Forms.DialogResult.OK ? form.ComboListe : value;
                }
            }
            #endregion
        }
    }
}
