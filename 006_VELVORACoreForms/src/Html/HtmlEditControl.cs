/*
 * An HTML editor control with three tab pages. The designer page edits the document in a browser
 * switched to design mode, using a formatting toolbar and a context menu. The source page shows a
 * text box bound to BodyHtml. The viewer page renders BodyHtml wrapped in a full page with
 * stylesheet links in a CefWebView. Switching tabs, or a BodyHtml change, runs LoadTabPage; text
 * typed on the source page goes back through the binding when focus leaves. Toolbar and menu
 * actions go either through DocExec to the MSHTML document or through the cached HtmlRange
 * Selection, then call UpdateFormattingButtons. A change log registered via IMarkupContainer2
 * calls Notify, which sets IsModified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ButtonPanel;
using VELVORA.Core.Collections;
using VELVORA.Core.Forms.Acrobat;
using VELVORA.Core.Forms.Observer;
using mshtml;
using VELVORA.Core.BL;

namespace VELVORA.Core.Forms.Html
{
    public partial class HtmlEditControl : HtmlControl, IHTMLChangeSink
    {
        #region Constants


        /// <summary>
        /// Values written to doc.designMode by UpdateDocumentDesignMode; the comparison with "On"
        /// there is case-sensitive.
        /// </summary>
        private const string DESIGN_MODE_OFF = "Off";
        private const string DESIGN_MODE_ON = "On";

        /// <summary>
        /// MSHTML command identifiers; they only run through DocExec, which first checks that the
        /// command is supported and enabled.
        /// </summary>
        private const string CMD_OUTDENT = "Outdent";
        private const string CMD_INDENT = "Indent";
        private const string CMD_ALIGN_LEFT = "JustifyLeft";
        private const string CMD_ALIGN_CENTER = "JustifyCenter";
        private const string CMD_ALIGN_RIGHT = "JustifyRight";
        private const string CMD_INSERT_UNORDERED_LIST = "InsertUnorderedList";

        private const string CMD_REMOVE_FORMAT = "RemoveFormat";
        private const string CMD_CUT = "Cut";
        private const string CMD_DELETE = "Delete";
        private const string CMD_COPY = "Copy";
        private const string CMD_PASTE = "Paste";
        private const string CMD_UNDO = "Undo";
        private const string CMD_REDO = "Redo";

        /// <summary>
        /// Nested format templates for CreateTableHtml: cells go into HTML_ROW, rows go into
        /// HTML_TABLE.
        /// </summary>
        private const string HTML_TABLE = "<table width=\"100%\" border=\"1\">{0}</table>";
        private const string HTML_ROW = "<tr>{0}</tr>";
        private const string HTML_CELL = "<td>{0}</td>";


        #endregion


        #region Enums


        /// <summary>
        /// Each value maps to one tab page through GetTabPage; ActiveView reads it back from the
        /// selected page.
        /// </summary>
        public enum ViewType
        {
            Designer,
            Code,
            Viewer
        }


        #endregion


        #region Fields

        /// <summary>
        /// Set by Notify when the change log reports a change; nothing in this class resets it.
        /// </summary>
        private bool modified = false;

        /// <summary>
        /// A flag, not a counter: one EndUpdate clears it no matter how many BeginUpdate calls came
        /// before.
        /// </summary>
        private bool isUpdating;

        /// <summary>
        /// Last range from RaiseSelectionChanged, or built lazily by the Selection getter.
        /// </summary>
        protected HtmlRange selection;
        /// <summary>
        /// Created in OnFormLoad and again on each DocumentCompleted while in edit mode; dropped in
        /// Dispose.
        /// </summary>
        protected IHTMLChangeLog changeLog;

        /// <summary>
        /// Interface ID that GetMarkupContainer passes to QueryInterface.
        /// </summary>
        static Guid IMarkupContainer2GUID = typeof(IMarkupContainer2).GUID;

        /// <summary>
        /// Starts false even though the property declares DefaultValue(true); OnFormLoad sets it to
        /// true at runtime.
        /// </summary>
        private bool showTextbausteinContextMenuItem = false;
        /// <summary>
        /// Starts false, so the constructor's EditMode = true really changes the value and runs the
        /// setter's side effects.
        /// </summary>
        private bool editMode;
        /// <summary>
        /// Viewer page browser created in AddViewer; it receives a full page from LoadViewer.
        /// </summary>
        private CefWebView cef;
        private IContainer components;
        private XtraTabPage xtraTabPageSource;
        private ToolStripButton toolStripButtonItalic;
        private ToolStripButton toolStripButtonUnderline;
        private ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFont;
        private ToolStripButton toolStripButtonForecolor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonBullets;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignLeft;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignCenter;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignRight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonIndent;
        private System.Windows.Forms.ToolStripButton toolStripButtonOutdent;
        private System.Windows.Forms.ToolStripButton toolStripButtonBold;
        protected ToolStrip toolStripFormatting;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteAsTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonTable;
        private ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Size picker shown as the drop-down of the table button; its SizeSelected event inserts a
        /// table.
        /// </summary>
        private ToolStripTable toolStripTable;
        private ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem removeFormattingtoolStripMenuItem;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.ColorDialog colorDialog;
        protected ContextMenuStrip contextMenuStripDesigner;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        /// <summary>
        /// Source page editor; its Text is bound to BodyHtml in OnFormLoad.
        /// </summary>
        protected HtmlRichTextBox htmlRichTextBox;
        protected PanelControl panelSource;
        private ToolStripDropDownButton toolStripDropDownButtonFormatVorlagen;
        private ToolStripMenuItem textbausteineToolStripMenuItem;
        private ToolStripButton toolStripButtonRedo;
        private ToolStripButton toolStripButtonUndo;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tabelleToolStripMenuItem;
        private ToolStripMenuItem zeileOberhalbEinfügenToolStripMenuItem;
        private ToolStripMenuItem zeileEntfernenToolStripMenuItem;
        private ToolStripMenuItem spalteLinksEinfügenToolStripMenuItem;
        private ToolStripMenuItem spalteEntfernenToolStripMenuItem;
        private ToolStripMenuItem zeileUnterhalbEinfügenToolStripMenuItem;
        private ToolStripMenuItem spalteRechtsEinfügenToolStripMenuItem;
        private XtraTabPage xtraTabPageViewer;

        #endregion

        #region Properties


        /// <summary>
        /// PropertyChanged fires only when the value actually changes, so repeated BeginUpdate
        /// calls raise it once.
        /// </summary>
        public bool IsUpdating
        {
            get { return isUpdating; }
            private set
            {
                if (isUpdating != value)
                {
                    isUpdating = value;
                    OnPropertyChanged(Observable.IsUpdating);
                }
            }
        }


        /// <summary>
        /// While the cache is null, each read builds a range from the current document selection.
        /// Once set, the cached range is kept until RaiseSelectionChanged replaces it.
        /// </summary>
        protected HtmlRange Selection
        {
            get
            {
                if (selection == null)
                    selection = HtmlRange.FromDocumentSelection(doc);

                return selection;
            }
        }


        public bool IsModified
        {
            get { return modified; }
        }

        /// <summary>
        /// Applied in contextMenuStripDesigner_Opening as the visibility of the text-block menu
        /// item, each time the menu opens.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowTextbausteinContextMenuItem
        {
            get { return showTextbausteinContextMenuItem; }
            set
            {
                if (showTextbausteinContextMenuItem != value)
                {
                    showTextbausteinContextMenuItem = value;
                    OnPropertyChanged(Observable.ShowTextbausteinContextMenuItem);
                }
            }
        }

        /// <summary>
        /// Any selected page other than source or designer counts as Viewer. Setting the property
        /// selects the page, which fires SelectedPageChanged and so LoadTabPage once OnFormLoad has
        /// wired it.
        /// </summary>
        public ViewType ActiveView
        {
            get
            {
                if (xtraTabControl.SelectedTabPage == xtraTabPageSource) return ViewType.Code;
                if (xtraTabControl.SelectedTabPage == xtraTabPageDesigner) return ViewType.Designer;
                return ViewType.Viewer;
            }
            set
            {
                if (ActiveView != value)
                {
                    xtraTabControl.SelectedTabPage = GetTabPage(value);
                    OnPropertyChanged(Observable.ActiveView);
                }
            }
        }

        /// <summary>
        /// Returns null for a value outside the three enum members, such as a cast integer.
        /// </summary>
        private XtraTabPage GetTabPage(ViewType value)
        {
            switch (value)
            {
                case ViewType.Designer: return xtraTabPageDesigner;
                case ViewType.Code: return xtraTabPageSource;
                case ViewType.Viewer: return xtraTabPageViewer;
            }

            return null;
        }

        /// <summary>
        /// The setter switches the source box to read-only and disables the context menu and
        /// toolbar. It does not touch doc.designMode; UpdateDocumentDesignMode reads this flag, as
        /// ReenableEditMode shows.
        /// </summary>
        [DefaultValue(true)]
        public bool EditMode
        {
            get { return editMode; }
            set
            {
                if (editMode != value)
                {
                    htmlRichTextBox.ReadOnly = !value;
                    contextMenuStripDesigner.Enabled = value;
                    toolStripFormatting.Enabled = value;

                    editMode = value;

                    OnPropertyChanged(Observable.EditMode);
                }
            }
        }
        /// <summary>
        /// InitializeComponent assigns a new instance here and registers the text-block menu item
        /// with it; InitTextbausteineMenuItem later gives it a path and click handler.
        /// </summary>
        private TraversableItemExtender traversableItemExtender = new TraversableItemExtender();

        #endregion

        #region Constructors


        public HtmlEditControl() : base()
        {
            InitializeComponent();

            // At design time the viewer and the initial editing state are skipped, so the Visual
            // Studio designer does not create a CefWebView.
            if(!DesignMode)
            {
                AddViewer();
                EditMode = true;
                BodyHtml = null; //erzeuge HTML-Struktur
                toolStripFormatting.Visible = true;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Runtime wiring after load. The change log needs browser.Document, which is why it is
        /// created here rather than in the constructor.
        /// </summary>
        protected override void OnFormLoad()
        {
            base.OnFormLoad();
            
            if(!DesignMode)
            {
                browser.ContextMenuStrip = contextMenuStripDesigner;
                // Registers this control as the change sink, so Notify runs on edits; the flag
                // arguments request forward change records only.
                GetMarkupContainer().CreateChangeLog(this, out changeLog, 1, 0);

                // Each call adds one preset to the style drop-down; the second argument becomes
                // the CSS class applied by toolStripButtonFormatVorlage_Click.
                AddFormatVorlage("Überschrift1", "spezial1");
                AddFormatVorlage("Überschrift2", "spezial2");
                AddFormatVorlage("Anmerkung", "spezial3");
                AddFormatVorlage("Rechtsbündig", "spezial4");

                ShowTextbausteinContextMenuItem = true;

                browser.DocumentCompleted += browser_DocumentCompleted;

                // ReadBindings copies BodyHtml into the text box; WriteBindings copies the text
                // box back into BodyHtml.
                htmlRichTextBox.DataBindings.Add(new Binding("Text", this, "BodyHtml"));
                panelSource.Leave += PanelSource_Leave;
            
                xtraTabControl.SelectedPageChanged += xtraTabControl_SelectedPageChanged;
                PropertyChanged += HtmlEditControl_PropertyChanged;
                this.Leave += HtmlEditControl_Leave;
            }
        }

        /// <summary>
        /// Commits source edits to BodyHtml as soon as focus leaves the source panel.
        /// </summary>
        private void PanelSource_Leave(object sender, EventArgs e)
        {
            WriteBindings();
        }

        /// <summary>
        /// GetTempFileName yields a unique name, and ".html" is appended to form the path handed to
        /// CefWebView. The view fills the viewer page.
        /// </summary>
        private void AddViewer()
        {
            var fileName = Path.GetTempFileName() + ".html";
            cef = new CefWebView(fileName);
            cef.Dock = DockStyle.Fill;
           
            xtraTabPageViewer.Controls.Add(cef);
        }

        /// <summary>
        /// Only when the source page is active and its text differs from BodyHtml: the edit is
        /// written back and the change is announced. On the source page OnBodyHtmlChanged then
        /// reads the value back into the box.
        /// </summary>
        private void HtmlEditControl_Leave(object sender, EventArgs e)
        {
            if (xtraTabControl.SelectedTabPage == xtraTabPageSource && htmlRichTextBox.Text != BodyHtml) 
            {
                WriteBindings();
                OnBodyHtmlChanged();
            }
        }

        /// <summary>
        /// Reacts only to BodyHtml; the designer page is not refreshed from here.
        /// </summary>
        private void HtmlEditControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BodyHtml))
            {
                LoadTabPage();
            }
        }

        /// <summary>
        /// Source page: pull BodyHtml into the text box. Viewer page: rebuild the rendered page.
        /// Designer page: nothing.
        /// </summary>
        private void LoadTabPage()
        {
            if (xtraTabControl.SelectedTabPage == xtraTabPageSource)
            {
                ReadBindings();
            }
            else if (xtraTabControl.SelectedTabPage == xtraTabPageViewer)
            {
                LoadViewer();
            }
        }

        /// <summary>
        /// The page is built now and captured, but handed to the CefWebView through BeginInvoke, so
        /// it loads on a later message-loop pass. An empty or null BodyHtml shows a blank view
        /// instead.
        /// </summary>
        private void LoadViewer()
        {
            if (ExistHtml())
            {
                var html = CreateHtml();
                BeginInvoke(new Action(() =>
                {
                    cef.SetHtml(html);
                }));
            }
            else
            {
                BeginInvoke(new Action(() =>
                {
                    cef.SetBlank();
                }));
            }
        }

        private bool ExistHtml()
        {
            return !string.IsNullOrEmpty(BodyHtml);
        }

        /// <summary>
        /// With stylesheets holding "a.css" and BodyHtml "x", the result is
        /// &lt;HTML&gt;&lt;HEAD&gt;&lt;LINK rel=stylesheet type=text/css
        /// href="a.css"&gt;&lt;/HEAD&gt;&lt;BODY&gt;x&lt;/BODY&gt;&lt;/HTML&gt;.
        /// </summary>
        private string CreateHtml()
        {
            var styleSheetLink = CreateStyleSheetLink();
            return "<HTML><HEAD>" + styleSheetLink + "</HEAD><BODY>" + BodyHtml + "</BODY></HTML>";
        }

        /// <summary>
        /// One LINK tag per entry in stylesheets, in order. An empty collection gives an empty
        /// string. Paths are inserted unescaped.
        /// </summary>
        private string CreateStyleSheetLink()
        {
            var format = "<LINK rel=stylesheet type=text/css href=\"{0}\">";
            var sb = new StringBuilder();
            foreach (var path in stylesheets)
            {
                var entry = string.Format(format, path);
                sb.Append(entry);
            }
            return sb.ToString();
        }

        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            LoadTabPage();
        }


        /// <summary>
        /// Pushes the text box value into BodyHtml through every binding on the box.
        /// </summary>
        private void WriteBindings()
        {
            foreach (Binding binding in htmlRichTextBox.DataBindings)
                binding.WriteValue();
        }

        /// <summary>
        /// Pulls BodyHtml into the text box, replacing any unsaved text there.
        /// </summary>
        private void ReadBindings()
        {
            foreach (Binding binding in htmlRichTextBox.DataBindings)
                binding.ReadValue();
        }

        /// <summary>
        /// Nothing happens while doc is null. Turning edit mode off writes "Off" only if the
        /// current value is exactly "On", so any other value is left as is.
        /// </summary>
        protected override void UpdateDocumentDesignMode()
        {
            if (doc != null)
            {
                if (EditMode)
                {
                    doc.designMode = DESIGN_MODE_ON;
                }
                else
                {
                    if (string.Compare(doc.designMode, DESIGN_MODE_ON, false) == 0)
                    {
                        doc.designMode = DESIGN_MODE_OFF;
                    }
                }
            }
        }


        /// <summary>
        /// Gets IMarkupContainer2 from the document by COM QueryInterface. If that fails it falls
        /// back to a managed cast, and returns null if both fail.
        /// </summary>
        private IMarkupContainer2 GetMarkupContainer()
        {
            IntPtr ptrUnknown =
                Marshal.GetIUnknownForObject(browser.Document.DomDocument);

            IntPtr ptrMarkupContainer = IntPtr.Zero;
            // Returns a new reference in ptrMarkupContainer on success, or IntPtr.Zero if the
            // interface is not offered.
            Marshal.QueryInterface(ptrUnknown,
                ref IMarkupContainer2GUID, out ptrMarkupContainer);

            object markupContainer = null;

            if (ptrMarkupContainer != IntPtr.Zero)
            {
                markupContainer = Marshal.GetUniqueObjectForIUnknown(ptrMarkupContainer);
                // The wrapper holds its own reference, so the one returned by QueryInterface is
                // released right away.
                Marshal.Release(ptrMarkupContainer);
            }
            else
            {
                markupContainer = browser.Document.DomDocument as IMarkupContainer2;
            }


            if (ptrUnknown != IntPtr.Zero)
            {
                // Balances the AddRef made by GetIUnknownForObject.
                Marshal.Release(ptrUnknown);
            }

            return (IMarkupContainer2) markupContainer;
        }


        /// <summary>
        /// The base runs first; then the new range is cached for Selection and the toolbar states
        /// are refreshed from it.
        /// </summary>
        protected override void RaiseSelectionChanged(HtmlRange selection)
        {
            base.RaiseSelectionChanged(selection);

            this.selection = selection;
            UpdateFormattingButtons(selection);
        }

        /// <summary>
        /// When the source page is showing, the text box is refreshed so it matches the new
        /// BodyHtml.
        /// </summary>
        protected override void OnBodyHtmlChanged()
        {
            base.OnBodyHtmlChanged();

            if (xtraTabControl.SelectedTabPage == xtraTabPageSource)
            {
                ReadBindings();
            }
        }

        #region event handling


        /// <summary>
        /// A completed load brings a new document, so a new change log is created for it while
        /// editing; in read-only mode none is created.
        /// </summary>
        void browser_DocumentCompleted(object sender,
            WebBrowserDocumentCompletedEventArgs e)
        {
            if (EditMode)
            {
                GetMarkupContainer().CreateChangeLog(this, out changeLog, 1, 0);
            }
        }

        #endregion

        #region new methods


        /// <summary>
        /// Assigning range.text inserts plain text over the current selection; markup in the string
        /// is not parsed.
        /// </summary>
        public void Paste(string text)
        {
            IHTMLTxtRange range = (IHTMLTxtRange)doc.selection.createRange();
            range.text = text;
        }

        /// <summary>
        /// Switches to the designer page first; if the browser has no document yet, SetBodyHtml is
        /// called before focusing, since focusing needs browser.Document.
        /// </summary>
        public void FocusBrowser()
        {
            xtraTabControl.SelectedTabPage = xtraTabPageDesigner;
            if (browser.Document == null)
            {
                SetBodyHtml();
            }
            browser.Focus();
            browser.Document.Focus();
        }

        /// <summary>
        /// Clears the selection, then collapses a new range to its end.
        /// </summary>
        public void ResetSelection()
        {
            IHTMLSelectionObject selObject = ((IHTMLDocument2) browser.Document.DomDocument).selection;
            selObject.empty();
            (selObject.createRange() as IHTMLTxtRange).collapse(false);
        }

        /// <summary>
        /// Searching starts after the current selection because the range is collapsed to its end;
        /// with no selection the selection is emptied first. The count 1000000000 searches forward
        /// through the rest of the document. On a hit the match is selected and true is returned;
        /// otherwise the selection stays and false is returned.
        /// </summary>
        public bool FindNext(string text, bool wholeWords, bool caseSensitive)
        {
            IHTMLSelectionObject selObject = ((IHTMLDocument2) browser.Document.DomDocument).selection;
            if (selObject.type == "None")
                selObject.empty();
            IHTMLTxtRange o = selObject.createRange() as IHTMLTxtRange;
            o.collapse(false);
            int flags = GetFlags(wholeWords, caseSensitive);
            if (o.findText(text, 1000000000, flags))
            {
                o.select();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// MSHTML findText flags: 2 matches whole words, 4 matches case. For example, wholeWords
        /// and caseSensitive both true give 2 + 4 = 6.
        /// </summary>
        private int GetFlags(bool wholeWords, bool caseSensitive)
        {
            int flags = 0;
            if (wholeWords)
            {
                flags += 2;
            }
            if (caseSensitive)
            {
                flags += 4;
            }
            return flags;
        }

        public void BeginUpdate()
        {
            IsUpdating = true;
        }

        public void EndUpdate()
        {
            IsUpdating = false;
        }

        /// <summary>
        /// Types the text as keystrokes into the focused document while IsUpdating is true, so
        /// observers of that property can tell these edits apart. The range taken before typing is
        /// then collapsed to its start, and the first match of the text after it is found and
        /// selected. SendKeys treats characters such as +, ^, %, ~ and braces as key codes.
        /// </summary>
        public void WriteToDesigner(string text)
        {
            browser.Document.Focus();
            IHTMLSelectionObject selection = ((IHTMLDocument2) browser.Document.DomDocument).selection;
            IHTMLTxtRange range = (IHTMLTxtRange) selection.createRange();
            this.BeginUpdate();
            SendKeys.SendWait(text);
            this.EndUpdate();
            range.select();
            range.collapse(true);
            range.findText(text, 1000000000, 0);
            range.select();
        }

        /// <summary>
        /// Returns the plain text of the current selection, without markup.
        /// </summary>
        public string GetSelection()
        {
            IHTMLSelectionObject selection = ((IHTMLDocument2) browser.Document.DomDocument).selection;
            IHTMLTxtRange r = (IHTMLTxtRange) selection.createRange();
            return r.text;
        }


        /// <summary>
        /// A command that is unsupported or currently disabled is skipped silently; execCommand
        /// runs without its own UI and with a null value.
        /// </summary>
        private void DocExec(string command)
        {
            if (doc.queryCommandSupported(command) && doc.queryCommandEnabled(command))
            {
                doc.execCommand(command, false, null);
            }
        }


        /// <summary>
        /// A null selection leaves every button unchanged. A style button is checked only when the
        /// whole selection has that style. Undo and redo follow the document's command state.
        /// </summary>
        private void UpdateFormattingButtons(HtmlRange selection)
        {
            if (selection != null)
            {
                toolStripButtonBold.Checked = selection.AllBold;
                toolStripButtonItalic.Checked = selection.AllItalic;
                toolStripButtonUnderline.Checked = selection.AllUnderlined;

                toolStripButtonRedo.Enabled = doc.queryCommandEnabled(CMD_REDO);
                toolStripButtonUndo.Enabled = doc.queryCommandEnabled(CMD_UNDO);
            }
        }

        #endregion

        #region context menu

        /// <summary>
        /// Each preset becomes a text-only button in the style drop-down. Its Tag carries the CSS
        /// class, and all presets share one click handler.
        /// </summary>
        public void AddFormatVorlage(string vorlageName, string vorlageStyle)
        {
            var toolStripButtonFormatVorlage = new ToolStripButton(vorlageName, null, toolStripButtonFormatVorlage_Click);
            toolStripButtonFormatVorlage.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonFormatVorlage.Tag = vorlageStyle;
            toolStripButtonFormatVorlage.Size = toolStripButtonFormatVorlage.GetPreferredSize(toolStripButtonFormatVorlage.Size);
            toolStripDropDownButtonFormatVorlagen.DropDownItems.Add(toolStripButtonFormatVorlage);
        }

        /// <summary>
        /// Skipped when the selection's HTML contains a table or cell tag; the check is
        /// upper-cased, so tag case does not matter. Anything looking like a tag is stripped from
        /// the plain text: "a &lt;b&gt; c" becomes "a  c". If the preset has a class, the original
        /// text is wrapped in a div with that class instead.
        /// </summary>
        private void toolStripButtonFormatVorlage_Click(object sender, EventArgs e) 
        {
            ToolStripButton toolStripButtonFormatVorlage = (ToolStripButton)sender;
            
            IHTMLTxtRange range = (IHTMLTxtRange)doc.selection.createRange();

            string oldInnerText = range.text;

            if (oldInnerText != null && !range.htmlText.ToUpper().Contains("<TABLE") && !range.htmlText.ToUpper().Contains("<TD"))
            {
                Regex regexp = new Regex(@"(<[^>]*>)");
                string newInnerText = regexp.Replace(oldInnerText, "");

                if (!string.IsNullOrEmpty((string)toolStripButtonFormatVorlage.Tag))
                {

                    IHTMLElement span = doc.createElement("<div>");
                    span.setAttribute("class", toolStripButtonFormatVorlage.Tag, 0);
                    // Setting innerText escapes the text, so outerHTML holds it as literal
                    // characters inside the div.
                    span.innerText = oldInnerText;
                    newInnerText = span.outerHTML;
                }
                insertText(range, oldInnerText, newInnerText);
            }
        }
        /// <summary>
        /// If the range covers exactly the text of its parent element, and that parent is not BODY
        /// or TD, the whole parent element is replaced, so a full paragraph becomes the new div
        /// rather than containing it. Otherwise the HTML is pasted at the range. COM errors are
        /// swallowed, leaving the document unchanged.
        /// </summary>
        private void insertText(IHTMLTxtRange range, string oldInnerText, string newText)
        {
            try
            {
                IHTMLElement parent = range.parentElement();
                string parentTagName = parent.tagName.ToUpper();
                if (parent.innerText == oldInnerText
                    && parentTagName != "BODY"
                    && parentTagName != "TD")
                {
                    parent.outerHTML = newText;
                }
                else range.pasteHTML(newText);
            }
            catch (COMException) { }
        }

        /// <summary>
        /// Points the extender at the given path with this control's click handler, rebuilds the
        /// items and shows the menu entry. The next context-menu opening sets the entry's
        /// visibility again from ShowTextbausteinContextMenuItem.
        /// </summary>
        public void InitTextbausteineMenuItem(string Pfad)
        {
            traversableItemExtender.Pfad = Pfad;
            traversableItemExtender.ClickEventHandler = TextbauToolStripMenuItem_Click;
            traversableItemExtender.Reload();
            textbausteineToolStripMenuItem.Visible = true;
        }

        /// <summary>
        /// Only items whose Tag is a string are handled; it is read as a file path. The file is
        /// read in full with Encoding.Default and placed on the clipboard, replacing what was
        /// there, then pasted through the document's Paste command. An empty file does nothing.
        /// </summary>
        private void TextbauToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi.Tag is string)
            {
                StreamReader sr = new StreamReader((string)tsmi.Tag, Encoding.Default);
                string s = sr.ReadToEnd();
                sr.Close();

                if (!string.IsNullOrEmpty(s))
                {
                    Clipboard.SetText(s);

                    DocExec(CMD_PASTE);
                }
            }
        }

        /// <summary>
        /// Starts from all entries enabled. Paste depends on the clipboard holding text, and the
        /// table submenu on the caret being inside a table cell. Copy, cut and remove formatting
        /// are then disabled when there is no selection or it has no text.
        /// </summary>
        private void contextMenuStripDesigner_Opening(object sender, CancelEventArgs e)
        {
            undoToolStripMenuItem.Enabled = true;
            copyToolStripMenuItem.Enabled = true;
            cutToolStripMenuItem.Enabled = true;
            pasteToolStripMenuItem.Enabled = Clipboard.ContainsText();
            pasteAsTextToolStripMenuItem.Enabled = true;
            removeFormattingtoolStripMenuItem.Enabled = true;
            tabelleToolStripMenuItem.Enabled = isTableCellSelected;

            textbausteineToolStripMenuItem.Visible = ShowTextbausteinContextMenuItem;

            if (Selection == null || string.IsNullOrEmpty(Selection.Text))
            {
                copyToolStripMenuItem.Enabled = false;
                cutToolStripMenuItem.Enabled = false;
                removeFormattingtoolStripMenuItem.Enabled = false;
            }
        }


        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocExec(CMD_CUT);
            UpdateFormattingButtons(Selection);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocExec(CMD_COPY);
            UpdateFormattingButtons(Selection);
        }


        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocExec(CMD_PASTE);
            UpdateFormattingButtons(Selection);
        }

        /// <summary>
        /// Putting back only the clipboard's text drops its other formats, such as HTML, so the
        /// following Paste inserts plain text. Clipboard failures are swallowed.
        /// </summary>
        private void pasteAsTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(Clipboard.GetText());
                DocExec(CMD_PASTE);
                UpdateFormattingButtons(Selection);
            }
            catch { }
        }

        /// <summary>
        /// Clears formatting twice: first through HtmlRange.RemoveAllFormatting, then with the
        /// document's RemoveFormat command.
        /// </summary>
        private void removeFormattingtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Selection != null)
            {
                Selection.RemoveAllFormatting();
                DocExec(CMD_REMOVE_FORMAT);
                UpdateFormattingButtons(Selection);
            }
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DocExec(CMD_UNDO);
            UpdateFormattingButtons(Selection);
        }

        private void zeileOberhalbEinfügenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertRow(false);
            UpdateFormattingButtons(Selection);
        }

        private void zeileUnterhalbEinfügenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertRow(true);
            UpdateFormattingButtons(Selection);
        }

        private void zeileEntfernenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeRow();
            UpdateFormattingButtons(Selection);
        }

        private void spalteLinksEinfügenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertColumn(false);
            UpdateFormattingButtons(Selection);
        }

        private void spalteRechtsEinfügenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertColumn(true);
            UpdateFormattingButtons(Selection);
        }

        private void spalteEntfernenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeColumn();
            UpdateFormattingButtons(Selection);
        }
        private bool isTableCellSelected
        {
            get { return getTableCellFromSelection() != null; }
        }

        /// <summary>
        /// Walks up from the range's parent element to the nearest table cell. It returns null when
        /// there is no selection, when the range is not a text range (such as a selected control),
        /// or when no cell encloses it.
        /// </summary>
        private HTMLTableCellClass getTableCellFromSelection()
        {
            IHTMLElement element = null;
            if (doc.selection != null)
            {
                IHTMLTxtRange r = doc.selection.createRange() as IHTMLTxtRange;
                if (r != null)
                {
                    element = r.parentElement();
                    while (!(element is HTMLTableCellClass))
                    {
                        if (element == null) return null;
                        element = element.parentElement;
                    }
                }
            }
            return element as HTMLTableCellClass;
        }

        /// <summary>
        /// Deletes the cell at the selected cell's index from every row of the table. The cell's
        /// offsetParent is taken to be the table.
        /// </summary>
        private void removeColumn()
        {
            var tableCell = getTableCellFromSelection();
            var cellIndex = tableCell.cellIndex;
            var table = (IHTMLTable)tableCell.offsetParent;
            foreach (HTMLTableRowClass row in table.rows)
            {
                row.deleteCell(cellIndex);
            }
        }

        /// <summary>
        /// sectionRowIndex is the row's position within its table section. An emptied table is then
        /// removed, and design mode is switched off and on again.
        /// </summary>
        private void removeRow()
        {
            HTMLTableCellClass tableCell = getTableCellFromSelection();
            HTMLTableClass table = (HTMLTableClass)tableCell.offsetParent;
            HTMLTableRowClass row = (HTMLTableRowClass)tableCell.parentElement;
            table.deleteRow(row.sectionRowIndex);

            RemoveEmptyTable(table);
            ReenableEditMode();
        }

        /// <summary>
        /// Sets EditMode false and then true, applying designMode after each step, so the document
        /// goes to "Off" and back to "On". The toolbar and context menu are briefly disabled and
        /// enabled along the way.
        /// </summary>
        private void ReenableEditMode()
        {
            EditMode = false;
            UpdateDocumentDesignMode();
            EditMode = true;
            UpdateDocumentDesignMode();
        }

        /// <summary>
        /// Acts only when no rows remain. The table's parent must be the body element, since the
        /// cast expects HTMLBodyClass.
        /// </summary>
        private void RemoveEmptyTable(HTMLTableClass table)
        {
            if(table.rows.length == 0)
            {
                HTMLBodyClass body = (HTMLBodyClass)table.parentElement;
                body.removeChild(table);
            }
        }

        /// <summary>
        /// A new row goes at the source row's section index, or one past it when inserting below: a
        /// cell in the row at index 2 gives index 3 for below and 2 for above. The new row gets one
        /// empty cell per cell of the source row.
        /// </summary>
        private void insertRow(bool below)
        {
            HTMLTableCellClass tableCell = getTableCellFromSelection();
            var table = (IHTMLTable)tableCell.offsetParent;
            var sourceRow = (HTMLTableRowClass)tableCell.parentElement;
            HTMLTableRowClass newRow = (HTMLTableRowClass)table.insertRow(sourceRow.sectionRowIndex + (below ? 1 : 0));
            foreach (IHTMLTableCell cell in sourceRow.cells)
            {
                newRow.insertCell();
            }
        }


        /// <summary>
        /// Inserts into every row at the selected cell's index, plus one for the right side. With
        /// cellIndex 1, "right" inserts at 2 and "left" at 1.
        /// </summary>
        private void insertColumn(bool right)
        {
            HTMLTableCellClass tableCell = getTableCellFromSelection();
            var table = (IHTMLTable)tableCell.offsetParent;
            foreach (IHTMLTableRow row in table.rows)
            {
                row.insertCell(tableCell.cellIndex + (right ? 1 : 0));
            }
        }
        /// <summary>
        /// Moves the range start one character at a time past a leading empty paragraph or line
        /// break. Then a table of the picked size, holding the selected HTML in its first cell, is
        /// pasted over the selection.
        /// </summary>
        private void toolStripTableSizeSelector_SizeSelected(object sender, EventArgs e)
        {
            if (Selection != null)
            {
                while (Selection.InnerRange.htmlText != null && (Selection.InnerRange.htmlText.StartsWith("<P>&nbsp;</P>") || Selection.InnerRange.htmlText.StartsWith("\r\n")))
                {
                    // Remove any leading '<p>&nbsp;</p>' that are inserted
                    Selection.InnerRange.moveStart("character", 1);

                }
                Size size = toolStripTable.Selector.SelectedSize;
                string tableHtml = CreateTableHtml(size.Width, size.Height, Selection.Html);
                Selection.InnerRange.pasteHTML(tableHtml);
            }
        }


        /// <summary>
        /// cols 2, rows 1 and innerHtml "x" give &lt;table width="100%"
        /// border="1"&gt;&lt;tr&gt;&lt;td&gt;x&lt;/td&gt;&lt;td&gt;&lt;/td&gt;&lt;/tr&gt;&lt;/table&gt;.
        /// Zero rows give an empty table element.
        /// </summary>
        private string CreateTableHtml(int cols, int rows, string innerHtml)
        {
            string rowTags = string.Empty;
            for (int i = 0; i < rows; i++)
            {
                string cellTags = string.Empty;
                for (int j = 0; j < cols; j++)
                {
                    cellTags += string.Format(HTML_CELL, (i == 0 && j == 0) ? innerHtml : string.Empty);
                }
                rowTags += string.Format(HTML_ROW, cellTags);
            }
            return string.Format(HTML_TABLE, rowTags);
        }

        /// <summary>
        /// The dialog opens with the selection's current font; the font is applied only when the
        /// user confirms.
        /// </summary>
        private void toolStripButtonFont_Click(object sender, EventArgs e)
        {
            fontDialog.Font = Selection.GetFont();

            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                Font selectedFont = fontDialog.Font;
                Selection.SetFont(selectedFont);
                UpdateFormattingButtons(Selection);
            }
        }

        /// <summary>
        /// The buttons are refreshed even when the dialog is cancelled.
        /// </summary>
        private void toolStripButtonForecolor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = Selection.GetForeColor();

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Selection.SetForeColor(colorDialog.Color);
            }
            UpdateFormattingButtons(Selection);
        }

        /// <summary>
        /// The button state mirrors AllBold, so a mixed selection (unchecked) becomes fully bold
        /// and a fully bold one loses bold. Italic and underline below work the same way.
        /// </summary>
        private void toolStripButtonBold_Click(object sender, EventArgs e)
        {
            Selection.AllBold = !toolStripButtonBold.Checked;
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonItalic_Click(object sender, EventArgs e)
        {
            Selection.AllItalic = !toolStripButtonItalic.Checked;
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonUnderline_Click(object sender, EventArgs e)
        {
            Selection.AllUnderlined = !toolStripButtonUnderline.Checked;
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonBullets_Click(object sender, EventArgs e)
        {
            DocExec(CMD_INSERT_UNORDERED_LIST);
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonAlignLeft_Click(object sender, EventArgs e)
        {
            DocExec(CMD_ALIGN_LEFT);
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonAlignCenter_Click(object sender, EventArgs e)
        {
            DocExec(CMD_ALIGN_CENTER);
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonAlignRight_Click(object sender, EventArgs e)
        {
            DocExec(CMD_ALIGN_RIGHT);
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonOutdent_Click(object sender, EventArgs e)
        {
            DocExec(CMD_OUTDENT);
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonIndent_Click(object sender, EventArgs e)
        {
            DocExec(CMD_INDENT);
            UpdateFormattingButtons(Selection);
        }

        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            DocExec(CMD_REDO);
            UpdateFormattingButtons(Selection);
        }

        /// <summary>
        /// Undo runs first and the buttons refresh; the emptiness check then sees the BodyHtml
        /// produced by the undo.
        /// </summary>
        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            DocExec(CMD_UNDO);
            UpdateFormattingButtons(Selection);
            
            if(string.IsNullOrEmpty(BodyHtml))
            {
                DocExec(CMD_REDO);// sorgt dafür, dass die undo-Action der leeren Seite verworfen wird
            }
            
        }

        #endregion

		/// <summary>
		/// IHTMLChangeSink callback from the change log registered in OnFormLoad and
		/// browser_DocumentCompleted.
		/// </summary>
		public void Notify()
		{
			modified = true;
		}

        #endregion

        /// <summary>
        /// The document handler is detached before the browser is disposed. The browser and tab
        /// control fields are then set to null, so no member that uses them may run after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                browser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
                browser.Dispose();
                browser = null;
                xtraTabControl.Dispose();
                xtraTabControl = null;
                panelBrowser.PerformLayout();
                changeLog = null;
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generiert
        /// <summary>
        /// Builds the source and viewer pages next to the designer page, puts the formatting
        /// toolbar on the designer page, fills the context menu with its table submenu, and wires
        /// each toolbar and menu click handler. Texts, images and layout come from the resource
        /// file.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlEditControl));
            this.xtraTabPageSource = new DevExpress.XtraTab.XtraTabPage();
            this.panelSource = new DevExpress.XtraEditors.PanelControl();
            this.htmlRichTextBox = new HtmlRichTextBox();
            this.toolStripFormatting = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFont = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonForecolor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonItalic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBullets = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOutdent = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIndent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonTable = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripTable = new VELVORA.Core.Forms.Html.ToolStripTable();
            this.toolStripDropDownButtonFormatVorlagen = new System.Windows.Forms.ToolStripDropDownButton();
            this.contextMenuStripDesigner = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteAsTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabelleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zeileOberhalbEinfügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zeileUnterhalbEinfügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zeileEntfernenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spalteLinksEinfügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spalteRechtsEinfügenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spalteEntfernenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textbausteineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.removeFormattingtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.traversableItemExtender = new TraversableItemExtender();
            this.xtraTabPageViewer = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPageDesigner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).BeginInit();
            this.panelBrowser.SuspendLayout();
            this.xtraTabPageSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSource)).BeginInit();
            this.panelSource.SuspendLayout();
            this.toolStripFormatting.SuspendLayout();
            this.contextMenuStripDesigner.SuspendLayout();
            this.SuspendLayout();
            // 
            // browser
            // 
            resources.ApplyResources(this.browser, "browser");
            this.browser.IsWebBrowserContextMenuEnabled = false;
            this.browser.Name = "browser";
            // 
            // xtraTabControl
            // 
            resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
            this.xtraTabControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.xtraTabControl.SelectedTabPage = this.xtraTabPageDesigner;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageSource,
            this.xtraTabPageViewer});
            this.xtraTabControl.Controls.SetChildIndex(this.xtraTabPageViewer, 0);
            this.xtraTabControl.Controls.SetChildIndex(this.xtraTabPageSource, 0);
            this.xtraTabControl.Controls.SetChildIndex(this.xtraTabPageDesigner, 0);
            // 
            // xtraTabPageDesigner
            // 
            this.xtraTabPageDesigner.Controls.Add(this.toolStripFormatting);
            this.xtraTabPageDesigner.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPageDesigner.ImageOptions.Image")));
            resources.ApplyResources(this.xtraTabPageDesigner, "xtraTabPageDesigner");
            this.xtraTabPageDesigner.Controls.SetChildIndex(this.toolStripFormatting, 0);
            this.xtraTabPageDesigner.Controls.SetChildIndex(this.panelBrowser, 0);
            // 
            // panelBrowser
            // 
            resources.ApplyResources(this.panelBrowser, "panelBrowser");
            // 
            // xtraTabPageSource
            // 
            this.xtraTabPageSource.Controls.Add(this.panelSource);
            this.xtraTabPageSource.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPageSource.ImageOptions.Image")));
            this.xtraTabPageSource.Name = "xtraTabPageSource";
            resources.ApplyResources(this.xtraTabPageSource, "xtraTabPageSource");
            // 
            // panelSource
            // 
            this.panelSource.Controls.Add(this.htmlRichTextBox);
            resources.ApplyResources(this.panelSource, "panelSource");
            this.panelSource.Name = "panelSource";
            // 
            // htmlRichTextBox
            // 
            this.htmlRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.htmlRichTextBox, "htmlRichTextBox");
            this.htmlRichTextBox.Name = "htmlRichTextBox";
            // 
            // toolStripFormatting
            // 
            this.toolStripFormatting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator8,
            this.toolStripButtonFont,
            this.toolStripButtonForecolor,
            this.toolStripSeparator2,
            this.toolStripButtonBold,
            this.toolStripButtonItalic,
            this.toolStripButtonUnderline,
            this.toolStripSeparator1,
            this.toolStripButtonBullets,
            this.toolStripSeparator3,
            this.toolStripButtonAlignLeft,
            this.toolStripButtonAlignCenter,
            this.toolStripButtonAlignRight,
            this.toolStripSeparator4,
            this.toolStripButtonOutdent,
            this.toolStripButtonIndent,
            this.toolStripSeparator6,
            this.toolStripDropDownButtonTable,
            this.toolStripDropDownButtonFormatVorlagen});
            resources.ApplyResources(this.toolStripFormatting, "toolStripFormatting");
            this.toolStripFormatting.Name = "toolStripFormatting";
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonUndo, "toolStripButtonUndo");
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRedo, "toolStripButtonRedo");
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.toolStripButtonRedo_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripButtonFont
            // 
            this.toolStripButtonFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonFont, "toolStripButtonFont");
            this.toolStripButtonFont.Name = "toolStripButtonFont";
            this.toolStripButtonFont.Click += new System.EventHandler(this.toolStripButtonFont_Click);
            // 
            // toolStripButtonForecolor
            // 
            this.toolStripButtonForecolor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonForecolor, "toolStripButtonForecolor");
            this.toolStripButtonForecolor.Name = "toolStripButtonForecolor";
            this.toolStripButtonForecolor.Click += new System.EventHandler(this.toolStripButtonForecolor_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonBold
            // 
            this.toolStripButtonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonBold, "toolStripButtonBold");
            this.toolStripButtonBold.Name = "toolStripButtonBold";
            this.toolStripButtonBold.Click += new System.EventHandler(this.toolStripButtonBold_Click);
            // 
            // toolStripButtonItalic
            // 
            this.toolStripButtonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonItalic, "toolStripButtonItalic");
            this.toolStripButtonItalic.Name = "toolStripButtonItalic";
            this.toolStripButtonItalic.Click += new System.EventHandler(this.toolStripButtonItalic_Click);
            // 
            // toolStripButtonUnderline
            // 
            this.toolStripButtonUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonUnderline, "toolStripButtonUnderline");
            this.toolStripButtonUnderline.Name = "toolStripButtonUnderline";
            this.toolStripButtonUnderline.Click += new System.EventHandler(this.toolStripButtonUnderline_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonBullets
            // 
            this.toolStripButtonBullets.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonBullets, "toolStripButtonBullets");
            this.toolStripButtonBullets.Name = "toolStripButtonBullets";
            this.toolStripButtonBullets.Click += new System.EventHandler(this.toolStripButtonBullets_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonAlignLeft
            // 
            this.toolStripButtonAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAlignLeft, "toolStripButtonAlignLeft");
            this.toolStripButtonAlignLeft.Name = "toolStripButtonAlignLeft";
            this.toolStripButtonAlignLeft.Click += new System.EventHandler(this.toolStripButtonAlignLeft_Click);
            // 
            // toolStripButtonAlignCenter
            // 
            this.toolStripButtonAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAlignCenter, "toolStripButtonAlignCenter");
            this.toolStripButtonAlignCenter.Name = "toolStripButtonAlignCenter";
            this.toolStripButtonAlignCenter.Click += new System.EventHandler(this.toolStripButtonAlignCenter_Click);
            // 
            // toolStripButtonAlignRight
            // 
            this.toolStripButtonAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAlignRight, "toolStripButtonAlignRight");
            this.toolStripButtonAlignRight.Name = "toolStripButtonAlignRight";
            this.toolStripButtonAlignRight.Click += new System.EventHandler(this.toolStripButtonAlignRight_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButtonOutdent
            // 
            this.toolStripButtonOutdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonOutdent, "toolStripButtonOutdent");
            this.toolStripButtonOutdent.Name = "toolStripButtonOutdent";
            this.toolStripButtonOutdent.Click += new System.EventHandler(this.toolStripButtonOutdent_Click);
            // 
            // toolStripButtonIndent
            // 
            this.toolStripButtonIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonIndent, "toolStripButtonIndent");
            this.toolStripButtonIndent.Name = "toolStripButtonIndent";
            this.toolStripButtonIndent.Click += new System.EventHandler(this.toolStripButtonIndent_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripDropDownButtonTable
            // 
            this.toolStripDropDownButtonTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonTable.DropDown = this.toolStripTable;
            resources.ApplyResources(this.toolStripDropDownButtonTable, "toolStripDropDownButtonTable");
            this.toolStripDropDownButtonTable.Name = "toolStripDropDownButtonTable";
            // 
            // toolStripTable
            // 
            this.toolStripTable.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripTable.Name = "toolStripTableSizeSelector1";
            this.toolStripTable.OwnerItem = this.toolStripDropDownButtonTable;
            resources.ApplyResources(this.toolStripTable, "toolStripTable");
            this.toolStripTable.SizeSelected += new System.EventHandler<System.EventArgs>(this.toolStripTableSizeSelector_SizeSelected);
            // 
            // toolStripDropDownButtonFormatVorlagen
            // 
            this.toolStripDropDownButtonFormatVorlagen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripDropDownButtonFormatVorlagen, "toolStripDropDownButtonFormatVorlagen");
            this.toolStripDropDownButtonFormatVorlagen.Name = "toolStripDropDownButtonFormatVorlagen";
            // 
            // contextMenuStripDesigner
            // 
            this.contextMenuStripDesigner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.toolStripSeparator5,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.pasteAsTextToolStripMenuItem,
            this.tabelleToolStripMenuItem,
            this.textbausteineToolStripMenuItem,
            this.toolStripSeparator7,
            this.removeFormattingtoolStripMenuItem});
            this.contextMenuStripDesigner.Name = "contextMenuStripDesigner";
            resources.ApplyResources(this.contextMenuStripDesigner, "contextMenuStripDesigner");
            this.contextMenuStripDesigner.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDesigner_Opening);
            // 
            // undoToolStripMenuItem
            // 
            resources.ApplyResources(this.undoToolStripMenuItem, "undoToolStripMenuItem");
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // cutToolStripMenuItem
            // 
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // pasteAsTextToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteAsTextToolStripMenuItem, "pasteAsTextToolStripMenuItem");
            this.pasteAsTextToolStripMenuItem.Name = "pasteAsTextToolStripMenuItem";
            this.pasteAsTextToolStripMenuItem.Click += new System.EventHandler(this.pasteAsTextToolStripMenuItem_Click);
            // 
            // tabelleToolStripMenuItem
            // 
            this.tabelleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zeileOberhalbEinfügenToolStripMenuItem,
            this.zeileUnterhalbEinfügenToolStripMenuItem,
            this.zeileEntfernenToolStripMenuItem,
            this.spalteLinksEinfügenToolStripMenuItem,
            this.spalteRechtsEinfügenToolStripMenuItem,
            this.spalteEntfernenToolStripMenuItem});
            resources.ApplyResources(this.tabelleToolStripMenuItem, "tabelleToolStripMenuItem");
            this.tabelleToolStripMenuItem.Name = "tabelleToolStripMenuItem";
            // 
            // zeileOberhalbEinfügenToolStripMenuItem
            // 
            resources.ApplyResources(this.zeileOberhalbEinfügenToolStripMenuItem, "zeileOberhalbEinfügenToolStripMenuItem");
            this.zeileOberhalbEinfügenToolStripMenuItem.Name = "zeileOberhalbEinfügenToolStripMenuItem";
            this.zeileOberhalbEinfügenToolStripMenuItem.Click += new System.EventHandler(this.zeileOberhalbEinfügenToolStripMenuItem_Click);
            // 
            // zeileUnterhalbEinfügenToolStripMenuItem
            // 
            resources.ApplyResources(this.zeileUnterhalbEinfügenToolStripMenuItem, "zeileUnterhalbEinfügenToolStripMenuItem");
            this.zeileUnterhalbEinfügenToolStripMenuItem.Name = "zeileUnterhalbEinfügenToolStripMenuItem";
            this.zeileUnterhalbEinfügenToolStripMenuItem.Click += new System.EventHandler(this.zeileUnterhalbEinfügenToolStripMenuItem_Click);
            // 
            // zeileEntfernenToolStripMenuItem
            // 
            resources.ApplyResources(this.zeileEntfernenToolStripMenuItem, "zeileEntfernenToolStripMenuItem");
            this.zeileEntfernenToolStripMenuItem.Name = "zeileEntfernenToolStripMenuItem";
            this.zeileEntfernenToolStripMenuItem.Click += new System.EventHandler(this.zeileEntfernenToolStripMenuItem_Click);
            // 
            // spalteLinksEinfügenToolStripMenuItem
            // 
            resources.ApplyResources(this.spalteLinksEinfügenToolStripMenuItem, "spalteLinksEinfügenToolStripMenuItem");
            this.spalteLinksEinfügenToolStripMenuItem.Name = "spalteLinksEinfügenToolStripMenuItem";
            this.spalteLinksEinfügenToolStripMenuItem.Click += new System.EventHandler(this.spalteLinksEinfügenToolStripMenuItem_Click);
            // 
            // spalteRechtsEinfügenToolStripMenuItem
            // 
            resources.ApplyResources(this.spalteRechtsEinfügenToolStripMenuItem, "spalteRechtsEinfügenToolStripMenuItem");
            this.spalteRechtsEinfügenToolStripMenuItem.Name = "spalteRechtsEinfügenToolStripMenuItem";
            this.spalteRechtsEinfügenToolStripMenuItem.Click += new System.EventHandler(this.spalteRechtsEinfügenToolStripMenuItem_Click);
            // 
            // spalteEntfernenToolStripMenuItem
            // 
            resources.ApplyResources(this.spalteEntfernenToolStripMenuItem, "spalteEntfernenToolStripMenuItem");
            this.spalteEntfernenToolStripMenuItem.Name = "spalteEntfernenToolStripMenuItem";
            this.spalteEntfernenToolStripMenuItem.Click += new System.EventHandler(this.spalteEntfernenToolStripMenuItem_Click);
            // 
            // textbausteineToolStripMenuItem
            // 
            resources.ApplyResources(this.textbausteineToolStripMenuItem, "textbausteineToolStripMenuItem");
            this.textbausteineToolStripMenuItem.Name = "textbausteineToolStripMenuItem";
            this.traversableItemExtender.SetTraverse(this.textbausteineToolStripMenuItem, true);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // removeFormattingtoolStripMenuItem
            // 
            resources.ApplyResources(this.removeFormattingtoolStripMenuItem, "removeFormattingtoolStripMenuItem");
            this.removeFormattingtoolStripMenuItem.Name = "removeFormattingtoolStripMenuItem";
            this.removeFormattingtoolStripMenuItem.Click += new System.EventHandler(this.removeFormattingtoolStripMenuItem_Click);
            // 
            // fontDialog
            // 
            this.fontDialog.AllowScriptChange = false;
            this.fontDialog.ShowEffects = false;
            // 
            // traversableItemExtender
            // 
            this.traversableItemExtender.ClickEventHandler = null;
            this.traversableItemExtender.Pfad = null;
            // 
            // xtraTabPageViewer
            // 
            this.xtraTabPageViewer.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPageViewer.ImageOptions.Image")));
            this.xtraTabPageViewer.Name = "xtraTabPageViewer";
            resources.ApplyResources(this.xtraTabPageViewer, "xtraTabPageViewer");
            // 
            // HtmlEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HtmlEditControl";
            this.Controls.SetChildIndex(this.xtraTabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPageDesigner.ResumeLayout(false);
            this.xtraTabPageDesigner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).EndInit();
            this.panelBrowser.ResumeLayout(false);
            this.xtraTabPageSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSource)).EndInit();
            this.panelSource.ResumeLayout(false);
            this.toolStripFormatting.ResumeLayout(false);
            this.toolStripFormatting.PerformLayout();
            this.contextMenuStripDesigner.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region IHTMLChangeSink Member

        #endregion
    }
}
