/*
 * Builds an HTML report file by streaming markup to a StreamWriter that is opened on first use.
 * Init writes the head, opens the body and writes a page header from the kopf.htm template.
 * Content methods then add name/value rows, control values, hand-built tables and exported HTML
 * from grid, pivot, tree and layout controls. Close ends the open content div, the body and the
 * document, then closes the stream. Typed values go through Write overloads that HTML-encode text
 * and turn newlines, tabs and check states into markup, while WriteRaw passes markup through
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Linq;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraPrinting;

using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.Core.IO;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using HtmlDocument = VELVORA.Core.IO.HtmlDocument;

namespace VELVORA.GEObüro.Reports
{
    public class ReportWriter
    {
        /// <summary>
        /// Base for helpers that write one section into a ReportWriter. Its constructor makes the
        /// new helper the writer's only attached helper, closing any previous one first, and writes
        /// an optional subtitle. Close detaches it again, so subclasses that override Close must
        /// call the base version.
        /// </summary>
        public abstract class SubWriter
        {
            protected ReportWriter rw;
            public SubWriter(ReportWriter rw, string SubTitel)
            {
                // The old helper's Close sets attachedWriter to null before this instance takes
                // its place.
                if (rw.attachedWriter != null)
                    rw.attachedWriter.Close();
                rw.attachedWriter = this;
                this.rw = rw;

                // An empty subtitle writes no heading, and a null one throws here.
                if (SubTitel.Length > 0)
                    rw.WriteSubTitel(SubTitel);
            }
            public virtual void Close()
            {
                rw.attachedWriter = null;
                // After Close the helper has no writer, so any later output through it fails.
                rw = null;
            }
        }

        public delegate void WriteGridRowEventHandler(ReportWriter rp, WriteGridRowEventArgs e);
        public delegate void WriteGridSummeEventHandler(ReportWriter rp, WriteGridSummeEventArgs e);

        public event WriteGridRowEventHandler WriteGridRow;
        public event System.EventHandler WriteKopf;
        public event System.EventHandler<WriteGridEventArgs> BeforeWrite;
        public event WriteGridSummeEventHandler WriteGridSumme;
        public string Titel { get; set; }
        public string Style { get; set; }
        public object Auftrag { get; set; }

        /// <summary>
        /// Creates the file on first access and overwrites any existing file. The encoding is fixed
        /// at that moment, so Utf8 must be set before the first write. The head also reads Utf8 to
        /// declare the charset, and both have to agree.
        /// </summary>
        public StreamWriter Writer
        {
            get
            {
                if (writer == null)
                    writer = Utf8 ? new StreamWriter(filename, false) : new StreamWriter(filename, false, System.Text.Encoding.Default);
                return writer;
            }
        }
        /// <summary>
        /// writeKopf closes the previous content div only when this is false. Callers set it to
        /// false before calling writeKopf again for a later section.
        /// </summary>
        public bool IsFirstBreak { get; set; } = true;
        public bool Utf8 { get; set; }

        /// <summary>
        /// Has a space on each side so it can be appended directly after a tag name or a class
        /// attribute.
        /// </summary>
        private string tdCssStyle = " style='border-style:solid' ";
        public bool WriteGridWithBorders { get; set; }
        /// <summary>
        /// Static, so it affects every instance. When it is true, Write(GridControl) adds a
        /// GridControlPrintNameColumn for the duration of the export.
        /// </summary>
        public static bool ReplaceDisplayMemberWithPrintColumn = true;

        /// <summary>
        /// Reused to turn RTF into plain text. It is created the first time an RTF control is
        /// written.
        /// </summary>
        private System.Windows.Forms.RichTextBox rtBox;

        private readonly string filename;
        private StreamWriter writer;
        private SubWriter attachedWriter;
        /// <summary>
        /// Folder that holds the stylesheets and the kopf.htm template. It is read when the
        /// instance is constructed.
        /// </summary>
        readonly private string htmlbase = GEObüroMain.GBEinstellungen.Basispfad + "HTML\\";
        /// <summary>
        /// Set only while Write(GridControl) runs. ReplaceGBConnect replaces link markers only
        /// while it is set.
        /// </summary>
        private AddGBConnectLinkForForeignKeys connectLink;

        /// <summary>
        /// Names pushed by OpenTag. CloseTag pops them, so tags close in the reverse order they
        /// were opened.
        /// </summary>
        private readonly Stack openTags = new Stack();

        /// <summary>
        /// Only stores the path. The file is not created until something is written.
        /// </summary>
        public ReportWriter(string filename)
        {
            this.filename = filename;
        }

        /// <summary>
        /// Must run once, before any content, because the head, the body tag and the page header
        /// have to come first in this order.
        /// </summary>
        public void Init()
        {
            writeHtmlHeader();
            WriteLineRaw("<body>");  // Zwischen den Tags muß Whitespace stehen, sonst verliert der IE2 css.
            writeKopf();
        }


        private void writeHtmlHeader()
        {
            // Header
            WriteLineRaw("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">");
            WriteLineRaw("<html>");
            WriteLineRaw("<head>");
            // With a null Titel, Tag writes an empty self-closing title element. Otherwise the
            // title text is encoded.
            Tag("title", Titel);

            // Style-Informationen
            string utf8 = Utf8 ? "UTF-8" : "iso-8859-1";
            string baseLink = HttpUtility.HtmlEncode(htmlbase.Replace('\\', '/'));
            WriteLineRaw("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + utf8 + "\">");
            WriteLineRaw("<link rel=\"stylesheet\" href=\"file:///" + baseLink + "geobuero.css\">"); // Änderung auch in ReportVorlagenForm.Save() beachten
            WriteLineRaw("<link rel=\"stylesheet\" href=\"file:///" + baseLink + "geo_kunden.css\">"); // Änderung auch in ReportVorlagenForm.Save() beachten
            // The style text goes through Tag and therefore through Write(string), which
            // HTML-encodes it.
            if (Style != null && Style != null)
                Tag("style", Style);

            WriteLineRaw("</head>");
        }

        /// <summary>
        /// Raises WriteKopf before reading the template, so a handler that changes Titel affects
        /// this header. The template is read again on every call. After the header a new content
        /// div is opened, and the next writeKopf or Close closes it.
        /// </summary>
        public void writeKopf()
        {
            if (WriteKopf != null)
                WriteKopf(this, EventArgs.Empty);

            if (!IsFirstBreak)
                WriteLineRaw("</div>");

            // File.OpenText throws when kopf.htm is missing from the HTML folder.
            using (var r = File.OpenText(htmlbase + "kopf.htm"))
            {
                var html = r.ReadToEnd();
                html = html.Replace("$TITEL", HttpUtility.HtmlEncode(Titel));
                // The title is encoded, but the current date and time are inserted in the current
                // culture's format without encoding.
                html = html.Replace("$DATUM", DateTime.Now.ToString());
                WriteLineRaw(html);
            }
            WriteLineRaw("<div class=\"content\">");
        }

        public void WriteSubTitel(string s)
        {
            // The text is written raw, so callers may pass markup but must encode plain text
            // themselves.
            WriteLineRaw("<h2>" + s + "</h2>");
        }

        public void WritePageBreak()
        {
            WriteLineRaw("\n<hr>");
        }

        public void WriteBreak()
        {
            WriteLineRaw("\n</BR>");
        }

        /// <summary>
        /// The header cell spans colSpanCount columns when a count is given. For example, "Adresse"
        /// with 3 gives &lt;tr&gt;&lt;th class="tabCategory"
        /// colspan=3&gt;Adresse&lt;/th&gt;&lt;/tr&gt;. The text is written raw.
        /// </summary>
        public void WriteTableCategory(string s, int? colSpanCount = null)
        {
            var colSpanAttribute = colSpanCount == null ? "" : String.Format(" colspan={0}", colSpanCount.Value);
            var cat = "<tr><th class=\"tabCategory\"" + colSpanAttribute + ">" + s + "</th></tr>";
            WriteRaw(cat);
        }

        public void WritePaar(Control c)
        {
            this.WritePaar(c, false);
        }

        /// <summary>
        /// A GBBasisListe writes itself through WriteReport, and with ignoreNull it is skipped when
        /// its Bm is empty. The listed editor types get a caption and a row. Any other control
        /// writes nothing.
        /// </summary>
        public void WritePaar(Control c, bool ignoreNull)
        {
            if (c is GBBasisListe ctl)
            {
                if (!ignoreNull || ctl.Bm.Count > 0)
                    ctl.WriteReport(this);
            }
            else if (c is System.Windows.Forms.TextBox ||
                c is RtfTextBox ||
                c is System.Windows.Forms.CheckBox ||
                c is System.Windows.Forms.ComboBox ||
                c is GBDateTimePicker ||
                c is DevExpress.XtraEditors.CheckEdit ||
                c is DevExpress.XtraEditors.TextEdit)
            {
                // A check box uses its own text when it has one. Otherwise the caption comes from
                // the resource entry under the upper-cased control name, or failing that from the
                // name with underscores turned into spaces. For example, "auftrag_nr" with no
                // resource becomes "auftrag nr" and then "Auftrag nr" below.
                string caption = ((c is System.Windows.Forms.CheckBox || c is DevExpress.XtraEditors.CheckEdit) && c.Text.Length > 0
                    ? c.Text
                    : GBBasisListe.ColumnNameResourceManager.GetString(c.Name.ToUpper()) ?? c.Name.Replace("_", " ")
                    );
                // ggf kleinschreibung korrigieren
                if (caption.Length > 0 && Char.IsLower(caption[0]))
                    caption = Char.ToUpper(caption[0]).ToString() + caption.Substring(1);
                WritePaar(caption, c, ignoreNull);
            }
        }

        public void WritePaar(string Name, Control c)
        {
            WritePaar(Name, c, false);
        }

        /// <summary>
        /// With ignoreNull, check controls are written only when checked, and other controls only
        /// when their text is not empty. A row is a header cell holding the caption, with a colon
        /// added if it lacks one, followed by one value cell from Write(c, true).
        /// </summary>
        public void WritePaar(string Name, Control c, bool ignoreNull)
        {
            if (ignoreNull)
            {
                if (c is System.Windows.Forms.CheckBox chk)
                {
                    if (!true.Equals(chk.Checked))
                        return;
                }
                else if (c is GBCheckBox gbChk)
                {
                    if (gbChk.CheckState != System.Windows.Forms.CheckState.Checked)
                        return;
                }
                else if (c is DevExpress.XtraEditors.CheckButton chb)
                {
                    if (!chb.Checked)
                        return;
                }
                else if (c.Text == null || c.Text.Length == 0)
                    return;
            }

            WriteRaw("<tr>");
            WriteRaw("<th class=\"zeile\">");
            if (!Name.EndsWith(":"))
                Name = Name + ":";
            WriteRaw(Name);
            WriteRaw("</th>");
            Write(c, true);
            WriteRaw("</tr>");
        }

        /// <summary>
        /// The value -1 means no width or height attribute.
        /// </summary>
        public void WritePaar(string Name, object Wert)
        {
            WritePaar(Name, Wert, -1, -1);
        }

        /// <summary>
        /// Writes one header cell and then one cell per value. The name is written raw and gets no
        /// colon. Values go in through String.Format without encoding, so a null value gives an
        /// empty cell. A size attribute is left out when its array is null, too short, or holds -1.
        /// For example, two values with width {100} and height null give width='100' on the first
        /// cell only.
        /// </summary>
        public void WritePaar(string Name, object[] Wert, int[] width, int[] height)
        {
            WriteRaw("<tr><th class=\"zeile\">" + Name + "</th>");
            for (int i = 0; i < Wert.Length; i++)
            {
                var widthAttribute = (width != null && i < width.Length && width[i] > -1 ? String.Format(" width='{0}'", width[i]) : "");
                var heightAttribute = (height != null && i < height.Length && height[i] > -1 ? String.Format(" height='{0}'", height[i]) : "");
                WriteRaw(String.Format("<td{0}{1} style='border-style:solid'>{2}</td>", widthAttribute, heightAttribute, Wert[i]));
            }
            WriteRaw("</tr>");
        }

        public void WritePaar(string Name, object Wert, int width, int height)
        {
            WritePaar(Name, new object[] { Wert }, new int[] { width }, new int[] { height });
        }

        /// <summary>
        /// Turns a control into the matching typed value and writes it through the overloads below.
        /// Check controls become check states, numeric boxes keep their numeric type, RTF is
        /// reduced to plain text, and anything else writes its Text.
        /// </summary>
        public void Write(Control c)
        {

            if (c is System.Windows.Forms.CheckBox chk)
                Write(chk.CheckState);
            else if (c is GBCheckBox || c is DevExpress.XtraEditors.CheckEdit)
                Write(((DevExpress.XtraEditors.CheckEdit)c).CheckState);
            else if (c is DevExpress.XtraEditors.CheckButton chb)
                Write(chb.Checked ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked);
            else if (c is System.Windows.Forms.DateTimePicker && ((System.Windows.Forms.DateTimePicker)c).Text != null)
                Write(((System.Windows.Forms.DateTimePicker)c).Value);
            else if (c is GBCurrencyTextBox)
                Write(((GBCurrencyTextBox)c).Value);
            else if (c is GBFloatTextBox)
                Write(((GBFloatTextBox)c).Value);
            else if (c is GBDoubleTextBox)
                Write(((GBDoubleTextBox)c).Value);
            else if (c is GBRtfTextBox)
            {
                if (rtBox == null)
                    rtBox = new System.Windows.Forms.RichTextBox();
                // Loading the RTF into the hidden RichTextBox and reading Text back strips all
                // formatting.
                rtBox.Rtf = c.Text;
                Write(rtBox.Text);
            }
            else
                Write(c.Text);
        }
        /// <summary>
        /// Inside a table the value is wrapped in a td whose class is boolean, decimal, float or
        /// double by control type, so the stylesheet can format each type differently.
        /// </summary>
        public void Write(Control c, bool inTable)
        {
            if (inTable)
            {
                if (c is System.Windows.Forms.CheckBox || c is GBCheckBox || c is DevExpress.XtraEditors.CheckButton)
                {
                    WriteRaw("<td class=\"boolean\"" + tdCssStyle + ">");
                }
                else if (c is GBCurrencyTextBox)
                {
                    WriteRaw("<td class=\"decimal\"" + tdCssStyle + ">");
                }
                else if (c is GBFloatTextBox)
                {
                    WriteRaw("<td class=\"float\"" + tdCssStyle + ">");
                }
                else if (c is GBDoubleTextBox)
                {
                    WriteRaw("<td class=\"double\"" + tdCssStyle + ">");
                }
                else
                {
                    WriteRaw("<td" + tdCssStyle + ">");
                }
            }
            Write(c);
            if (inTable)
                WriteRaw("</td>");
        }

        /// <summary>
        /// The heading is the DisplayMember name itself. Rows from a data source show their
        /// DisplayMember column, other items are written as they are, and a line break follows each
        /// item.
        /// </summary>
        public void Write(ListBox listBox)
        {
            WriteSubTitel(listBox.DisplayMember);
            foreach (var item in listBox.Items)
            {
                if (item is DataRowView row)
                {
                    var text = row[listBox.DisplayMember];
                    Write(text);
                }
                else if (item is DataRow drow)
                {
                    var text = drow[listBox.DisplayMember];
                    Write(text);
                }
                else Write(item);
                WriteBreak();
            }
        }

        /// <summary>
        /// Grid controls in the layout get a CheckEditColumnHtmlExportInitializer for the export.
        /// The finally block disposes them even if the export throws. The exported HTML is written
        /// unchanged, unlike the grid exports, which are cut down to their style and body content.
        /// </summary>
        public void Write(LayoutControl layoutControl)
        {
            var initializerCheckEditColumnHtmlExports = CreateGridControlListFrom(layoutControl);
            try
            {
                string html;
                using (var m = new System.IO.MemoryStream())
                {
                    layoutControl.ExportToHtml(m);
                    // The export leaves the stream position at its end, so it must be reset before
                    // reading.
                    m.Seek(0, System.IO.SeekOrigin.Begin);
                    html = new System.IO.StreamReader(m).ReadToEnd();
                }
                WriteRaw(html);
            }
            finally
            {
                initializerCheckEditColumnHtmlExports.ForEach(initializer => initializer.Dispose());
            }
        }

        private List<CheckEditColumnHtmlExportInitializer> CreateGridControlListFrom(LayoutControl layoutControl)
        {
            var retList = new List<CheckEditColumnHtmlExportInitializer>();
            // Collects one initializer for each item in Items whose control is a GridControl.
            // Other items are ignored.
            foreach (var item in layoutControl.Items)
            {
                if ((item as LayoutControlItem)?.Control is GridControl gridControl)
                    retList.Add(new CheckEditColumnHtmlExportInitializer(gridControl));
            }
            return retList;
        }

        public void Write(TreeList treeList, bool printFullWidth = false)
        {
            Write(treeList.ExportToHtml, printFullWidth);
        }
        /// <summary>
        /// Writes one header row from the column captions and one row for each item, with all its
        /// subitems. Texts are not encoded, and selection is ignored.
        /// </summary>
        public void WriteListView(System.Windows.Forms.ListView listView)
        {
            WriteRaw("<table>");
            WriteRaw("<tr>");
            foreach (System.Windows.Forms.ColumnHeader ch in listView.Columns)
            {
                WriteRaw("<th>" + ch.Text + "</th>");
            }
            WriteRaw("</tr>");
            foreach (System.Windows.Forms.ListViewItem item in listView.Items)
            {
                WriteRaw("<tr>");
                foreach (System.Windows.Forms.ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    WriteRaw("<td>" + subItem.Text + "</td>");
                }
                WriteRaw("</tr>");
            }

            WriteRaw("</table>");
        }
        /// <summary>
        /// Each using block changes the grid for printing and undoes the change when disposed, in
        /// reverse order. CreateSetDisplayMember may return null, which a using statement accepts.
        /// The print-options initializer receives a filter expression that compares the
        /// print-selection column with True.
        /// </summary>
        public void Write(GridControl xtraGridControl, bool printFullWidth = false)
        {
            using (CreateSetDisplayMember(xtraGridControl))
            using (new GridControlSaveSettingsTemporarilyInitializer(xtraGridControl))
            using (new GridControlActivateGdiPlusForPrintingInitializer())
            using (new MemoEditColumnHtmlExportInitializer(xtraGridControl))
            using (new CheckEditColumnHtmlExportInitializer(xtraGridControl))
            using (var g = new AddGBConnectLinkForForeignKeys(xtraGridControl, GEObüroMain.gbform))
            using (new GridControlPrepareOptionsForPrintingInitializer(xtraGridControl, "[" + Constants.DruckAuswahlSpaltenName + "] = True"))
            using (new GridControlPrintColorEditInitializer(xtraGridControl))
            {
                // Set only for the duration of the export, so ReplaceGBConnect turns link markers
                // into anchors only in this grid's HTML.
                connectLink = g;
                Write(xtraGridControl.ExportToHtml, printFullWidth);
                connectLink = null;
            }
        }

        /// <summary>
        /// Returning null skips the print-name column when the static switch is off.
        /// </summary>
        private IDisposable CreateSetDisplayMember(GridControl xtraGridControl)
        {
            if (!ReplaceDisplayMemberWithPrintColumn)
                return null;

            return new GridControlPrintNameColumn(xtraGridControl);
        }

        /// <summary>
        /// Removes every "&lt;" that is followed by a letter or a slash, together with everything
        /// up to the next "&gt;". For example "&lt;b&gt;Nr&lt;/b&gt;" becomes "Nr", while "a &lt;
        /// b" stays because a space follows the "&lt;".
        /// </summary>
        string RemoveHtmlTags(string str)
        {
            return Regex.Replace(str, @"<[a-zA-Z/].*?>", string.Empty);
        }

        /// <summary>
        /// Finds markers of the form $a|b|c$ in exported HTML. Each marker is cleaned of nobr and
        /// br tags, entity-decoded and stripped of other tags. The result, dollar signs included,
        /// is the key into DisplayTextHyperlink. The marker is replaced by an anchor with the link
        /// target from the second entry and the text from the first. The nobr is closed before the
        /// anchor and reopened after it so the surrounding nobr stays balanced.
        /// </summary>
        string ReplaceGBConnect(string html)
        {
            if (connectLink == null) return html;
            // The groups are lazy, so two markers on one line are matched as separate spans.
            var pattern = @"\$(.*?)\|(.*?)\|(.*?)\$";
            return Regex.Replace(html, pattern, match =>
            {
                var decoded = HttpUtility.HtmlDecode(match.ToString().Replace("</nobr>", "").Replace("<nobr>", "").Replace("<br/>", ""));
                var removed = RemoveHtmlTags(decoded);
                var tuple = connectLink.DisplayTextHyperlink[removed];
                return "</nobr><a href='" + tuple[1] + "'>" + tuple[0] + "</a><nobr>";
            }, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Trims every leading and trailing dollar sign, so "$$a$" becomes "a".
        /// </summary>
        string RemoveDollar(string descr)
        {
            return descr.Trim('$');
        }

        /// <summary>
        /// Removes ";height:NNpx" declarations in any letter case. For example
        /// "width:80px;height:20px" becomes "width:80px". A height that is not preceded by a
        /// semicolon is kept.
        /// </summary>
        string RemoveHeight(string html)
        {
            var pattern = @";height:(\d*)px";
            return Regex.Replace(html, pattern, "", RegexOptions.IgnoreCase);
        }
        public void Write(DevExpress.XtraPivotGrid.PivotGridControl xtraPivotGridControl, bool printFullWidth = false)
        {
            Write(xtraPivotGridControl.ExportToHtml, printFullWidth);
        }

        /// <summary>
        /// Shared path for the grid, pivot and tree exports. Links are replaced first, while the
        /// text still matches the lookup keys. Then fixed heights are removed, entities are
        /// inserted, the export's style block is written, and finally only the inner body content
        /// is written, shaped by printFullWidth. A null body writes nothing more.
        /// </summary>
        void Write(Action<System.IO.MemoryStream, HtmlExportOptions> exportToHtml, bool printFullWidth)
        {
            var html = GetHtml(exportToHtml);

            var linkedHtml = ReplaceGBConnect(html);
            var noMinHeightHtml = RemoveHeight(linkedHtml);
            var html2 = HtmlDocument.InsertHtmlEntities(noMinHeightHtml);
            var st = HtmlDocument.GetStyle(html2);
            WriteRaw(st);
            var bodyInside = HtmlDocument.GetBodyInside(html2, printFullWidth);
            if (bodyInside != null)
                WriteRaw(bodyInside);
        }

        string GetHtml(Action<MemoryStream, HtmlExportOptions> exportToHtml)
        {
            // Embedding the images keeps the report free of separate image files.
            var options = new HtmlExportOptions { EmbedImagesInHTML = true, };
            using (var m = new System.IO.MemoryStream())
            {
                exportToHtml(m, options);
                m.Seek(0, System.IO.SeekOrigin.Begin);
                using (var r = new System.IO.StreamReader(m))
                    return r.ReadToEnd();
            }
        }
        /// <summary>
        /// Returns without output when there are no rows or the current item is not a DataRowView.
        /// The colgroup, the header and every row use the same filter, PrintColumn with a positive
        /// width, so columns line up. If any rows are selected, only those are written, otherwise
        /// all rows are.
        /// </summary>
        public void Write(SelectableDataGrid g)
        {
            if (g.CurrencyManager == null || g.CurrencyManager.Count == 0)
                return;
            // The cast throws when the binding list is not a DataView.
            DataView v = (DataView)g.CurrencyManager.List;
            DataRowView cur = g.CurrencyManager.Current as DataRowView;
            if (cur == null)
                return;
            DataTable dT = cur.Row.Table;

            if (WriteGridWithBorders)
                WriteRaw("<table cellspacing=\"2\" border=\"2\">");
            else
                WriteRaw("<table>");


            WriteRaw("<colgroup>");
            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
                if (cs.PrintColumn && cs.Width > 0)
                {
                    WriteRaw("<col");
                    // Alignments other than left, center and right add no align attribute.
                    switch (cs.TextAlignment)
                    {
                        case System.Windows.Forms.HorizontalAlignment.Left:
                            WriteRaw(" align=\"left\"");
                            break;
                        case System.Windows.Forms.HorizontalAlignment.Center:
                            WriteRaw(" align=\"center\"");
                            break;
                        case System.Windows.Forms.HorizontalAlignment.Right:
                            WriteRaw(" align=\"right\"");
                            break;
                    }
                    if (cs.Style != null)
                        WriteRaw(" " + cs.Style);
                    WriteRaw(">");
                }
            WriteRaw("</colgroup>");

            WriteGridHeader(g);

            DataColumn colSumme = null;
            if (dT.Columns.Contains("_IsSumme"))
                colSumme = dT.Columns["_IsSumme"];

            bool anySel = g.ExistSelectedRows();
            for (int i = 0; i < v.Count; i++)
            {
                if (!anySel || g.IsSelected(i))
                {
                    // Equals(true) counts false and DBNull as ordinary rows.
                    bool summe = colSumme != null && v[i].Row[colSumme].Equals(true);

                    // A WriteGridRow handler can write its own output and set Cancel to skip the
                    // default row.
                    if (WriteGridRow != null)
                    {
                        WriteGridRowEventArgs a = new WriteGridRowEventArgs(g, i, summe);
                        WriteGridRow(this, a);
                        if (a.Cancel)
                            continue;
                    }

                    Write(g, i, summe);
                }
            }

            // Runs after all data rows but before the table is closed, so a handler can add
            // summary rows, for example with WriteSumRow.
            if (WriteGridSumme != null)
                WriteGridSumme(this, new WriteGridSummeEventArgs(g));

            WriteLineRaw("</table>");
        }
        public void WriteGridHeader(CustomDataGrid g)
        {
            WriteRaw("<tr>");
            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
                if (cs.PrintColumn && cs.Width > 0)
                    WriteRaw("<th>" + cs.HeaderText + "</th>");
            WriteLineRaw("</tr>");
        }
        /// <summary>
        /// Writes one row of display values. The cell class comes from the value's type name in
        /// lower case. A mapping name starting with "#" overrides it with the text between the two
        /// "#" signs, so "#money#Betrag" gives "money" and "#abc" gives "abc". If the table has a
        /// column named "_" plus the mapping name, the class is the mapping name up to its first
        /// "#", so "Preis#2" gives "preis".
        /// </summary>
        public void Write(CustomDataGrid g, int row, bool summe)
        {
            WriteRaw("<tr");
            string cl = (summe ? " class=\"summe\"" : string.Empty);
            WriteRaw(cl);
            WriteRaw(">");
            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
                if (cs.PrintColumn && cs.Width > 0)
                {
                    CustomDataGridColumnStyle cm = cs;
                    // Bei der Build-In-SummenZeile sollten NullText und Formatierung aus der eigentlichen
                    //  Spalte verwendet werden.
                    string align = null;
                    // The column's NullText is saved in align, blanked while the display value is
                    // read, and restored afterwards. Sum rows keep it.
                    if (!summe)
                    {
                        // Bei "normalen" Zeilen sollte unformatierter Wert ohne NullText ausgegeben werden,
                        //  wenn kein Anzeigewert vorliegt.
                        align = cm.NullText;
                        cm.NullText = "";
                    }
                    object v = cm.GetDisplayValue(row);
                    if (!summe)
                        cm.NullText = align;
                    cl = v.GetType().Name;
                    if (cs.MappingName.StartsWith("#"))
                    {
                        int e = cs.MappingName.IndexOf("#", 1);
                        if (e < 0) e = cs.MappingName.Length;
                        cl = cs.MappingName.Substring(1, e - 1);
                    }
                    else if ((g.CurrencyManager.Current as DataRowView)?.Row.Table.Columns.Contains("_" + cs.MappingName) == true)
                    { 
                        cl = cs.MappingName;
                        var ind = cl.IndexOf('#');
                        if (ind > 0)
                            cl = cl.Substring(0, ind);
                    }
                    WriteRaw("<td class=\"" + cl.ToLower() + "\"" + tdCssStyle);
                    // For color columns only the low 24 bits are used as a hex background. For
                    // example 0xFF336699 gives "#336699". The value is then cleared so no text
                    // appears in the cell unless a BeforeWrite handler sets one.
                    if (cs is DataGridColorButtonColumn && v is int)
                    {
                        WriteRaw(" style=\"background-color:#");
                        WriteRaw(((int)v & 0xffffff).ToString("x06"));
                        v = null;
                        WriteRaw(";\"");
                    }
                    WriteRaw(">");
                    v = GetValue(cs, row, summe, v);
                    Write(v);
                    WriteRaw("</td>");
                }

            WriteLineRaw("</tr>");
        }

        /// <summary>
        /// Combo values are first cut to a string, so the type checks after that no longer match
        /// them. Dates use the short time for time columns and the column Format otherwise. Floats
        /// in time-from-float columns, doubles in float or double columns and decimals in currency
        /// columns are formatted for their column. BeforeWrite can then replace the result.
        /// </summary>
        private object GetValue(CustomDataGridColumnStyle cs, int row, bool summe, object o)
        {
            if (cs is DataGridComboBoxColumn)
            {
                o = cutTabs(o, ((DataGridComboBoxColumn)cs).HinterenTeilDrucken);
            }
            if (o is DateTime d)
            {
                o = cs is DataGridTimeColumn ? d.ToShortTimeString() : d.ToString(cs.Format);
            }
            else if (o is float && cs is DataGridTimeFromFloatROColumn)
            {
                o = GBTimeTextBox.formatTextToTime(o);
            }
            else if (o is double && (cs is DataGridFloatColumn || cs is DataGridDoubleColumn))
            {
                o = ((double)o).ToString(cs.Format);
            }
            else if (o is decimal && cs is DataGridCurrencyColumn)
            {
                o = ((decimal)o).ToString(cs.Format);
            }
            o = OnBeforeWrite(cs, row, summe, o);
            return o;
        }

        object OnBeforeWrite(CustomDataGridColumnStyle cs, int row, bool summe, object o)
        {
            // Copying the event to a local keeps the null check and the call on the same handler
            // list. Handlers return their result by setting e.Value.
            var bw = BeforeWrite;
            if (bw != null)
            {
                var e = new WriteGridEventArgs(cs, row, summe, o);
                bw(this, e);
                o = e.Value;
            }
            return o;
        }

        /// <summary>
        /// Writes raw column values, not display values. NullText, column formatting, the "_" class
        /// rule, lower-casing and BeforeWrite are not applied, and only combo values are cut. A
        /// DBNull value gets the class "DBNull" and prints as empty text.
        /// </summary>
        public void Write(CustomDataGrid g, DataRow row, bool summe)
        {
            string cl = (summe ? " class=\"summe\"" : string.Empty);
            WriteRaw("<tr" + cl + ">");
            foreach (CustomDataGridColumnStyle cs in g.TableStyles[0].GridColumnStyles)
            {
                if (cs.PrintColumn && cs.Width > 0)
                {
                    object v = row[cs.MappingName];
                    if (cs.MappingName.StartsWith("#"))
                    {
                        int e = cs.MappingName.IndexOf("#", 1);
                        if (e < 0) e = cs.MappingName.Length;
                        cl = cs.MappingName.Substring(1, e - 1);
                    }
                    else
                        cl = v.GetType().Name;
                    WriteRaw("<td class=\"" + cl + "\"" + tdCssStyle + ">");
                    if (cs is DataGridComboBoxColumn)
                    {
                        v = cutTabs(v, ((DataGridComboBoxColumn)cs).HinterenTeilDrucken);
                    }
                    Write(v);
                    WriteRaw("</td>");
                }
            }
            WriteLineRaw("</tr>");
        }

        /// <summary>
        /// Alles returns the whole text. Any other setting splits at the first tab: VorTab keeps
        /// the part before it, every other setting keeps the part after it. For example "12\tBeton"
        /// gives "12" or "Beton". With no tab, or a tab at index 0, the text is returned unchanged.
        /// </summary>
        public string cutTabs(object o, DataGridComboBoxColumn.Druckausgabe hintererTeil)
        {
            String s = o.ToString();
            if (hintererTeil != DataGridComboBoxColumn.Druckausgabe.Alles)
            {
                int indexOfTab = s.IndexOf('\t');
                if (indexOfTab > 0)
                {
                    s = hintererTeil == DataGridComboBoxColumn.Druckausgabe.VorTab ? s.Substring(0, indexOfTab) : s.Substring(indexOfTab + 1);
                }
            }
            return s;
        }

        /// <summary>
        /// Null writes nothing. Other values go to the typed overloads, and unknown types go
        /// through ToString and encoding.
        /// </summary>
        public void Write(object o)
        {
            if (o == null)
                return;
            if (o is bool)
                Write((bool)o);
            else if (o is decimal)
                Write((decimal)o);
            else if (o is float)
                Write((float)o);
            else if (o is double)
                Write((double)o);
            else if (o is DateTime)
                Write((DateTime)o);
            else
                Write(o.ToString());
        }
        public void Write(bool b)
        {
            var d = b ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
            Write(d);
        }
        /// <summary>
        /// Checked and indeterminate states each write a numeric character reference. Unchecked
        /// writes nothing.
        /// </summary>
        public void Write(System.Windows.Forms.CheckState d)
        {
            string s = d == System.Windows.Forms.CheckState.Checked ? "&#10003;" :
                d == System.Windows.Forms.CheckState.Unchecked ? "" :
                "&#9635;";
            WriteRaw(s);
        }
        /// <summary>
        /// Uses the current culture's currency format and writes the euro sign as an entity so it
        /// survives a non-UTF-8 file. For example, under de-DE 1234.5 gives "1.234,50 &amp;euro;".
        /// </summary>
        public void Write(decimal d)
        {
            string s = d.ToString("c").Replace("€", "&euro;");
            WriteRaw(s);
        }
        /// <summary>
        /// "f" uses the culture's default number of decimal digits. Under de-DE 3.14159 gives
        /// "3,14".
        /// </summary>
        public void Write(float f)
        {
            string s = f.ToString("f");
            WriteRaw(s);
        }
        public void Write(double f)
        {
            string s = f.ToString("f");
            WriteRaw(s);
        }
        /// <summary>
        /// Only the short date is written, and the time of day is dropped.
        /// </summary>
        public void Write(DateTime d)
        {
            string s = d.ToShortDateString();
            WriteRaw(s);
        }
        /// <summary>
        /// Encodes the text in pieces, turning each "\n" into &lt;br&gt; and each tab into two
        /// non-breaking spaces. For example "A\tB\nC" gives "A&amp;nbsp;&amp;nbsp;B&lt;br&gt;C". A
        /// "\r" stays in the text.
        /// </summary>
        public void Write(string s)
        {
            if (s == null)
                s = string.Empty;
            var sb = new StringBuilder();
            foreach (var c in s)
            {
                if (c == '\n')
                {
                    writeHtmlEncoded(sb.ToString());
                    WriteRaw("<br>");
                    sb.Length = 0;
                }
                else if (c == '\t')
                {
                    writeHtmlEncoded(sb.ToString());
                    WriteRaw("&nbsp;&nbsp;");
                    sb.Length = 0;
                }
                else sb.Append(c);
            }
            if (sb.Length > 0)
                writeHtmlEncoded(sb.ToString());
        }

        private void writeHtmlEncoded(string s)
        {
            var replaced = HttpUtility.HtmlEncode(s);
            WriteRaw(replaced);
        }

        /// <summary>
        /// Writes without encoding, so every caller is responsible for valid markup. The first call
        /// creates the file.
        /// </summary>
        public void WriteRaw(string s)
        {
            Writer.Write(s);
        }
        public void WriteLineRaw(string s)
        {
            Writer.WriteLine(s);
        }

        /// <summary>
        /// Closes an attached helper first so its output comes before the closing tags. Then the
        /// content div from the last writeKopf, the body and the html element are closed. Closing
        /// the stream flushes it, and no writes may follow.
        /// </summary>
        public void Close()
        {
            if (attachedWriter != null)
                attachedWriter.Close();
            WriteLineRaw("</div>");
            WriteLineRaw("</body>");
            WriteLineRaw("</html>");
            Writer.Close();
        }

        /// <summary>
        /// The parameter is written raw as attribute text. The tag name is pushed so CloseTag can
        /// end it later.
        /// </summary>
        public void OpenTag(string tag, string parameter)
        {
            WriteRaw("<" + tag);
            if (parameter != null)
                WriteRaw(" " + parameter);
            WriteRaw(">");
            openTags.Push(tag);
        }
        public void OpenTag(string tag)
        {
            OpenTag(tag, null);
        }
        /// <summary>
        /// Does nothing when no tag is open.
        /// </summary>
        public void CloseTag()
        {
            if (openTags.Count > 0)
            {
                var tag = openTags.Pop().ToString();
                WriteLineRaw("</" + tag + ">");
            }
        }
        public void Tag(string tag)
        {
            Tag(tag, null, null);
        }
        public void Tag(string tag, string inhalt)
        {
            Tag(tag, null, inhalt);
        }
        /// <summary>
        /// A null content gives a self-closing tag, while an empty string gives an opening and
        /// closing pair. Content is encoded, but the parameter is written raw.
        /// </summary>
        public void Tag(string tag, string parameter, string inhalt)
        {
            WriteRaw("<" + tag);
            if (parameter != null)
                WriteRaw(" " + parameter);
            if (inhalt == null)
            {
                WriteRaw("/>");
                return;
            }
            WriteRaw(">");
            Write(inhalt);
            WriteRaw("</" + tag + ">");
        }

        /// <summary>
        /// Each value becomes a td with the border style inside a row of class summe.
        /// </summary>
        public void WriteSumRow(string[] vals)
        {
            WriteRaw("<tr class=\"summe\">");
            writeRow("td", vals, tdCssStyle);
            WriteLineRaw("</tr>");
        }

        /// <summary>
        /// Goes through OpenTag and CloseTag, so the row opens and closes on the stack even while
        /// other tags are open. Cells get no border style.
        /// </summary>
        public void WriteRow(string tag, params string[] vals)
        {
            OpenTag("tr");
            writeRow(tag, vals);
            CloseTag();
        }

        private void writeRow(string tag, string[] vals, string cssStyle = null)
        {
            foreach (var v in vals)
                UnEncodedTag(tag, v, cssStyle);
        }

        /// <summary>
        /// A value that contains "&lt;" is treated as markup and written raw, and any other value
        /// is encoded. For example "a &amp; b" becomes "a &amp;amp; b", while
        /// "&lt;b&gt;x&lt;/b&gt;" stays as it is. A null value leaves the cell empty.
        /// </summary>
        private void UnEncodedTag(string tag, string inhalt, string cssStyle)
        {
            WriteRaw("<" + tag + cssStyle + ">");
            if (inhalt != null && inhalt.IndexOf("<") == -1)
                Write(inhalt);
            else
                WriteRaw(inhalt);
            WriteRaw("</" + tag + ">");
        }

        /// <summary>
        /// Each definition is inserted as raw attribute text. For example "width='50'" gives
        /// &lt;col width='50' &gt;.
        /// </summary>
        public void WriteColGroup(string[] colDefs)
        {
            string colsString = "";
            var colTemplate = "<col {0} >";
            foreach (var colDef in colDefs)
                colsString += String.Format(colTemplate, colDef);
            WriteRaw("<colgroup>" + colsString + "</colgroup>");
        }
    }
}
