using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SchriftNET;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data.Rtf.Symbols;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GBSchriftverkehrAssistent
    {
        /// <summary>
        /// The records of a \tabelle command. The first parameter names the table:
        /// <list type="bullet">
        /// <item>"adressen": the addresses of the order (2nd parameter the address roles, default
        /// the assistant's Adresstyp; 3rd "J" also the subordinate addresses),</item>
        /// <item>"grenztermine": the participants of the boundary appointment (2nd "J" spouses
        /// separately, 3rd the address role, 4th "J" parcels joined),</item>
        /// <item>"xml": the elements of the XML data of the letter named by the 2nd parameter,</item>
        /// <item>"abrechnung": the lines of the invoice whose HTML detail table is being made (the
        /// billing screen that owns the assistant, while its HTML output runs).</item>
        /// </list>
        /// \spalte(n) gives column n of the current record; for XML \spalte(n, "name") the child
        /// element of that name; for the invoice cell n of the line.
        /// </summary>
        public class SchriftTableHandler : TableHandler
        {
            /// <summary>
            /// The XML data the "xml" table walks; set by the caller that adds it.
            /// </summary>
            public static XmlData xmlData;

            private readonly GBSchriftverkehrAssistent assistent;
            private string xmlElementName;
            private bool hatDatensatz;

            public SchriftTableHandler(GBSchriftverkehrAssistent assistent)
            {
                this.assistent = assistent;
            }

            /// <summary>
            /// The reader of the open table, or null.
            /// </summary>
            public IDataReader Reader { get; private set; }

            public override bool OpenTable(string[] Parameter)
            {
                CloseTable();
                var name = Parameter.Length > 0 ? Parameter[0].Trim().ToLower() : string.Empty;
                switch (name)
                {
                    case "adressen":
                        Reader = new Data.RTF.Symbols.Adresse.AdressDataReader(
                            assistent.Auftrag.ID,
                            Parameter.Length > 1 ? Parameter[1] : assistent.Adresstyp ?? string.Empty,
                            IstAbschnitt(),
                            IstJa(Parameter, 2));
                        hatDatensatz = Reader.Read();
                        break;
                    case "grenztermine":
                        Reader = assistent.Adresse.CreateGrenzterminReader(
                            assistent,
                            IstJa(Parameter, 1),
                            Parameter.Length > 2 ? Parameter[2] : assistent.Adresstyp,
                            IstJa(Parameter, 3));
                        hatDatensatz = Reader.Read();
                        break;
                    case "abrechnung":
                        var abrechnung = assistent.ownerControl as GBAbrechnungsmodule ?? GBAbrechnungsmodule.Instance;
                        if (abrechnung == null || !abrechnung.IsHtmlAusgabe)
                            return false;
                        Reader = new AbrechnungsTableDataReader(abrechnung.AbrechnungsartenListe.AbrechnungsHelper.TableAbrechnungsarten);
                        hatDatensatz = Reader.Read();
                        break;
                    case "xml":
                        if (xmlData != null && Parameter.Length > 1)
                        {
                            xmlElementName = Parameter[1];
                            hatDatensatz = xmlData.XmlNavigator.GotoFirstElement(xmlElementName);
                            return true;
                        }
                        return false;
                    default:
                        return false;
                }
                return true;
            }

            public override bool IsOpen()
            {
                return Reader != null || xmlElementName != null;
            }

            public override void CloseTable()
            {
                Reader?.Close();
                Reader = null;
                xmlElementName = null;
                hatDatensatz = false;
            }

            public override int GetRecordCount()
            {
                if (!hatDatensatz)
                    return 0;
                return Reader == null ? 1 : Math.Max(1, Reader.RecordsAffected);
            }

            /// <summary>
            /// 0 when a next record was read.
            /// </summary>
            public override int LoadNextRecord()
            {
                if (xmlElementName != null)
                    return xmlData.XmlNavigator.GotoNextElement(xmlElementName) ? 0 : 1;
                return Reader != null && Reader.Read() ? 0 : 1;
            }

            public override string GetSpalte(int nr, string[] Parameter)
            {
                if (xmlElementName != null)
                {
                    var element = xmlData.XmlNavigator.GetElement(null);
                    var spalte = Parameter.Length > 1 && !string.IsNullOrEmpty(Parameter[1])
                        ? element?.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, Parameter[1], StringComparison.OrdinalIgnoreCase))
                        : element?.Elements().Where(e => !e.HasElements).ElementAtOrDefault(nr);
                    return spalte?.Value ?? string.Empty;
                }

                if (Reader is AbrechnungsTableDataReader abrechnungsReader)
                    return abrechnungsReader.GetZelle(nr);
                if (Reader == null || nr < 0 || nr >= Reader.FieldCount)
                    return string.Empty;
                return Convert.ToString(Reader.GetValue(nr));
            }

            /// <summary>
            /// A section (Abschnitt) also lists the addresses of its main order.
            /// </summary>
            private bool IstAbschnitt()
            {
                var row = assistent.Auftrag.DataRow;
                return row != null && !row.IsNull("#Auftrag#Hauptauftrag") && !row.IsNull("Abschnitt");
            }

            private static bool IstJa(string[] parameter, int index)
            {
                return parameter.Length > index && string.Equals(parameter[index]?.Trim(), "J", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The rows of a table as the records of a \tabelle command.
        /// </summary>
        public class TableDataReader : IDataReader
        {
            private int zeile = -1;

            public TableDataReader(DataTable table)
            {
                Table = table;
            }

            protected DataTable Table { get; private set; }

            protected DataRow AktuelleZeile => Table.Rows[zeile];

            public virtual bool Read()
            {
                zeile++;
                return Table != null && zeile < Table.Rows.Count;
            }

            public int Depth => 0;

            public bool IsClosed => Table == null;

            public int RecordsAffected => Table?.Rows.Count ?? 0;

            public virtual void Close()
            {
                Table = null;
            }

            public DataTable GetSchemaTable() => null;

            public bool NextResult() => false;

            public void Dispose()
            {
                Close();
            }

            public int FieldCount => Table?.Columns.Count ?? 0;

            public object this[int i] => GetValue(i);

            public object this[string name] => AktuelleZeile[name];

            public virtual object GetValue(int i) => AktuelleZeile[i];

            public string GetName(int i) => Table.Columns[i].ColumnName;

            public int GetOrdinal(string name) => Table.Columns.IndexOf(name);

            public Type GetFieldType(int i) => Table.Columns[i].DataType;

            public string GetDataTypeName(int i) => GetFieldType(i).Name;

            public bool IsDBNull(int i) => AktuelleZeile.IsNull(i);

            public int GetValues(object[] values)
            {
                var anzahl = Math.Min(values.Length, FieldCount);
                Array.Copy(AktuelleZeile.ItemArray, values, anzahl);
                return anzahl;
            }

            public string GetString(int i) => Convert.ToString(GetValue(i));
            public bool GetBoolean(int i) => Convert.ToBoolean(GetValue(i));
            public byte GetByte(int i) => Convert.ToByte(GetValue(i));
            public char GetChar(int i) => Convert.ToChar(GetValue(i));
            public DateTime GetDateTime(int i) => Convert.ToDateTime(GetValue(i));
            public decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i));
            public double GetDouble(int i) => Convert.ToDouble(GetValue(i));
            public float GetFloat(int i) => Convert.ToSingle(GetValue(i));
            public Guid GetGuid(int i) => (Guid)GetValue(i);
            public short GetInt16(int i) => Convert.ToInt16(GetValue(i));
            public int GetInt32(int i) => Convert.ToInt32(GetValue(i));
            public long GetInt64(int i) => Convert.ToInt64(GetValue(i));

            public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
            {
                var daten = (byte[])GetValue(i);
                var anzahl = (int)Math.Min(length, daten.Length - fieldOffset);
                if (buffer != null && anzahl > 0)
                    Array.Copy(daten, fieldOffset, buffer, bufferoffset, anzahl);
                return anzahl;
            }

            public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
            {
                var text = GetString(i);
                var anzahl = (int)Math.Min(length, text.Length - fieldoffset);
                if (buffer != null && anzahl > 0)
                    text.CopyTo((int)fieldoffset, buffer, bufferoffset, anzahl);
                return anzahl;
            }

            public IDataReader GetData(int i) => null;
        }

        /// <summary>
        /// The lines of an invoice as the records of the \tabelle("abrechnung") command of the HTML
        /// detail template. Each line of the overview (its output calculation with its VAT rate and
        /// running total) is written into the output table through the calculation's print format:
        /// every table row (TR) of the format becomes one record, its cells (TD) the columns. With
        /// <see cref="Details"/> the virtual children of a calculation (hours per staff group, split
        /// shares, discounts) follow it as lines of their own.
        /// <para>
        /// The public properties of the current calculation are symbols of the template
        /// (<see cref="GetSymbole"/>), so that a cell such as "\anzahl" reads the current line.
        /// </para>
        /// </summary>
        public class AbrechnungsTableDataReader : TableDataReader
        {
            /// <summary>
            /// Whether the detail lines (the virtual children of the calculations) are read; set by
            /// the \details command of the template.
            /// </summary>
            public static bool Details = true;

            private readonly HashSet<DataRow> detailZeilen = new HashSet<DataRow>();
            private readonly BerechnungsSymbole symbole;

            public AbrechnungsTableDataReader(DataTable abrechnungsarten)
                : base(AbrechnungsartBerechnung.CreateAusgabeTable())
            {
                var berechnungen = new List<AbrechnungsartBerechnung>();
                foreach (DataRow zeile in abrechnungsarten.Rows)
                {
                    var berechnung = zeile[Abrechnungsart.AusgabeBerechnungsSpaltenName] as AbrechnungsartBerechnung;
                    if (berechnung == null)
                        continue;
                    // As in the calculation of the amounts: no rate on the line means the
                    // calculation's own rate.
                    var ust = zeile[Abrechnungsart.UmsatzsteuerSpaltenName] is Umsatzsteuer u && u != Umsatzsteuer.Keine ? u : berechnung.UstSatz;
                    Ausgeben(berechnung, ust, zeile, false, berechnungen);
                }
                symbole = new BerechnungsSymbole(berechnungen.Distinct().ToArray());
            }

            /// <summary>
            /// The calculation of the current line.
            /// </summary>
            public AbrechnungsartBerechnung CurrentAbrechnungsart { get; private set; }

            /// <summary>
            /// The current line is the first of its calculation.
            /// </summary>
            public bool IsArtikelStart => CurrentAbrechnungsart != null && AktuelleZeile[Abrechnungsart.IsArtikelStartSpaltenName] is true;

            /// <summary>
            /// The number of cells of the current line.
            /// </summary>
            public int ZellenAnzahl => Zellen?.Count ?? 0;

            private ArrayList Zellen => CurrentAbrechnungsart != null ? AktuelleZeile[Abrechnungsart.HTMLSpaltenName] as ArrayList : null;

            /// <summary>
            /// Cell nr (from 0) of the current line; empty past its last cell.
            /// </summary>
            public string GetZelle(int nr)
            {
                var zellen = Zellen;
                return zellen != null && nr >= 0 && nr < zellen.Count ? Convert.ToString(zellen[nr]) : string.Empty;
            }

            /// <summary>
            /// The symbols of the properties of the calculations; they read the current line's
            /// calculation.
            /// </summary>
            public Objekt.ObjektSymbol[] GetSymbole()
            {
                return symbole.Alle;
            }

            /// <summary>
            /// The next line; detail lines are passed over while <see cref="Details"/> is off. The
            /// current calculation is in HTML output while its line is read.
            /// </summary>
            public override bool Read()
            {
                bool gelesen;
                do
                {
                    gelesen = base.Read();
                }
                while (gelesen && !Details && detailZeilen.Contains(AktuelleZeile));

                SetCurrent(gelesen ? AktuelleZeile[Abrechnungsart.BerechnungsSpaltenName] as AbrechnungsartBerechnung : null);
                return gelesen;
            }

            public override void Close()
            {
                SetCurrent(null);
                base.Close();
            }

            private void SetCurrent(AbrechnungsartBerechnung berechnung)
            {
                if (CurrentAbrechnungsart != null)
                    CurrentAbrechnungsart.IsHTMLAusgabe = false;
                CurrentAbrechnungsart = berechnung;
                if (berechnung != null)
                    berechnung.IsHTMLAusgabe = true;
                if (symbole != null)
                    symbole.PropertyObject = berechnung;
            }

            /// <summary>
            /// Writes the lines of the calculation (one per row of its print format) and, below it,
            /// those of its virtual children, marked as detail lines.
            /// </summary>
            private void Ausgeben(AbrechnungsartBerechnung berechnung, Umsatzsteuer ust, DataRow übersichtsZeile, bool detail, List<AbrechnungsartBerechnung> berechnungen)
            {
                berechnungen.Add(berechnung);
                int anfang = Table.Rows.Count;
                berechnung.FillAusgabeTable(ust, Table, übersichtsZeile, HtmlZeilen(berechnung.DruckFormat));
                for (int i = anfang; i < Table.Rows.Count; i++)
                {
                    Table.Rows[i][Abrechnungsart.IsArtikelStartSpaltenName] = i == anfang;
                    if (detail)
                        detailZeilen.Add(Table.Rows[i]);
                }

                if (berechnung.VirtualChildren != null)
                {
                    foreach (var kind in berechnung.VirtualChildren)
                    {
                        Ausgeben(kind, ust, übersichtsZeile, true, berechnungen);
                    }
                }
            }

            /// <summary>
            /// The rows of an HTML table, each a list of its cells' contents.
            /// </summary>
            private static ArrayList HtmlZeilen(string format)
            {
                if (string.IsNullOrEmpty(format))
                    return new ArrayList();
                using (var parser = new ParserFactory().CreateHtmlTableParser(format))
                {
                    parser.Parse();
                    return parser.ZeilenListe;
                }
            }

            /// <summary>
            /// Gives access to the property symbols of the calculations.
            /// </summary>
            private class BerechnungsSymbole : PropertyObjektSymbole
            {
                public BerechnungsSymbole(object[] berechnungen)
                    : base(berechnungen)
                {
                }

                public ObjektSymbol[] Alle => Symbole;
            }
        }
    }
}
