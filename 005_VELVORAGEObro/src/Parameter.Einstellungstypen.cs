using System;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Microsoft.Win32;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Controls;
using VELVORA.GEObüro.Collections;
using VELVORA.Core.ComponentModel;
using System.Globalization;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Drawing.Design;
using System.Data.OleDb;
using VELVORA.GEObüro.Contracts;
using Autofac;
using Autofac.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.Core;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Contracts.Data;
using DevExpress.XtraBars;
using VELVORA.Core.Data.QueryExtensions;

namespace VELVORA.GEObüro
{
    /// <summary>
    /// Klasse für die Verwaltung der auf dem Arbeitsplatz gültigen Einstellungen
    /// </summary>
    public partial class Parameter
    {
        /// <summary>
        /// Hauptklasse der GEObüro-Einstellungen
        /// </summary>
        public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, VELVORA.GEObüro.Abrechnungsmodule.Base.ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad, ITagegeldAutomatikParameter, VELVORA.GEObüro.Abrechnungsmodule.KoStat.IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
        {
            /// <summary>
            /// Klasse für die Festlegung der auszuwertenden <see cref="VELVORA.GEObüro.Data.GBVorgangsart">Vorgangsart</see>
            /// </summary>
            public partial class Vorgangsart : IVorgangsart
            {
                /// <summary>
                /// ID der <see cref="VELVORA.GEObüro.Data.GBVorgangsart">Vorgangsart</see>, -1 für keine
                /// </summary>
                public int ID { get; set; } = -1;
                public Vorgangsart() { }
                public Vorgangsart(int id) { ID = id; }
                /// <summary>
                /// Statische Methode zum konvertieren des in der Datenbank abgelegten <i>Kurznamens</i> zu der
                /// entsprechenden <see cref="VELVORA.GEObüro.Data.GBVorgangsart">Vorgangsart</see>
                /// </summary>
                /// <remarks>
                /// Die Methode wird vom .NET-Framework aufgerufen wenn die Vorgangsart von der
                /// <see cref="GEObüroEinstellungen"/> von der install.cfg eingelesen wird.
                /// </remarks>
                /// <param name="name">Kurzname der <see cref="VELVORA.GEObüro.Data.GBVorgangsart">Vorgangsart</see></param>
                /// <returns>Unter Umständen Konvertierte <see cref="VELVORA.GEObüro.Data.GBVorgangsart">Vorgangsart</see></returns>
                public static Vorgangsart Convert(string name)
                {
                    Vorgangsart converted = null;
                    string Value;
                    Value = ReadInstallation(name,false);
                    // An empty installation value skips the database query and yields Empty.
                    if (Value.Length > 0)
                        using (IDbCommand cmd = GBDB.Instance.CreateCommand("select ID from GBVorgangsart where Kurzname=?"))
                        {
                            // The query uses the positional "?" placeholder, so this single
                            // parameter is bound by its position, not by the name set below.
                            IDbDataParameter kurzname = cmd.CreateParameter();
                            kurzname.ParameterName = "@Kurzname";
                            kurzname.Value = Value;
                            cmd.Parameters.Add(kurzname);
                            object erg = cmd.ExecuteScalar();
                            // ExecuteScalar returns null when no row matches the short name, so an
                            // unknown short name leads to Empty rather than to an exception.
                            if (erg is int)
                                converted = new Vorgangsart((int)erg);
                        }
                    // Callers get the shared Empty instance, never null. A caller that changes its
                    // ID changes it for every other user of Empty.
                    if (converted != null)
                        return converted;
                    else
                        return Empty;
                }
                /// <summary>
                /// leere <see cref="Vorgangsart"/>
                /// </summary>
                public static Vorgangsart Empty = new Vorgangsart();
                /// <summary>
                /// Setzen der <see cref="VELVORA.GEObüro.Data.GBVorgangsart">Vorgangsart</see> auf einen Auftrag;
                /// es wird immer ein neuer Eintrag erstellt (es wird nicht geprüft ob für den selben Auftrag
                /// die selbe Vorgangsart bereits existiert)
                /// </summary>
                /// <remarks>
                /// Ist <see cref="Vorgangsart.ID"/> = <c>-1</c> (<see cref="VELVORA.GEObüro.Parameter.GEObüroEinstellungen.Vorgangsart.Empty"/>
                /// so wird die aufzurufende <c>Funktion</c> bzw. <c>Methode</c> mit <i>not ok</i> verlassen
                /// </remarks>
                /// <param name="auftragsID">AuftragsID zu dem ein neuer Vorgang angelegt werden soll</param>
                /// <param name="bemerkung">Bemerkung für den Vorgang</param>
                /// <returns>Status des Vorgangs</returns>
                public int SetVorgang(int auftragsID, string bemerkung)
                {
                    // Empty and any other negative ID return -1 without creating a Vorgang.
                    if (ID < 0) return -1;
                    Vorgang vorgang = new Vorgang(null);
                    vorgang.VorgangsartId = ID;
                    vorgang.AuftragId = auftragsID;
                    vorgang.Bemerkung = bemerkung;
                    return vorgang.Save();
                }
                /// <summary>
                /// Überschreiben der System<see cref="object.Equals(object)">-Equals</see> Funktion
                /// </summary>
                /// <remarks>
                /// Vergleicht <see cref="Vorgangsart.ID">Vorgangsart.ID</see> mit der <see cref="Vorgangsart.ID">Vorgangsart.ID</see> des übergebenen Objekts
                /// </remarks>
                /// <param name="obj"><see cref="Vorgangsart"/></param>
                /// <returns>Ist die ID gleich, wird <i>true</i> zurückgegeben, ansonsten <i>false</i></returns>
                public override bool Equals(object obj)
                {
                    // A null argument gives false, because the lifted comparison of an int with a
                    // null int? is false.
                    return this.ID == ((Vorgangsart)obj)?.ID;
                }
                /// <summary>
                /// Liefert einen HashCode
                /// </summary>
                /// <returns>Hashcode für ein <see cref="Vorgangsart"/> Objekt</returns>
                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }
            /// <summary>
            /// Klasse für die Auswahl der <see cref="Vorgangsart"/> in den Einstellungen
            /// </summary>
            public class VorgangsartConverter : TypeConverter
            {
                /// <summary>
                /// Holds pairs of database ID and display text. The list is loaded once when the
                /// converter is built and is not refreshed afterwards.
                /// </summary>
                private ArrayList liste = new ArrayList();
                /// <summary>
                /// Erstellen der Liste der zur Auswahl stehenden Vorgangsarten
                /// </summary>
                public VorgangsartConverter()
                {
                    // Only types that are not locked (gesperrt=0) are offered, sorted by short
                    // name. The display text is the short name, a tab and the name.
                    string Sql = "select ID, Kurzname + char(9) + Name Name from GBVorgangsart where gesperrt=0 order by Kurzname";
                    using (DataTable art = GBDB.Instance.CreateTableAndFill(Sql))
                    {
                        foreach (DataRow row in art.Rows)
                            liste.Add(new System.Collections.DictionaryEntry(row["ID"], row["Name"]));
                    }
                }

                /// <summary>
                /// Konvertierung in einen Text möglich
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <param name="destinationType">Zieltypen für die <see cref="VorgangsartConverter.ConvertTo"/> Methode</param>
                /// <returns><c>true</c> bei <c>String</c> sonst Superklasse</returns>
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
                {
                    if (destinationType == typeof(string))
                        return true;
                    return base.CanConvertTo(context, destinationType);
                }
                /// <summary>
                /// Konvertierung von einem Text möglich
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <param name="sourceType">Ausgangstypen für die Methode</param>
                /// <returns><c>true</c> bei <c>String</c> sonst Superklasse</returns>
                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
                {
                    if (sourceType == typeof(string))
                        return true;
                    return base.CanConvertFrom(context, sourceType);
                }
                /// <summary>
                /// Konvertierung in Text für die Anzeige in den Einstellungen
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <param name="culture">Information zur Kultur</param>
                /// <param name="value">Quelldaten</param>
                /// <param name="destinationType">Zieltype</param>
                /// <returns>Text des Objekts zum anzeigen in den Einstellungsdialogen</returns>
                public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
                {
                    if (value is int)
                        value = new Vorgangsart((int)value);
                    if (destinationType == typeof(string) && value is Vorgangsart)
                    {
                        Vorgangsart vart = (Vorgangsart)value;
                        // Negative IDs, as in Empty, are shown as an empty cell.
                        if (vart.ID < 0)
                            return string.Empty;
                        foreach (System.Collections.DictionaryEntry entry in liste)
                            if ((int)entry.Key == vart.ID)
                                return entry.Value;
                        // An ID that is not in the list, for example a type locked since it was
                        // chosen, is also shown as empty.
                        return string.Empty;
                    }
                    return base.ConvertTo(context, culture, value, destinationType);
                }
                /// <summary>
                /// Text in ein <see cref="VorgangsartConverter"/> Objekt konvertieren
                /// </summary>
                /// <remarks>
                /// Wird der Text aus <see cref="VorgangsartConverter.ConvertTo"/> zurückgegeben,
                /// muß bei der Rückkonvertierung (hier)
                /// in die ID zurückkonvertiert werden
                /// </remarks>
                /// <param name="context">Kontext</param>
                /// <param name="culture">Information zur Kultur</param>
                /// <param name="value">Quelldaten</param>
                /// <returns>Objekt zur ID des Datenbankobjekts</returns>
                public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    // The incoming string is compared with the ID as text and with the display
                    // text, because the standard values handed to the grid are IDs shown as text.
                    if (value is string)
                    {
                        foreach (System.Collections.DictionaryEntry entry in liste)
                            if (value.ToString() == entry.Key.ToString() || value.Equals(entry.Value))
                            {
                                return new Vorgangsart((int)entry.Key);
                            }
                        // A string that matches no listed ID gives null, not Empty.
                        return null;
                    }
                    return base.ConvertFrom(context, culture, value);
                }
                /// <summary>
                /// Soll die Liste der unterstützten Werte geliefert werden?
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <returns><c>true</c> - Es soll die Liste der Unterstützten werte geliefert werden</returns>
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }
                /// <summary>
                /// Auflistung der unterstützten Werte liefern
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <returns>Liste der Einträge</returns>
                public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    // Returns only the IDs. The grid turns each one into its display text through
                    // ConvertTo.
                    ArrayList ids = new ArrayList();
                    foreach (DictionaryEntry entry in liste)
                        ids.Add(entry.Key);
                    return new StandardValuesCollection(ids);
                }
            }
            /// <summary>
            /// Klasse für die Auswahl von <see cref="GBNebenkostenart"/>
            /// </summary>
            [Serializable]
            [TypeConverter(typeof(NebenkostenartConverter))]
            [ml_Description(5396, "Auflistung der auswählbaren Nebenkostenarten")]
            public class Nebenkostenart
            {
                /// <summary>
                /// ID zu der <see cref="GBNebenkostenart"/> 
                /// </summary>
                public int ID = -1;
                /// <summary>
                /// Konstruktor
                /// </summary>
                public Nebenkostenart() { }
                /// <summary>
                /// Konstruktor
                /// </summary>
                /// <param name="i">ID zu der <see cref="GBNebenkostenart"/> </param>
                public Nebenkostenart(int i) { ID = i; }
                /// <summary>
                /// Statische Methode zum konvertieren des in der Datenbank abgelegten <i>Kurznamens</i> zu der
                /// entsprechenden <see cref="GBNebenkostenart">Nebenkostenart</see>
                /// </summary>
                /// <remarks>
                /// Die Methode wird vom .NET-Framework aufgerufen wenn die Nebenkostenart von der
                /// <see cref="GEObüroEinstellungen"/> von der <b>install.cfg</b> eingelesen wird.
                /// </remarks>
                /// <param name="name">Kurzname der <see cref="GBNebenkostenart"/></param>
                /// <returns>Unter Umständen Konvertierte <see cref="GBNebenkostenart"/></returns>
                public static Nebenkostenart Convert(string name)
                {
                    Nebenkostenart converted = null;
                    string value = ReadInstallation(name, false);
                    // An empty installation value skips the query and yields Empty.
                    if (value.Length > 0)
                    {
                        using (IDbCommand cmd = GBDB.Instance.CreateCommand("select ID from GBNebenkostenart where Kurzname=?"))
                        {
                            IDbDataParameter kurzname = cmd.CreateParameter();
                            kurzname.ParameterName = "@Kurzname";
                            kurzname.Value = value;
                            cmd.Parameters.Add(kurzname);
                            // No matching row gives null here, so the result falls back to Empty.
                            object erg = cmd.ExecuteScalar();
                            if (erg is int)
                                converted = new Nebenkostenart((int)erg);
                        }
                    }
                    // Callers get the shared Empty instance, never null.
                    if (converted != null)
                    { return converted; }
                    else
                    { return Empty; }
                }
                /// <summary>
                /// leerer <see cref="Nebenkostenart"/>
                /// </summary>
                public static Nebenkostenart Empty = new Nebenkostenart();
                /// <summary>
                /// Überschreiben der System<see cref="object.Equals(object)">-Equals</see> Funktion
                /// </summary>
                /// <remarks>
                /// Vergleicht <see cref="Nebenkostenart.ID"/> mit der <see cref="Nebenkostenart.ID"/> des übergebenen Objekts
                /// </remarks>
                /// <param name="obj"><see cref="Nebenkostenart"/></param>
                /// <returns>Ist die ID gleich, wird <i>true</i> zurückgegeben, ansonsten <i>false</i></returns>
                public override bool Equals(object obj)
                {
                    return this.ID == ((Nebenkostenart)obj).ID;
                }
                /// <summary>
                /// Liefert einen HashCode
                /// </summary>
                /// <returns>Hashcode für ein <see cref="Nebenkostenart"/> Objekt</returns>
                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }
            /// <summary>
            /// Klasse für die Auswahl der <see cref="Nebenkostenart"/> in den Einstellungen
            /// </summary>
            public class NebenkostenartConverter : TypeConverter
            {
                private ArrayList liste = new ArrayList();
                /// <summary>
                /// Erstellen der Liste der zur Auswahl stehenden <see cref="GBNebenkostenart">Nebenkostenarten</see>
                /// </summary>
                public NebenkostenartConverter()
                {
                    // Same rule as for process types: only extra cost types that are not locked,
                    // sorted by short name, with the short name and name separated by a tab.
                    string Sql = "select ID, Kurzname + char(9) + Name Name from GBNebenkostenart where gesperrt=0 order by Kurzname";
                    using (DataTable art = GBDB.Instance.CreateTableAndFill(Sql))
                    {
                        foreach (DataRow row in art.Rows)
                            liste.Add(new System.Collections.DictionaryEntry(row["ID"], row["Name"]));
                    }
                }

                /// <summary>
                /// Konvertierung in einen Text möglich
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <param name="destinationType">Zieltypen für die <see cref="NebenkostenartConverter.ConvertTo"/> Methode</param>
                /// <returns><c>true</c> bei <c>String</c> sonst Superklasse</returns>
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
                {
                    if (destinationType == typeof(string))
                        return true;
                    return base.CanConvertTo(context, destinationType);
                }
                /// <summary>
                /// Konvertierung von einem Text möglich
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <param name="sourceType">Ausgangstypen für die Methode</param>
                /// <returns><c>true</c> bei <c>String</c> sonst Superklasse</returns>
                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
                {
                    if (sourceType == typeof(string))
                        return true;
                    return base.CanConvertFrom(context, sourceType);
                }
                /// <summary>
                /// Konvertierung in Text für die Anzeige in den Einstellungen
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <param name="culture">Information zur Kultur</param>
                /// <param name="value">Quelldaten</param>
                /// <param name="destinationType">Zieltype</param>
                /// <returns>Text des Objekts zum anzeigen in den Einstellungsdialogen</returns>
                public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
                {
                    if (value is int)
                        value = new Nebenkostenart((int)value);
                    if (destinationType == typeof(string) && value is Nebenkostenart)
                    {
                        Nebenkostenart vart = (Nebenkostenart)value;
                        // A negative ID, as in Empty, is shown as an empty cell. An ID missing
                        // from the list is also shown as empty.
                        if (vart.ID < 0) { return string.Empty; }
                        foreach (DictionaryEntry entry in liste)
                            if ((int)entry.Key == vart.ID) { return entry.Value; }
                        return string.Empty;
                    }
                    return base.ConvertTo(context, culture, value, destinationType);
                }
                /// <summary>
                /// Text in ein <see cref="NebenkostenartConverter"/> Objekt konvertieren
                /// </summary>
                /// <remarks>
                /// Wird der Text aus <see cref="NebenkostenartConverter.ConvertTo"/> zurückgegeben,
                /// muß bei der Rückkonvertierung (hier)
                /// in die ID zurückkonvertiert werden
                /// </remarks>
                /// <param name="context">Kontext</param>
                /// <param name="culture">Information zur Kultur</param>
                /// <param name="value">Quelldaten</param>
                /// <returns>Objekt zur ID des Datenbankobjekts</returns>
                public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    // The string is matched against the ID text and the display text, because the
                    // standard values are IDs shown as text. No match returns null.
                    if (value is string)
                    {
                        foreach (DictionaryEntry entry in liste)
                            if (value.ToString() == entry.Key.ToString() || value.Equals(entry.Value))
                            {return new Nebenkostenart((int)entry.Key);}
                        return null;
                    }
                    return base.ConvertFrom(context, culture, value);
                }
                /// <summary>
                /// Soll die Liste der unterstützten Werte geliefert werden?
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <returns><c>true</c> - Es soll die Liste der Unterstützten werte geliefert werden</returns>
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }
                /// <summary>
                /// Auflistung der unterstützten Werte liefern
                /// </summary>
                /// <param name="context">Kontext</param>
                /// <returns>Liste der Einträge</returns>
                public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    ArrayList ids = new ArrayList();
                    foreach (DictionaryEntry entry in liste)
                        ids.Add(entry.Key);
                    return new StandardValuesCollection(ids);
                }
            }
            /// <summary>
            /// Konto (<see cref="GBKonto"/>) einer Einstellung; gespeichert wird die ID des Kontos
            /// (in der XML der Einstellungen als Element <c>_nummer</c>).
            /// </summary>
            [Serializable]
            [TypeConverter(typeof(KontoConverter))]
            public class Konto : IKonto
            {
                /// <summary>
                /// ID des <see cref="GBKonto"/>, -1 für kein Konto
                /// </summary>
                public int _nummer = -1;
                public Konto() { }
                public Konto(int nummer) { _nummer = nummer; }
                public int Nummer => _nummer;
                /// <summary>
                /// Kein Konto; zwei Konten sind gleich, wenn ihre Nummern gleich sind.
                /// </summary>
                public static readonly Konto Empty = new Konto();
                public static bool operator ==(Konto a, Konto b) => ReferenceEquals(a, b) || (a is not null && b is not null && a.Nummer == b.Nummer);
                public static bool operator !=(Konto a, Konto b) => !(a == b);
                public override bool Equals(object obj) => obj is Konto konto && konto.Nummer == Nummer;
                public override int GetHashCode() => Nummer;
                /// <summary>
                /// Liest die Kontonummer aus dem Installationseintrag <paramref name="name"/> und liefert das
                /// Konto mit dieser Nummer; ohne Eintrag oder passendes Konto ein leeres Konto.
                /// </summary>
                public static Konto Convert(string name)
                {
                    int kontonummer;
                    if (int.TryParse(ReadInstallation(name, false).Trim(), out kontonummer))
                        using (IDbCommand cmd = GBDB.Instance.CreateCommand("select ID from GBKonto where Kontonummer=?"))
                        {
                            IDbDataParameter nummer = cmd.CreateParameter();
                            nummer.ParameterName = "@Kontonummer";
                            nummer.Value = kontonummer;
                            cmd.Parameters.Add(nummer);
                            object erg = cmd.ExecuteScalar();
                            if (erg is int)
                                return new Konto((int)erg);
                        }
                    return new Konto();
                }
            }
            /// <summary>
            /// Klasse für die Auswahl eines <see cref="Konto"/> in den Einstellungen
            /// </summary>
            public class KontoConverter : TypeConverter
            {
                private ArrayList liste = new ArrayList();
                public KontoConverter()
                {
                    string Sql = "select ID, ltrim(str(Kontonummer)) + char(9) + Name Name from GBKonto where gesperrt=0 order by Kontonummer";
                    using (DataTable konten = GBDB.Instance.CreateTableAndFill(Sql))
                    {
                        foreach (DataRow row in konten.Rows)
                            liste.Add(new DictionaryEntry(row["ID"], row["Name"]));
                    }
                }
                public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
                {
                    return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
                }
                public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
                {
                    return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
                }
                public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
                {
                    if (destinationType == typeof(string) && value is Konto)
                    {
                        foreach (DictionaryEntry entry in liste)
                            if ((int)entry.Key == ((Konto)value).Nummer)
                                return entry.Value;
                        return string.Empty;
                    }
                    return base.ConvertTo(context, culture, value, destinationType);
                }
                public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    if (value is string)
                    {
                        foreach (DictionaryEntry entry in liste)
                            if (value.ToString() == entry.Key.ToString())
                                return new Konto((int)entry.Key);
                        return null;
                    }
                    return base.ConvertFrom(context, culture, value);
                }
                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }
                public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    ArrayList ids = new ArrayList();
                    foreach (DictionaryEntry entry in liste)
                        ids.Add(entry.Key);
                    return new StandardValuesCollection(ids);
                }
            }
            /// <summary>
            /// Klasse <i>SuchObjekt</i> wird für die Website-Suche benötigt
            /// </summary>
            /// <remarks>
            /// Es kann mehrere Spalten geben, die dem "gleichen" Datenfeld zugeordnet werden sollen,
            /// daher muß ein Objekt erstellt werden in dem für jede Spalte ein eigenes Objekt
            /// erstellt wird.
            /// </remarks>
            [Serializable]
            public class SuchObjekt
            {
                private string _name;
                private int _wert;
                private string _tabName;
                /// <summary>
                /// Konstruktor
                /// </summary>
                public SuchObjekt() { }
                /// <summary>
                /// Konstruktor
                /// </summary>
                /// <param name="name">Name für das Feld beim ToString ausgegeben wird (und auch zur Auswahl stehen soll)</param>
                /// <param name="wert">Position der Spalte</param>
                /// <param name="tabName">Tabellenname mit der ein Join durchgeführt werden kann</param>
                public SuchObjekt(string name, int wert, string tabName)
                {
                    _name = name;
                    _wert = wert;
                    _tabName = tabName;
                }
                /// <summary>
                /// Name für das Feld beim ToString ausgegeben wird (und auch zur Auswahl stehen soll)
                /// </summary>
                public string Name
                {
                    get { return _name; }
                    set { _name = value; }
                }
                /// <summary>
                /// Position der Spalte
                /// </summary>
                public int Wert
                {
                    get { return _wert; }
                    set { _wert = value; }
                }
                /// <summary>
                /// Tabellenname mit der ein Join durchgeführt werden kann
                /// </summary>
                public string TabName
                {
                    get { return _tabName; }
                    set { _tabName = value; }
                }
                /// <summary>
                /// Übersetzter Name
                /// </summary>
                public string TranslatedName
                {
                    get
                    {
                        // The resource key is the name in upper case with every "*" removed. For
                        // example "Ort*" looks up "ORT".
                        string translation = GBBasisListe.ColumnNameResourceManager.GetString(_name.ToUpper().Replace("*", ""));
                        if (translation != null)
                        {
                            // A trailing "*" is put back after the translation, so "Ort*" shows as
                            // the translated text followed by "*". A "*" inside the name is not
                            // restored.
                            if (_name.EndsWith("*"))
                                translation += "*";
                            return translation;
                        }
                        else
                            return _name;
                    }
                }
                /// <summary>
                /// ToString
                /// </summary>
                public override string ToString()
                {
                    return TranslatedName;
                }
            }

            /// <summary>
            /// Klasse für das setzen der Werte für den Stechuhrabgleich
            /// </summary>
            public class Stechuhr
            {
                private int _t1;

                private int _t2;
                private int _t3;
                private bool _nur_Mitarbeiterstunden_anpassen;

                /// <summary>
                /// Konstruktor
                /// </summary>
                public Stechuhr()
                {
                    // -1 in Toleranz1 marks an object whose thresholds have not been filled by
                    // ConvertV2. Toleranz2 and Toleranz3 stay at 0 here.
                    _t1 = -1;
                }

                /// <summary>
                /// Fills the three thresholds in minutes from the installation entry "Stechuhr".
                /// This overwrites any values already set on this object.
                /// </summary>
                public void ConvertV2()
                {
                    // These defaults are set before the entry is read, so they apply whenever the
                    // "Stechuhr" entry is missing, empty or malformed.
                    _t1 = 15;
                    _t2 = 30;
                    _t3 = 5;
                    string eintrag = ReadInstallation("Stechuhr", false);
                    if (eintrag != null && eintrag.Length > 0)
                    {
                        string[] parts = eintrag.Split();
                        // Only an entry with exactly three whitespace-separated parts is taken.
                        // Any other count leaves all three defaults of 15, 30 and 5 minutes in
                        // place.
                        if (parts.Length == 3)
                            try
                            {
                                // Each part is read in hours with invariant culture, so the
                                // decimal point is always ".", and turned into whole minutes
                                // rounded half up. For example "0.25" gives 15.5, stored as 15,
                                // and "1.5" gives 90.
                                _t1 = (int)(60d * System.Convert.ToDouble(parts[0], CultureInfo.InvariantCulture) + 0.5);
                                _t2 = (int)(60d * System.Convert.ToDouble(parts[1], CultureInfo.InvariantCulture) + 0.5);
                                _t3 = (int)(60d * System.Convert.ToDouble(parts[2], CultureInfo.InvariantCulture) + 0.5);
                            }
                            catch { }
                    }
                }
                /// <summary>
                /// Toleranz negativ
                /// </summary>
                [ml_Description(5417, "Wenn die Stechuhrzeit die Tageszettelzeit um mehr als diesen Wert (Minuten) unterschreitet, dann wird die Differenz als Fehler betrachtet und kein Abgleich durchgeführt")]
                [ml_DisplayName(5418, "Fehlerschwelle negativ")]
                public int Toleranz1
                {
                    get { return _t1; }
                    set { _t1 = value; }
                }
                /// <summary>
                /// Toleranz positiv
                /// </summary>
                [ml_Description(5419, "Wenn die Stechuhrzeit die Tageszettelzeit um mehr als diesen Wert (Minuten) übersteigt, dann wird die Differenz als Fehler betrachtet und kein Abgleich durchgeführt")]
                [ml_DisplayName(5420, "Fehlerschwelle positiv")]
                public int Toleranz2
                {
                    get { return _t2; }
                    set { _t2 = value; }
                }
                /// <summary>
                /// Toleranz bis zur Warnung
                /// </summary>
                [ml_Description(5421, "Wenn der Unterschied zwischen Tagebucheintrag und Stechuhr kleiner als dieser Wert (Minuten) ist, dann wird der Abgleich ohne Dokumentation durchgeführt")]
                [ml_DisplayName(5422, "Warnschwelle")]
                public int Toleranz3
                {
                    get { return _t3; }
                    set { _t3 = value; }
                }
                /// <summary>
                /// Stechuhr - nur Mitarbeiterstunden anpassen
                /// </summary>
                [ml_Description(5423, "Normalerweise werden beim Abgleich sowohl Mitarbeiter- als auch Auftragsstunden angepasst. Das Anpassen der Auftragsstunden kann durch diese Einstellung deaktiviert werden.")]
                [ml_DisplayName(5424, "nur Mitarbeiterstunden anpassen")]
                [System.ComponentModel.TypeConverter(typeof(JaNeinConverter))]
                public bool nur_Mitarbeiterstunden_anpassen
                {
                    get { return _nur_Mitarbeiterstunden_anpassen; }
                    set { _nur_Mitarbeiterstunden_anpassen = value; }
                }
            }
            /// <summary>
            /// Maps staff groups to the four billing roles ÖBVI, Ingenieur, Techniker and
            /// Messgehilfe for the KoStat module.
            /// </summary>
            [Serializable]
            public class KoStatMitarbeitergruppenIDs
            {
                private Guid messgehilfeIdent;

                private Guid technikerIdent;

                private Guid ingenieurIdent;

                private Guid öbviIdent;

                [System.ComponentModel.Browsable(false)]
                public Guid ÖbviIdent
                {
                    get
                    {
                        // The ident is created lazily on the first read and never returned as
                        // Guid.Empty. It stays stable only if the object is stored after that
                        // read.
                        if (this.öbviIdent == Guid.Empty)
                        {
                            this.öbviIdent = Guid.NewGuid();
                        }
                        return this.öbviIdent;
                    }
                    set => this.öbviIdent = value;
                }

                [System.ComponentModel.Browsable(false)]
                public Guid IngenieurIdent
                {
                    get
                    {
                        // Same lazy creation as ÖbviIdent. The first read fixes the value for this
                        // object.
                        if (this.ingenieurIdent == Guid.Empty)
                        {
                            this.ingenieurIdent = Guid.NewGuid();
                        }
                        return this.ingenieurIdent;
                    }
                    set => this.ingenieurIdent = value;
                }
                [System.ComponentModel.Browsable(false)]
                public Guid TechnikerIdent
                {
                    get
                    {
                        // Same lazy creation as ÖbviIdent. The first read fixes the value for this
                        // object.
                        if (this.technikerIdent == Guid.Empty)
                        {
                            this.technikerIdent = Guid.NewGuid();
                        }
                        return this.technikerIdent;
                    }
                    set => this.technikerIdent = value;
                }

                [System.ComponentModel.Browsable(false)]
                public Guid MessgehilfeIdent
                {
                    get
                    {
                        // Same lazy creation as ÖbviIdent. The first read fixes the value for this
                        // object.
                        if (this.messgehilfeIdent == Guid.Empty)
                        {
                            this.messgehilfeIdent = Guid.NewGuid();
                        }
                        return this.messgehilfeIdent;
                    }
                    set => this.messgehilfeIdent = value;
                }

                /// <summary>
                /// The selection stores the chosen group IDs, taken from the "ID" column. It stays
                /// null until something is chosen.
                /// </summary>
                [ml_DisplayName(5441, "ÖBVI - Mitarbeitergruppen")]
                [ml_Description(5442, "GEObüro-Mitarbeitergruppen, deren Stunden als ÖBVI eingelesen werden sollen.")]
                [System.ComponentModel.DefaultValue(null)]
                [System.ComponentModel.TypeConverter(typeof(EmptyConverter))]
                [SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "ÖBVI - Mitarbeitergruppen auswählen", true, false)]
                [System.ComponentModel.Editor(typeof(SQLSelectEditor), typeof(UITypeEditor))]
                [PropertyOrder(1)]
                public int[] MitarbeitergruppenIDsÖBVI { get; set; }

                [ml_DisplayName(5443, "Ingenieur - Mitarbeitergruppen")]
                [ml_Description(5444, "GEObüro-Mitarbeitergruppen, deren Stunden als Ingenieur eingelesen werden sollen.")]
                [System.ComponentModel.DefaultValue(null)]
                [System.ComponentModel.TypeConverter(typeof(EmptyConverter))]
                [SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "Ingenieur - Mitarbeitergruppen auswählen", true, false)]
                [System.ComponentModel.Editor(typeof(SQLSelectEditor), typeof(UITypeEditor))]
                [PropertyOrder(2)]
                public int[] MitarbeitergruppenIDsIngenieur { get; set; }

                [ml_DisplayName(5445, "Techniker - Mitarbeitergruppen")]
                [ml_Description(5446, "GEObüro-Mitarbeitergruppen, deren Stunden als Techniker eingelesen werden sollen.")]
                [System.ComponentModel.DefaultValue(null)]
                [System.ComponentModel.TypeConverter(typeof(EmptyConverter))]
                [SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "Techniker - Mitarbeitergruppen auswählen", true, false)]
                [System.ComponentModel.Editor(typeof(SQLSelectEditor), typeof(UITypeEditor))]
                [PropertyOrder(3)]
                public int[] MitarbeitergruppenIDsTechniker { get; set; }

                [ml_DisplayName(5447, "Messgehilfe - Mitarbeitergruppen")]
                [ml_Description(5448, "GEObüro-Mitarbeitergruppen, deren Stunden als Messgehilfe eingelesen werden sollen.")]
                [System.ComponentModel.DefaultValue(null)]
                [System.ComponentModel.TypeConverter(typeof(EmptyConverter))]
                [SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;", "Name", "ID", "Messgehilfe - Mitarbeitergruppen auswählen", true, false)]
                [System.ComponentModel.Editor(typeof(SQLSelectEditor), typeof(UITypeEditor))]
                [PropertyOrder(4)]
                public int[] MitarbeitergruppenIDsMessgehilfe { get; set; }

                /// <summary>
                /// Decides whether the created groups count as billed outside or inside. The
                /// constructor sets it to true.
                /// </summary>
                [System.ComponentModel.Browsable(false)]
                public bool Aussen { get; set; }

                public KoStatMitarbeitergruppenIDs()
                {
                    Aussen = true;
                }

                public override string ToString()
                {
                    // A fixed text is shown in the property grid, so the collapsed entry displays
                    // "..." instead of the type name.
                    return @"...";
                }

                /// <summary>
                /// InnenAbgerechnet and AußenAbgerechnet are always opposite to each other, both
                /// taken from Aussen. Every group gets the position "KoStat".
                /// </summary>
                private AbrechnungsmodulKonfiguration.Mitarbeitergruppe CreateMitarbeitergruppe(string kurzname, string name, AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP typ, int[] ids, Guid ident)
                {
                    AbrechnungsmodulKonfiguration.Mitarbeitergruppe m;
                    m = new AbrechnungsmodulKonfiguration.Mitarbeitergruppe();
                    m.Kurzname = kurzname;
                    m.Name = name;
                    m.Position = "KoStat";
                    m.Typ = typ;
                    m.InnenAbgerechnet = !this.Aussen;
                    m.AußenAbgerechnet = this.Aussen;
                    // The ID array is passed on as it is and may be null when nothing was chosen.
                    m.MitarbeitergruppenIDs = ids;
                    m.Ident = ident;
                    return m;
                }

                /// <summary>
                /// Always returns four groups in the fixed order ÖBVI, Ingenieur, Techniker,
                /// Messgehilfe. Reading the idents here creates any that are still missing.
                /// </summary>
                internal MitarbeitergruppeCollection GetCollection()
                {
                    MitarbeitergruppeCollection l = new MitarbeitergruppeCollection();

                    AbrechnungsmodulKonfiguration.Mitarbeitergruppe oebvi = this.CreateMitarbeitergruppe("ÖBVI", "Tätigkeit eines ÖBVI", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.ÖBVI, this.MitarbeitergruppenIDsÖBVI, this.ÖbviIdent);
                    AbrechnungsmodulKonfiguration.Mitarbeitergruppe ingenieur = this.CreateMitarbeitergruppe("Ingenieur", "Tätigkeit eines Ingenieur", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Ingenieur, this.MitarbeitergruppenIDsIngenieur, this.IngenieurIdent);
                    AbrechnungsmodulKonfiguration.Mitarbeitergruppe techniker = this.CreateMitarbeitergruppe("Techniker", "Tätigkeit eines Techniker", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Techniker, this.MitarbeitergruppenIDsTechniker, this.TechnikerIdent);
                    AbrechnungsmodulKonfiguration.Mitarbeitergruppe messgehilfe = this.CreateMitarbeitergruppe("Messgehilfe", "Tätigkeit eines Messgehilfe", AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Messgehilfe, this.MitarbeitergruppenIDsMessgehilfe, this.MessgehilfeIdent);

                    l.Add(oebvi);
                    l.Add(ingenieur);
                    l.Add(techniker);
                    l.Add(messgehilfe);

                    return l;
                }
            }

            #region Objektdeklarationen für Enums für den Einstellungenwindow

            /// <summary>
            /// Anrechnung
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum ANRECHNUNG
            {
                /// <summary>
                /// Nettobetrag
                /// </summary>
                [ml_Description(5151, "Nettobetrag")]
                Nettobetrag = 0,

                /// <summary>
                /// Bruttobetrag
                /// </summary>
                [ml_Description(5152, "Bruttobetrag")]
                Bruttobetrag = 1
            }
            /// <summary>
            /// AnrechnungsAusgabe
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum ANRECHNUNGAUSGABE
            {
                /// <summary>
                /// Zusammengefasst
                /// </summary>
                [LocalizedDescription("Zusammengefasst",637)]
                Zusammengefasst = 0,

                /// <summary>
                /// Einzeln
                /// </summary>
                [LocalizedDescription("Einzeln", 638)]
                Einzeln = 1,

                /// <summary>
                /// Einzeln rekursiv
                /// </summary>
                [LocalizedDescription("Einzeln rekursiv", 639)]
                Einzeln_rekursiv = 2
            }
            /// <summary>
            /// AnrechnungsAusgabeFormat
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum ANRECHNUNGAUSGABEFORMAT
            {
                /// <summary>
                /// Brutto
                /// </summary>
                [ml_Description(1680, "Brutto")]
                Brutto = 0,

                /// <summary>
                /// Netto Ust getrennt
                /// </summary>
                [ml_Description(5153, "Netto Ust getrennt")]
                Netto_Ust_getrennt = 1
            }
            /// <summary>
            /// Ansatznummernvergabe
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum Ansatznummernvergabe
            {
                /// <summary>
                /// Fortlaufend
                /// </summary>
                [ml_Description(5731, "Fortlaufend")]
                Fortlaufend = 0,

                /// <summary>
                /// Nächste Freie
                /// </summary>
                [ml_Description(5129, "nächste Freie")]
                NächsteFreie = 1
            }
            /// <summary>
            /// Sort direction for orders. Ascending is 0 and descending is 1.
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum AuftragsSortierung
            {
                [ml_Description(5303, "Aufsteigend")]
                Aufsteigend = 0,
                [ml_Description(5304, "Absteigend")]
                Absteigend = 1,
            }
            /// <summary>
            /// ControllingRechnungssummeTyp
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum ControllingRechnungssummeTyp
            {
                /// <summary>
                /// Brutto
                /// </summary>
                [ml_Description(1680, "Brutto")]
                Brutto = 0,
                
                /// <summary>
                /// Netto
                /// </summary>
                [ml_Description(897, "Netto")]
                Netto = 1
            }
            /// <summary>
            /// EmailMitAnhang
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum EmailMitAnhangTyp
            {
                /// <summary>
                /// Fragen
                /// </summary>
                [ml_Description(5317, "Fragen")]
                Fragen = 0,

                /// <summary>
                /// Mit Anhang
                /// </summary>
                [ml_Description(5330, "mit Anhang")]
                Mit_Anhang = 1,

                /// <summary>
                /// Ohne Anhang
                /// </summary>
                [ml_Description(5331, "ohne Anhang")]
                Ohne_Anhang = 2,
            }
            /// <summary>
            /// EmailSpeichernModi
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum EmailSpeichernModi
            {
                /// <summary>
                /// Fragen
                /// </summary>
                [ml_Description(5317, "Fragen")]
                Fragen = 0,

                /// <summary>
                /// Immer
                /// </summary>
                [ml_Description(5318, "immer")]
                Immer = 1,

                /// <summary>
                /// Nie
                /// </summary>
                [ml_Description(5319, "nie")]
                Nie = 2
            }
            /// <summary>
            /// Umrechnung der HTML's zu RTF's
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum Html2Rtf
            {
                /// <summary>
                /// Word
                /// </summary>
                Word = 0,
                
                /// <summary>
                /// Batch-Datei
                /// </summary>
                [ml_Description(12328, "Batch-Datei")]
                BatchDatei = 1,

                /// <summary>
                /// Intern
                /// </summary>
                [ml_Description(12329, "Intern")]
                Intern = 2
            }
            /// <summary>
            /// LohnexportEnum
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum LohnexportEnum
            {
                /// <summary>
                /// Keine
                /// </summary>
                [ml_Description(242, "Keine")]
                Keine = 0,

                /// <summary>
                /// LO-IMP
                /// </summary>
                [ml_Description(5353, "LO IMP")]
                LO_IMP = 1,
                
                /// <summary>
                /// Papier
                /// </summary>
                [ml_Description(5354, "Papier")]
                Papier = 2
            }
            /// <summary>
            /// Die <see cref="ModulFilter"/> unterscheiden die Aktionen nach der Anzahl der letzten verwendeten Module
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum ModulFilter
            {
                /// <summary>
                /// alle verfügbaren Module
                /// </summary>
                [ml_Description(4510, "Alle")]
                Alle = 0,

                /// <summary>
                /// The last two used modules.
                /// </summary>
                [ml_Description(5143, "Letzte zwei")]
                Letzte_2 = 1,
                
                /// <summary>
                /// das zuletzt verwendete Modul
                /// </summary>
                [ml_Description(12332, "Aktuell")]
                Aktuell = 2
            }
            #endregion
        }
    }

    #region Menüs für externe Programme
    /// <summary>
    /// Menu entry that starts an external program with the given command and parameters.
    /// </summary>
    public class ExternesProgramm
    {
        [ml_DisplayName(5449, "Menüname")]
        [ml_Category(674, "Allgemein")]
        [ml_Description(5450, "Name des Menüeintrags, der im Menü für das auszuführende externe Programm angezeigt werden soll.")]
        public String MenuName { get; set; }
        [ml_DisplayName(5451, "Befehl")]
        [ml_Category(674, "Allgemein")]
        [ml_Description(5452, "Ausführbares Kommando/Datei eingeben.")]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual String Befehl { get; set; }
        [ml_DisplayName(5453, "Parameter")]
        [ml_Category(674, "Allgemein")]
        [ml_Description(5454, "Parameter des Befehls.")]
        public String Parameter { get; set; }
        [DisplayName("Icon-Pfad")]
        [ml_Category(674, "Allgemein")]
        [System.ComponentModel.Description("Menü-Icon Pfad zu einer Datei vom Dateityp BMP, GIF, EXIF, JPG, PNG, ICO und TIFF")]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String IconPath { get; set; }

        public override string ToString()
        {
            // Returns the menu name as entered. It may be null when no name is set.
            return MenuName;
        }
    }
    /// <summary>
    /// Same as ExternesProgramm, but the command is hidden from the property grid so it cannot be
    /// edited there. It can still be set in code.
    /// </summary>
    public class ReadonlyExternesProgramm : ExternesProgramm
    {
        [Browsable(false)]
        public override String Befehl
        {
            get
            {
                return base.Befehl;
            }
            set
            {
                base.Befehl = value;
            }
        }
    }
    #endregion
}
