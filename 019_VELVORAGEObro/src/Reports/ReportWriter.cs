/*
 * Builds an HTML report file step by step: Init writes the document head, opens the body and
 * writes the first page header, after which callers append headings, label/value rows, grid tables
 * and exported DevExpress controls, and Close ends the markup and the file. All output goes
 * through the lazily opened Writer stream, so Utf8, Titel and Style have to be set before Init,
 * because the first Writer access creates the file with the chosen encoding and the head uses both
 * strings. Values become text through one family of Write overloads, which format numbers, dates
 * and check states and HTML-encode strings. Grid tables raise events (WriteGridRow, BeforeWrite,
 * WriteGridSumme) that let callers skip rows, replace cell values or add rows, and an attached
 * SubWriter is closed before the report itself. InputFieldsReport wraps one control in such a
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;

using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Graphics;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.IO;
using VELVORA.Core.IO.HtmlParser;
using VELVORA.GEObüro.Annotationen;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Types;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Controls;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Lizenz;

using static VELVORA.GEObüro.Reports.ReportWriter;

using GEObüroMain = VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Reports
{
    /// <summary>Erstellt einen Report während der Laufzeit</summary>
    public class ReportWriter
    {
        /// <summary>
        /// Created on the first RTF field and reused for every later one, only to convert RTF
        /// markup into plain text.
        /// </summary>
        private RichTextBox rtBox;

        private readonly string htmlbase = GEObüroMain.GBEinstellungen.Basispfad + @"HTML\";

        public string Titel { get; set; }  // wird im kopf und im HTML-head angezeigt

        public string Style { get; set; } // . style-beschreibung
        public object Auftrag { get; set; } // AftragNr für Auftragsliste
        /// <summary>
        /// While true, writeKopf does not close a content div first; a caller that writes another
        /// header must set it to false so the previous content div is closed before the new header.
        /// </summary>
        public bool IsFirstBreak { get; set; } = true;

        #region public events

        /// <summary>
        /// Raised once per printed row of a SelectableDataGrid before the row is written; setting
        /// Cancel on the arguments skips that row.
        /// </summary>
        public delegate void WriteGridRowEventHandler(ReportWriter rp, WriteGridRowEventArgs e);
        /// <summary>Ereignis, das aufgerufen wird, wenn eine neue Grid-Zeile geschrieben wird.</summary>
        public event WriteGridRowEventHandler WriteGridRow;

        /// <summary>Ereignis, das aufgerufen wird, wenn ein neuer Kopf geschrieben wird</summary>
        public event EventHandler WriteKopf;

        /// <summary>Ereignis, das aufgerufen wird, bevor eine neue Zelle geschrieben wird</summary>
        public event EventHandler<WriteGridEventArgs> BeforeWrite;

        /// <summary>
        /// Raised once after all rows of a SelectableDataGrid and before the closing table tag, so
        /// handlers can append extra rows such as totals.
        /// </summary>
        public delegate void WriteGridSummeEventHandler(ReportWriter rp, WriteGridSummeEventArgs e);
        public event WriteGridSummeEventHandler WriteGridSumme;

        #endregion public events

        #region Felder
        private readonly string filename;
        /// <summary>
        /// Holds the names of tags opened by OpenTag so that CloseTag can write the matching end
        /// tag in reverse order.
        /// </summary>
        private readonly Stack openTags = new Stack();
        /// <summary>
        /// Opens the file on first access, overwriting any existing file, with the default
        /// StreamWriter encoding when Utf8 is set and the system ANSI code page otherwise; Utf8
        /// changed after this first access has no effect on the file.
        /// </summary>
        public StreamWriter Writer
        {
            get
            {
                if (writer == null)
                {
                    writer = Utf8 ? new StreamWriter(filename, false) : new StreamWriter(filename, false, Encoding.Default);
                }

                return writer;
            }
        }
        private StreamWriter writer;

        public bool Utf8 { get; set; }
        /// <summary>Gibt an, ob Grid-Tabellen mit Rahmen geschrieben werden</summary>
        public bool WriteGridWithBorders { get; set; }
        #endregion Felder

        public ReportWriter(string filename)
        {
            this.filename = filename;
        }

        /// <summary>
        /// At most one SubWriter is registered at a time; the SubWriter constructor closes a
        /// previous one and Close closes the current one before the document ends.
        /// </summary>
        private SubWriter attachedWriter;   // einzig zulässiger server Writer


        /// <summary>
        /// Set only while a GridControl export runs, so ReplaceGBConnect turns link markers into
        /// anchors for that export and leaves every other export unchanged.
        /// </summary>
        private GEObüro.Forms.Initializer.AddGBConnectLinkForForeignKeys connectLink;

        /// <summary>
        /// Must be called once before any other output, because it writes the doctype, head, body
        /// start and first header that Close later closes.
        /// </summary>
        public void Init()
        {
            writeHtmlHeader();
            Writer.WriteLine("<body>");
            writeKopf();
        }

        private void writeHtmlHeader()
        {
            Writer.WriteLine(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01//EN"" ""http://www.w3.org/TR/html4/strict.dtd"">");
            Writer.WriteLine("<html>");
            Writer.WriteLine("<head>");
            // A null Titel goes to Tag with null content and produces an empty self-closing title
            // element.
            Tag("title", Titel);

            // The charset in the meta tag matches the encoding chosen in the Writer property, so
            // the browser reads the file the way it was written.
            string encoding = Utf8 ? "UTF-8" : "iso-8859-1";

            string styleDir = HttpUtility.HtmlEncode(htmlbase.Replace('\\', '/'));

            Writer.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding + "\">");

            Writer.WriteLine("<link rel=\"stylesheet\" href=\"file:///" + styleDir + "geobuero.css\">");
            Writer.WriteLine("<link rel=\"stylesheet\" href=\"file:///" + styleDir + "geo_kunden.css\">");
            // Style is written verbatim through Tag, which HTML-encodes it, so it should contain
            // plain CSS rules without markup.
            if (Style != null)
            {
                Tag("style", Style);
            }

            Writer.WriteLine("</head>");
        }

        /// <summary>Kopf schreiben</summary>
        public void writeKopf()
        {
            // The event runs before anything is written, so handlers can still change Titel, which
            // is then used in the header below.
            if (WriteKopf != null)
            {
                WriteKopf(this, EventArgs.Empty);
            }

            // Each header opens a new content div; from the second header on the previous one has
            // to be closed first, and Close closes the last one.
            if (!IsFirstBreak)
            {
                Writer.WriteLine("</div>");
            }

            // The template is read again for every header; $TITEL gets the encoded title and
            // $DATUM the current date and time in the culture's default format.
            StreamReader reader = File.OpenText(htmlbase + "kopf.htm");
            string kopf = reader.ReadToEnd();
            reader.Close();
            Writer.WriteLine(kopf.Replace("$TITEL", HttpUtility.HtmlEncode(Titel))
                .Replace("$DATUM", DateTime.Now.ToString()));
            Writer.WriteLine("<div class=\"content\">");
        }

        /// <summary>Schreibt einen Titel</summary>
        public void WriteSubTitel(string s)
        {
            Writer.WriteLine("<h2>" + s + "</h2>");
        }

        /// <summary>Erzwingt einen PageBreak</summary>
        public void WritePageBreak()
        {
            Writer.WriteLine("\n<hr>");
        }

        /// <summary>Schreibt eine Kategorie in eine Tabelle.</summary>
        public void WriteTableCategory(String s, int? colSpanCount = null)
        {
            // With colSpanCount 3 the cell gets " colspan=3"; with null the attribute is left out
            // and the cell spans one column. The text s is written without encoding.
            var colSpanText = colSpanCount == null ? "" : string.Format(" colspan={0}", colSpanCount.Value);
            var str = "<tr><th class=\"tabCategory\"" + colSpanText + ">" + s + "</th></tr>";
            Writer.Write(str);
        }

       
        #region WritePaar / Heading   ---------------------------------

        /// <summary>Schreibt eine Kontrolle auf mehrere Spalten aufgeteilt</summary>
        public void WritePaar(Control c)
        {
            WritePaar(c, false);
        }

        public void WritePaar(Control c, bool ignoreNull)
        {
            //Steuerelement für Eingabelisten
            if (c is GBBasisListe basis)
            {
                // With ignoreNull an empty list (Bm.Count of 0) writes nothing; otherwise the list
                // writes its own output into this report.
                if (!ignoreNull || basis.Bm.Count > 0)
                {
                    basis.WriteReport(this);    // die Basisliste schreibt sich allein
                }
            }
            //Steuerelement für Felder die aus dem Feldnamen die Überschrift erzeugen
            else if (c is TextBox || c is RtfTextBox || c is CheckBox || c is ComboBox || c is GBDateTimePicker || c is CheckEdit || c is TextEdit)
            {
                // Check boxes with a caption use that caption; all other controls look up the
                // upper-cased control name in the column-name resources and fall back to the name
                // with underscores as spaces, e.g. a control "auftrag_nr" without a resource entry
                // becomes "auftrag nr" and then "Auftrag nr" after the capitalisation below.
                var ueberschrift = (!(c is CheckBox || c is CheckEdit) || c.Text.Length <= 0) ? (GBBasisListe.ColumnNameResourceManager.GetString(c.Name.ToUpper()) ?? c.Name.Replace("_", " ")) : c.Text;
                // Controls of any other type than those listed write nothing at all.
                if (ueberschrift.Length > 0 && char.IsLower(ueberschrift[0]))
                {
                    ueberschrift = char.ToUpper(ueberschrift[0]) + ueberschrift.Substring(1);
                }
                WritePaar(ueberschrift, c, ignoreNull);
            }
        }

        /// <summary>Schreibt eine Zeile mit 2 Spalten: links den Namen, rechts den Inhalt des Controls.
        /// Trennung wird von den Controls vorgenommen, die mehrfach vorliegen können</summary>
        public void WritePaar(string Name, Control c)
        {
            WritePaar(Name, c, false);
        }

        /// <summary>Schreibt eine Zeile mit 2 Spalten: links den Namen, rechts den Inhalt des Controls.
        /// Trennung wird von den Controls vorgenommen, die mehrfach vorliegen können
        /// wenn ignoreNull<>null und das Control leer ist, wird nichts ausgegeben</summary>
        /// <param name="Name">Name in der ersten Spalte</param>
        /// <param name="c">Control, dass die Daten liefert in der zweiten Spalte</param>
        /// <param name="ignoreNull">wenn true, wird bei Checkbox-Controls und bei Texteingabecontrols nichts angezeigt, wenn die Checkbox nicht checked ist bzw. wenn das Textausgabefeld "" ist</param>
        /// <exception cref="NullReferenceException">wenn <paramref name="c"/> ist null</exception>
        public void WritePaar(string Name, Control c, bool ignoreNull)
        {
            // With ignoreNull, unchecked check controls and controls with empty Text are skipped
            // entirely, so no empty row appears; without it every control writes a row.
            if (ignoreNull)
            {
                if (c is CheckBox check)
                {
                    if (!true.Equals(check.Checked))
                    {
                        return;
                    }
                }
                else if (c is GBCheckBox gbCheck)
                {
                    if (gbCheck.CheckState != CheckState.Checked)
                    {
                        return;
                    }
                }
                else if (c is CheckButton chkButton)
                {
                    if (!chkButton.Checked)
                    {
                        return;
                    }
                }
                else if (c.Text == null || c.Text.Length == 0)
                {
                    return;
                }
            }

            Writer.Write("<tr>");
            Writer.Write("<th class=\"zeile\">");
            // A colon is added only when missing, so "Datum" and "Datum:" both give "Datum:". The
            // name itself is written without HTML encoding.
            if (!Name.EndsWith(":"))
            {
                Name += ":";
            }

            Writer.Write(Name);
            Writer.Write("</th>");
            // Writes the value cell with a CSS class chosen from the control type.
            Write(c, true);
            Writer.Write("</tr>");
        }


        /// <summary>Schreibt ein paar ohne Kontrollen im Wert</summary>
        public void WritePaar(string Name, object Wert)
        {
            WritePaar(Name, Wert, -1, -1);
        }

        public void WritePaar(string Name, object[] Wert, int[] width, int[] height)
        {
            // Unlike the control overloads this one neither adds a colon nor encodes the name or
            // the values.
            Writer.Write("<tr><th class=\"zeile\">" + Name + "</th>");
            for (int i = 0; i < Wert.Length; i++)
            {
                // A width or height of -1, or a missing array entry, leaves the attribute out;
                // e.g. width {100, -1} gives width='100' on the first cell and none on the second.
                string w = (width != null && i < width.Length && width[i] > -1) ? $" width='{width[i]}'" : "";
                string h = (height != null && i < height.Length && height[i] > -1) ? $" height='{height[i]}'" : "";

                Writer.Write($"<td{w}{h}>{Wert[i]}</td>");
            }
            Writer.Write("</tr>");
        }

        public void WritePaar(string Name, object Wert, int width, int height)
        {
            WritePaar(Name, new object[] { Wert }, new int[] { width }, new int[] { height });
        }
        #endregion

        #region Write   --------------------------------------------

        /// <summary>Schreibt die Inhalts eines Steuerelements als Text in das Dokument.
        /// Unterstützt werden u.a. CheckBox, CheckEdit, CheckButton, DateTimePicker, Zahlen- und RTF-Felder</summary>
        /// <param name="c">Kontrolle, dessen Inhalte geschrieben werden sollen</param>
        public void Write(Control c)
        {
            // The order of the checks matters: check controls are written as check marks, numeric
            // text boxes through their Value so the typed Write overloads format them, and
            // everything else falls back to the control's Text.
            if (c is CheckBox check)
            {
                Write(check.CheckState);
            }
            else if (c is GBCheckBox || c is CheckEdit)
            {
                Write(((CheckEdit)c).CheckState);
            }
            else if (c is CheckButton chkButton)
            {
                Write(chkButton.Checked ? CheckState.Checked : CheckState.Unchecked);
            }
            else if (c is DateTimePicker dateControl && dateControl.Text != null)
            {
                Write(dateControl.Value);
            }
            else if (c is GBCurrencyTextBox currencyTextBox)
            {
                Write(currencyTextBox.Value);
            }
            else if (c is GBFloatTextBox floatTextBox)
            {
                Write(floatTextBox.Value);
            }
            else if (c is GBDoubleTextBox doubleTextBox)
            {
                Write(doubleTextBox.Value);
            }
            else if (c is GBRtfTextBox rtfTextBox)
            {
                // The RTF content is loaded into the hidden RichTextBox and only its plain text is
                // written, so formatting is dropped but line breaks become br tags in
                // Write(string).
                if (rtBox == null)
                {
                    rtBox = new RichTextBox();
                }

                rtBox.Rtf = c.Text;
                Write(rtBox.Text);
            }
            else
            {
                Write(c.Text);
            }
        }

        public void Write(Control c, bool inTable)
        {
            // The cell classes boolean, decimal, float and double let the stylesheets align values
            // by kind; other controls get a plain cell.
            if (inTable)
            {
                if (c is CheckBox
                    || c is GBCheckBox
                    || c is CheckButton)
                {
                    Writer.Write("<td class=\"boolean\">");
                }
                else if (c is GBCurrencyTextBox)
                {
                    Writer.Write("<td class=\"decimal\">");
                }
                else if (c is GBFloatTextBox)
                {
                    Writer.Write("<td class=\"float\">");
                }
                else if (c is GBDoubleTextBox)
                {
                    Writer.Write("<td class=\"double\">");
                }
                else
                {
                    Writer.Write("<td>");
                }
            }

            Write(c);

            if (inTable)
            {
                Writer.Write("</td>");
            }
        }

        /// <summary>
        /// Writes the complete HTML export of the layout unchanged, unlike the grid and pivot
        /// exports, which are reduced to their style and body content first.
        /// </summary>
        public void Write(LayoutControl layoutControl)
        {
            // The objects created for the grids are disposed in the finally block, so they are
            // released even when the export throws.
            var controlListImageExportInitializer = CreateGridControlListFrom(layoutControl);
            try
            {
                string htmlExportUtf8;
                using (var stream = new MemoryStream())
                {
                    layoutControl.ExportToHtml(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    // The StreamReader decodes the export with its default UTF-8 detection before
                    // it is written into the report stream.
                    htmlExportUtf8 = new StreamReader(stream).ReadToEnd();
                }
                Writer.Write(htmlExportUtf8);
            }
            finally
            {
                controlListImageExportInitializer.ForEach(initializer => initializer.Dispose());
            }
        }
        /// <summary>
        /// Only the direct Items of the layout are checked, and only those that are
        /// LayoutControlItems hosting a GridControl get an object.
        /// </summary>
        private List<CheckEditColumnHtmlExportInitializer> CreateGridControlListFrom(LayoutControl layoutControl)
        {
            var controlListImageExportInitializer = new List<CheckEditColumnHtmlExportInitializer>();
            foreach (var item in layoutControl.Items)
            {
                var layoutControlDropDownItem = item as LayoutControlItem;
                if (layoutControlDropDownItem?.Control is GridControl gridControl)
                {
                    controlListImageExportInitializer.Add(new CheckEditColumnHtmlExportInitializer(gridControl));
                }
            }

            return controlListImageExportInitializer;
        }

        /// <summary>Schreibt den Inhalt eines SelektrableGrids</summary>
        public void Write(GridControl xtraGridControl)
        {
            // The using blocks wrap the export in scoped objects for this grid, which are disposed
            // in reverse order after the export; the filter string limits the exported rows to
            // those whose print-selection column is true.
            using(new GridControlSaveSettingsTemporarilyInitializer(xtraGridControl))
            using (new GridControlActivateGdiPlusForPrintingInitializer())
            using (new MemoEditColumnHtmlExportInitializer(xtraGridControl))
            using (new CheckEditColumnHtmlExportInitializer(xtraGridControl))
            using (var linkFg = new AddGBConnectLinkForForeignKeys(xtraGridControl, GEObüroMain.gbform))
            using (new GridControlPrepareOptionsForPrintingInitializer(xtraGridControl, $"[{Constants.DruckAuswahlSpaltenName}] = True"))
            using (new GridControlPrintColorEditInitializer(xtraGridControl))
            {
                // The link object is made visible to ReplaceGBConnect only for this one export and
                // cleared afterwards.
                connectLink = linkFg;
                Write(xtraGridControl.ExportToHtml);
                connectLink = null;
            }
        }
        private string RemoveHtmlTags(string str)
        {
            // Removes every tag that starts with a letter or slash, e.g. "<b>x</b>" becomes "x",
            // while a "<" followed by a space or digit stays in the text.
            return Regex.Replace(str, "<[a-zA-Z/].*?>", String.Empty);
        }

        private string ReplaceGBConnect(string html)
        {
            if (connectLink == null)
            {
                return html;
            }

            // The lazy groups end at the next '|' and '$', so two markers on one line are matched
            // as separate spans, and each match is cleaned of export markup before it is used as
            // the lookup key.
            string pattern = @"\$(.*?)\|(.*?)\|(.*?)\$";
            // Each marker $a|b|c$ is first stripped of nobr and br markup, HTML-decoded and freed
            // of remaining tags; that text, including the dollar signs, is the key into
            // DisplayTextHyperlink, whose entry 0 is the link text and entry 1 the href.
            return Regex.Replace(html, pattern, new MatchEvaluator(match =>
                {
                    string clean = HttpUtility.HtmlDecode(match.ToString().Replace("</nobr>", "").Replace("<nobr>", "").Replace("<br/>", ""));
                    string withOutTags = RemoveHtmlTags(clean);
                    string[] junk = connectLink.DisplayTextHyperlink[withOutTags];
                    // The nobr element is closed before the anchor and reopened after it, so the
                    // surrounding export markup stays balanced.
                    return $"</nobr><a href='{junk[1]}'>{junk[0]}</a><nobr>";
                }), RegexOptions.IgnoreCase);
        }
        private string RemoveDollar(string descr)
        {
            // Trims any number of leading and trailing dollar signs, e.g. "$$x$" becomes "x";
            // dollar signs inside are kept.
            return descr.Trim(new[] { '$' });
        }

        private string RemoveHeight(string html)
        {
            // Deletes only height entries that follow a semicolon, e.g. "width:10px;height:20px"
            // becomes "width:10px"; a height at the very start of a style attribute is kept.
            string pattern = @";height:(\d*)px";
            return Regex.Replace(html, pattern, "", RegexOptions.IgnoreCase);
        }
        /// <summary>Schreibt den Inhalt eines DevExpress-PivotGrids</summary>
        public void Write(PivotGridControl xtraPivotGridControl)
        {
            Write(xtraPivotGridControl.ExportToHtml);
        }

        /// <summary>
        /// Export pipeline for grids and pivot grids: export to HTML, replace link markers, drop
        /// fixed row heights, insert entities, then write the export's style block followed by the
        /// inside of its body, so no second html or body element ends up in the report.
        /// </summary>
        private void Write(Action<MemoryStream, HtmlExportOptions> exportToHtml)
        {
            var noGBEexportHtml = GetHtml(exportToHtml);
            var cleanGBExportHtml = ReplaceGBConnect(noGBEexportHtml);
            var cleanExportHtml = VELVORA.Core.IO.HtmlDocument.InsertHtmlEntities(RemoveHeight(cleanGBExportHtml));
            var style = VELVORA.Core.IO.HtmlDocument.GetStyle(cleanExportHtml);
            Writer.Write(style);

            string html = VELVORA.Core.IO.HtmlDocument.GetBodyInside(cleanExportHtml);
            Writer.Write(html);
        }
        private string GetHtml(Action<MemoryStream, HtmlExportOptions> exportToHtml)
        {
            // Images are embedded in the HTML itself, so the report does not depend on separate
            // image files beside it.
            var options = new HtmlExportOptions() { EmbedImagesInHTML = true };
            using (var stream = new MemoryStream())
            {
                exportToHtml(stream, options);
                stream.Seek(0, SeekOrigin.Begin);
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        /// <summary>Schreibt den Inhalt eines DataGridControls, das gerade angezeigt wird</summary>
        public void Write(SelectableDataGrid g)
        {
            // Nothing is written, not even an empty table, when the grid has no currency manager,
            // no rows, or a current item that is not a DataRowView.
            if (g.CurrencyManager == null || g.CurrencyManager.Count == 0)
            {
                return;
            }

            DataView dv = (DataView)g.CurrencyManager.List;
            DataRowView first = g.CurrencyManager.Current as DataRowView;
            if (first == null)
            {
                return;
            }

            DataTable dt = first.Row.Table;

            string style = !WriteGridWithBorders ? "<table>" : "<table cellspacing=\"2\" border=\"2\">";

            Writer.Write(style);

            #region Spalten

            Writer.Write("<colgroup>");
            // The same filter (PrintColumn and a width above zero) is used for the colgroup, the
            // header and every row, so the number of col, th and td elements always matches.
            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
            {
                if (cs.PrintColumn && cs.Width > 0)
                {
                    Writer.Write("<col");
                    switch (cs.TextAlignment)
                    {
                        case HorizontalAlignment.Left:
                            Writer.Write(" align=\"left\"");
                            break;
                        case HorizontalAlignment.Center:
                            Writer.Write(" align=\"center\"");
                            break;
                        case HorizontalAlignment.Right:
                            Writer.Write(" align=\"right\"");
                            break;
                    }
                    if (cs.Style != null)
                    {
                        Writer.Write(" " + cs.Style);
                    }
                    Writer.Write(">");
                }
            }
            Writer.Write("</colgroup>");
            #endregion

            #region Report

            WriteGridHeader(g);

            DataColumn ds = null;
            // An optional boolean column _IsSumme marks sum rows; they get the summe class and
            // keep the grid's NullText.
            if (dt.Columns.Contains("_IsSumme"))
            {
                ds = dt.Columns["_IsSumme"];
            }

            // As soon as any row is selected only selected rows are printed; with no selection
            // every row of the view is printed.
            bool filtered = g.ExistSelectedRows();
            for (int i = 0; i < dv.Count; i++)
            {
                if (!filtered || g.IsSelected(i))
                {

                    bool summe = ds != null && dv[i].Row[ds].Equals(true);

                    if (WriteGridRow != null)
                    {

                        WriteGridRowEventArgs erg = new WriteGridRowEventArgs(g, i, summe);
                        WriteGridRow(this, erg);
                        if (erg.Cancel)
                        {
                            continue;
                        }
                    }

                    Write(g, i, summe);
                }
            }

            if (WriteGridSumme != null)
            {
                WriteGridSumme(this, new WriteGridSummeEventArgs(g));
            }
            Writer.WriteLine("</table>");



            #endregion
        }

        public void WriteGridHeader(CustomDataGrid g)       //WriteGridHeader
        {
            Writer.Write("<tr>");
            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
            {
                if (cs.PrintColumn && cs.Width > 0)
                {
                    Writer.Write("<th>" + cs.HeaderText + "</th>");
                }

            }
            Writer.WriteLine("</tr>");
        }


        /// <summary>Schreibt eine Zeile aus einem Grid</summary>
        public void Write(CustomDataGrid g, int row, bool summe) //WriteGridRow
        {
            Writer.Write("<tr");
            string s = summe ? " class=\"summe\"" : string.Empty;
            Writer.Write(s);
            Writer.Write(">");

            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
            {
                if (cs.PrintColumn && cs.Width > 0)
                {
                    CustomDataGridColumnStyle c = cs;
                    string nt = null;
                    // For normal rows NullText is blanked just for the lookup, so missing values
                    // print as empty cells instead of the grid's placeholder; it is restored right
                    // after.
                    if (!summe)
                    {
                        nt = c.NullText;
                        c.NullText = "";
                    }

                    object o = c.GetDisplayValue(row);

                    if (!summe)
                    {
                        c.NullText = nt;
                    }

                    DataRow DataGridRow = g.CurrencyManager.Current is DataRowView view ? view.Row : null;

                    // The cell class defaults to the value's lower-cased runtime type name, e.g.
                    // "decimal" for a decimal value.
                    string t = o.GetType().Name;
                    // A mapping name starting with '#' gives the class between the first and the
                    // second '#', e.g. "#waehrung#Betrag" gives "waehrung" and "#datum" gives
                    // "datum".
                    if (cs.MappingName.StartsWith("#"))
                    {
                        int i = cs.MappingName.IndexOf("#", 1);
                        if (i < 0)
                        {
                            i = cs.MappingName.Length;
                        }
                        t = cs.MappingName.Substring(1, i - 1);
                    }
                    else if (DataGridRow?.Table.Columns.Contains("_" + c.MappingName) ?? false)
                    {
                        t = c.MappingName;
                        int i = t.IndexOf('#');
                        if (i > 0)
                        {
                            t = t.Substring(0, i);
                        }
                    }
                    Writer.Write("<td class=\"" + t.ToLower() + "\"");
                    // For color columns the integer is reduced to its low 24 bits and written as
                    // the cell background, e.g. 0xFF102030 gives "#102030"; the value is then
                    // cleared so no number is printed.
                    if (cs is DataGridColorButtonColumn && o is int)
                    {
                        Writer.Write(" style=\"background-color:#");
                        Writer.Write(((int)o & 0xffffff).ToString("x06"));
                        o = null;
                        Writer.Write(";\"");
                    }

                    Writer.Write(">");
                    // Formatting and the BeforeWrite event happen after the td tag is open, so a
                    // handler can change the printed value but not the cell attributes.
                    o = GetValue(cs, row, summe, o);

                    Write(o);
                    Writer.Write("</td>");
                }
            }
            Writer.WriteLine("</tr>");
        }

        private object GetValue(CustomDataGridColumnStyle cs, int row, bool summe, object o)
        {
            // cutTabs returns a string, so for combo box columns none of the date or number
            // formatting below applies.
            if (cs is DataGridComboBoxColumn)
            {
                o = cutTabs(o, ((DataGridComboBoxColumn)cs).HinterenTeilDrucken);
            }
            if (o is DateTime)
            {
                DateTime d = (DateTime)o;
                // Time columns print only the short time; other date columns use the column's
                // Format string.
                if (cs is DataGridTimeColumn)
                {
                    o = d.ToShortTimeString();
                }
                else
                {
                    o = d.ToString(cs.Format);
                }
            }
            else if (o is float && cs is DataGridTimeFromFloatROColumn)
            {
                o = GBTimeTextBox.formatTextToTime(o);
            }

            else if (o is double)
            {
                // Doubles in other column types stay unformatted here and are later written by
                // Write(double) with the "f" format.
                if (cs is DataGridFloatColumn || cs is DataGridDoubleColumn)
                {
                    o = ((double)o).ToString(cs.Format);
                }
            }
            else if (o is decimal && cs is DataGridCurrencyColumn)    // Geldbetrag
            {
                o = ((decimal)o).ToString(cs.Format);
            }

            o = OnBeforeWrite(cs, row, summe, o);
            return o;
        }

        private object OnBeforeWrite(CustomDataGridColumnStyle cs, int row, bool summe, object o)
        {
            // Handlers receive the already formatted value and may replace it; without handlers
            // the value passes through unchanged.
            if (BeforeWrite != null)
            {
                WriteGridEventArgs a = new WriteGridEventArgs(cs, row, summe, o);
                BeforeWrite(this, a);
                o = a.Value;
            }

            return o;
        }

        /// <summary>Schreibt den wert eines DataGridViews</summary>
        public void Write(CustomDataGrid g, DataRow row, bool summe)
        {
            string s = summe ? " class=\"summe\"" : string.Empty;
            Writer.Write("<tr" + s + ">");

            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
            {
                if (cs.PrintColumn && cs.Width > 0)
                {
                    object o = row[cs.MappingName];


                    if (cs.MappingName.StartsWith("#"))
                    {
                        int i = cs.MappingName.IndexOf("#", 1);
                        if (i < 0)
                        {
                            i = cs.MappingName.Length;
                        }
                        s = cs.MappingName.Substring(1, i - 1);
                    }

                    else
                    {
                        // A missing value gives the class "DBNull", the type name of DBNull.Value.
                        s = o.GetType().Name;
                    }
                    Writer.Write("<td class=\"" + s + "\">");
                    if (cs is DataGridComboBoxColumn)
                    {
                        o = cutTabs(o, ((DataGridComboBoxColumn)cs).HinterenTeilDrucken);
                    }
                    Write(o);
                    Writer.Write("</td>");
                }
            }
            Writer.WriteLine("</tr>");
        }

        /// <summary>
        /// Combo box texts can hold two parts separated by a tab; for "01\tBerlin" VorderenTeil
        /// gives "01" and any other choice except AlleBeide gives "Berlin".
        /// </summary>
        public String cutTabs(object o, DataGridComboBoxColumn.Druckausgabe hintererTeil)
        {
            String tmp = o.ToString();
            if (hintererTeil != DataGridComboBoxColumn.Druckausgabe.AlleBeide)
            {
                int i = tmp.IndexOf('\t');
                // A tab at index 0 or no tab at all leaves the text unchanged, and AlleBeide keeps
                // the tab, which Write(string) renders as two non-breaking spaces.
                if (i > 0)
                {
                    tmp = hintererTeil == DataGridComboBoxColumn.Druckausgabe.VorderenTeil ? tmp.Substring(0, i) : tmp.Substring(i + 1);
                }
            }
            return tmp;
        }

        /// <summary>Schreibt einen Wert</summary>
        public void Write(object o)
        {
            // A null value writes nothing, so the surrounding cell stays empty.
            if (o == null)
            {
                return;
            }

            if (o is bool b)
            {
                Write(b);
            }
            else if (o is decimal d)
            {
                Write(d);
            }
            else if (o is float f)
            {
                Write(f);
            }
            else if (o is double v)
            {
                Write(v);
            }
            else if (o is DateTime)
            {
                Write((DateTime)o);
            }
            else
            {
                Write(o.ToString());
            }
        }

        /// <summary>Schreibt einen Kontrollwert in HTML</summary>
        public void Write(bool b)
        {
            CheckState cs = b ? CheckState.Checked : CheckState.Unchecked;
            Write(cs);
        }

        /// <summary>Schreibt einen Kontrollwert in HTML</summary>
        public void Write(CheckState d)
        {
            // Checked gives a check mark entity, Unchecked an empty string and any other state,
            // such as Indeterminate, a square entity.
            string text = d == CheckState.Checked ? "&#10003;" : (d == CheckState.Unchecked ? "" : "&#9635;");
            Writer.Write(text);
        }

        /// <summary>Schreibt einen Geldbetrag</summary>
        public void Write(decimal d)
        {
            // Uses the current culture's currency format, e.g. 12.5 in a German culture gives
            // "12,50 €", and replaces the euro sign with an entity because the iso-8859-1 encoding
            // of non-UTF-8 reports has no euro character.
            Writer.Write(d.ToString("c").Replace("€", "&euro;"));
        }

        /// <summary>Schreibt eine Zahl mit 2 Kommastellen</summary>
        public void Write(float f)
        {
            // The "f" format uses the current culture's number of decimal digits and decimal
            // separator.
            Writer.Write(f.ToString("f"));
        }

        public void Write(double f)
        {
            Writer.Write(f.ToString("f"));
        }

        /// <summary>Schreibt ein Datum</summary>
        public void Write(DateTime d)
        {
            // Uses the current culture's short date pattern and drops the time part.
            Writer.Write(d.ToShortDateString());
        }

        /// <summary>Schreibt einen formatierten Text. Zeilenvorschübe etc. werden konvertiert</summary>
        public void Write(string s)
        {
            if (s == null)
            {
                s = string.Empty;
            }

            // Text is collected up to each newline or tab, that chunk is HTML-encoded and written,
            // and the break itself is written as markup, e.g. "a<b\nc" gives "a&lt;b<br>c".
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\n':
                        writeHtmlEncoded(sb.ToString());
                        Writer.Write("<br>");
                        sb.Length = 0;
                        break;

                    case '\t':
                        writeHtmlEncoded(sb.ToString());
                        Writer.Write("&nbsp;&nbsp;");
                        sb.Length = 0;
                        break;

                    default:
                        sb.Append(c);
                        break;
                }
            }
            // Writes the text after the last newline or tab; without this the tail of the string
            // would be lost.
            if (sb.Length > 0)
            {
                writeHtmlEncoded(sb.ToString());
            }
        }

        private void writeHtmlEncoded(string s)
        {
            Writer.Write(HttpUtility.HtmlEncode(s));
        }

        /// <summary>Schließt den Writer</summary>
        public void Close()
        {
            // The attached SubWriter is closed first, so anything it writes on close still lands
            // inside the content div.
            if (attachedWriter != null)
            {
                attachedWriter.Close();
            }

            // Closes the last content div opened by writeKopf; tags still left on the OpenTag
            // stack are not closed here.
            Writer.WriteLine("</div>");
            Writer.WriteLine("</body>");
            Writer.WriteLine("</html>");
            Writer.Close();
        }

        /// <summary>Öffnet einen HTML-Tag</summary>
        public void OpenTag(string tag, string parameter)
        {
            Writer.Write("<" + tag);
            if (parameter != null)
            {
                Writer.Write(" " + parameter);
            }

            Writer.Write(">");
            // Each opened tag is pushed so CloseTag can close tags in reverse order of opening.
            openTags.Push(tag);
        }

        /// <summary>Öffnet einen HTML-Tag</summary>
        public void OpenTag(string tag)
        {
            OpenTag(tag, (string)null);
        }

        /// <summary>Schließt einen HTML-Tag</summary>
        public void CloseTag()
        {
            // A CloseTag without a matching OpenTag writes nothing.
            if (openTags.Count == 0)
            {
                return;
            }

            string tag = openTags.Pop().ToString();
            Writer.WriteLine("</" + tag + ">");
        }

        /// <summary>Schreibt einen Tag</summary>
        public void Tag(string tag)
        {
            Tag(tag, null, null);
        }

        /// <summary>Schreibt einen Tag</summary>
        public void Tag(string tag, string inhalt)
        {
            Tag(tag, null, inhalt);
        }

        /// <summary>Schreibt einen Tag</summary>
        public void Tag(string tag, string parameter, string inhalt)
        {
            Writer.Write("<" + tag);
            if (parameter != null)
            {
                Writer.Write(" " + parameter);
            }

            // Null content gives a self-closing tag such as "<br/>", while an empty string gives
            // an empty element pair such as "<p></p>".
            if (inhalt == null)
            {
                Writer.Write("/>");
                return;
            }

            Writer.Write(">");
            // The content is HTML-encoded with line breaks and tabs converted; only the parameter
            // string is written raw.
            Write(inhalt);
            Writer.Write("</" + tag + ">");
        }

        /// <summary>Schreibt eine Summenzeile</summary>
        public void WriteSumRow(string[] vals)
        {
            Writer.Write("<tr class=\"summe\">");
            writeRow("td", vals);
            Writer.WriteLine("</tr>");
        }

        /// <summary>Schreibt eine Zeile mit beliebigem Tag</summary>
        public void WriteRow(string tag, string[] vals)
        {
            // Goes through the tag stack, so a row opened here is closed by the matching CloseTag
            // even when other tags were opened before it.
            OpenTag("tr");
            writeRow(tag, vals);
            CloseTag();
        }

        private void writeRow(string tag, string[] vals)
        {
            foreach (string s in vals)
            {
                UnEncodedTag(tag, s);
            }
        }

        private void UnEncodedTag(string tag, string inhalt)
        {
            Writer.Write("<" + tag + ">");
            // Content containing '<' is taken as ready markup and written raw; other text is
            // encoded, e.g. "a & b" becomes "a &amp; b"; null gives an empty cell.
            if (inhalt != null && inhalt.IndexOf("<") == -1)
            {
                Write(inhalt);
            }
            else
            {
                Writer.Write(inhalt);
            }

            Writer.Write("</" + tag + ">");
        }

        public void WriteColGroup(string[] colDefs)
        {
            string s = "";
            string format = "<col {0} >";

            foreach (string c in colDefs)
            {
                // Each definition becomes the attribute text of one col element, e.g. "width=100"
                // gives "<col width=100 >".
                s += string.Format(format, c);
            }

            Writer.Write("<colgroup>" + s + "</colgroup>");
        }

        #endregion Write

        #region Utilities

        /// <summary>Abstrakte Oberklasse für zusätzliche Writer, die in den Report geschrieben werden kann.
        /// verhindert schachtelungen</summary>
        public abstract class SubWriter
        {
            protected ReportWriter rw;

            /// <summary>
            /// Registering a new SubWriter closes the one attached before it, so sub-sections never
            /// nest; a non-empty subtitle is written as an h2 heading right away.
            /// </summary>
            public SubWriter(ReportWriter rw, string SubTitel)
            {
                if (rw.attachedWriter != null)
                {
                    rw.attachedWriter.Close();
                }

                rw.attachedWriter = this;

                this.rw = rw;
                if (SubTitel.Length > 0)
                {
                    rw.WriteSubTitel(SubTitel);
                }
            }

            /// <summary>
            /// Detaches from the report and clears rw, so an override has to write its remaining
            /// output before calling this base method.
            /// </summary>
            public virtual void Close()
            {
                rw.attachedWriter = null;
                rw = null;
            }
        }

        #endregion Utilities
    }


    /// <summary>
    /// Reports one input control as a one-row table through WritePaar; it always returns true, even
    /// when the control's type produced no row.
    /// </summary>
    public class InputFieldsReport : IReport
    {
        private readonly Control control;

        public InputFieldsReport(Control control)
        {
            this.control = control;
        }

        #region IReport Members

        public bool WriteReport(ReportWriter rp)
        {
            rp.OpenTag("table");
            rp.WritePaar(control);
            rp.CloseTag();
            return true;
        }

        #endregion IReport Members
    }
}
