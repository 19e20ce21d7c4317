/*
 * Hosts a WebBrowser inside a single-tab DevExpress tab control and exposes the body's inner HTML
 * as the BodyHtml property. Until the control is loaded, BodyHtml lives in a field. Loading
 * happens when the owning form is shown, or at once if the form has no IsShown property or reports
 * true. The first Paint after loading pushes the stored HTML into the browser, creating an empty
 * document with the registered stylesheets if needed. After that, reads and writes go to the live
 * document body. Clicks, mouse-ups and arrow keys in the body report the selection through
 * RaiseSelectionChanged, and F1 is forwarded to the parent.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using mshtml;

namespace VELVORA.Core.Forms.Html;

public class HtmlControl : XtraUserControl, INotifyPropertyChanged
{
    private const int WM_KEYDOWN = 0x100;
    /// <summary>
    /// Live DOM of the browser's current document; it is only usable once a document exists.
    /// </summary>
    protected IHTMLDocument2 doc => (IHTMLDocument2)browser.Document.DomDocument;
        
    public event PropertyChangedEventHandler PropertyChanged;
    public event EventHandler BodyHtmlChanged;
    protected List<string> stylesheets = new List<string>();
    /// <summary>
    /// Set by SetLoaded and OnFormLoad; it switches BodyHtml from the stored field to the live
    /// document.
    /// </summary>
    private bool loaded;
    /// <summary>
    /// Snapshot of BodyHtml taken on Enter and after each set. Leave compares against it so
    /// BodyHtmlChanged fires only for edits made while focused.
    /// </summary>
    private string htmlCache;

    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.WebBrowser browser;
    protected DevExpress.XtraTab.XtraTabControl xtraTabControl;
    protected DevExpress.XtraTab.XtraTabPage xtraTabPageDesigner;
    protected DevExpress.XtraEditors.PanelControl panelBrowser;

    [DefaultValue("")]
    public string BodyHtml
    {
        get
        {
            // Before loading, or in the designer, the stored field is returned because the browser
            // may have no body yet.
            if(this.loaded && !Designer.DesignMode)
            {
                return GetBodyHtml();
            }
            return this.bodyHtml;
        }
        set
        {
            // An unchanged value before loading is a no-op. Once loaded, the check below compares
            // against the live body, so a value equal to the stored field is still applied if the
            // user edited the document.
            if((!this.loaded || Designer.DesignMode) && string.Equals(this.bodyHtml, value, StringComparison.Ordinal))
            {
                return;
            }

            if(value != this.BodyHtml)
            {
                this.bodyHtml = value;
                this.RaisePropertyChanged(ph => ph.BodyHtml);
                if(!Designer.DesignMode)
                {
                    if(this.loaded)
                    {
                        SetBodyHtml();
                    }
                    // The cache is refreshed after the write so the following Leave does not raise
                    // a second change event.
                    htmlCache = BodyHtml;
                    Refresh();
                    this.PropertyChanged.Raise(() => this.BodyHtml);
                    OnBodyHtmlChanged();
                }
            }
        }
    }

    protected string GetBodyHtml()
    {
        // Returns empty rather than null while no document or body exists.
        if(browser == null || browser.Document == null || browser.Document.Body == null)
        {
            return string.Empty;
        }
        return browser.Document.Body.InnerHtml;
    }

    protected void SetBodyHtml()
    {
        // Returns early during or after disposal so the browser is not touched.
        if (IsDisposed)
        {
            return;
        }

        if (Disposing)
        {
            return;
        }

        // By operator precedence this reads Document == null || (Body == null && bodyHtml !=
        // null), so a missing body rebuilds the document only when there is HTML to put in.
        if (browser.Document == null || browser.Document.Body == null && bodyHtml != null)
        {
            CreateDocument();
        }
        if(browser.Document.Body != null)
        {
            // The body is written only when its text differs from the stored HTML.
            if (browser.Document.Body.InnerHtml != bodyHtml)
            {
                browser.Document.Body.InnerHtml = bodyHtml;
            }
            RegisterBodyEventsInternal(browser.Document.Body);
        }
    }

    string bodyHtml = string.Empty;
    public HtmlControl()
    {
        InitializeComponent();
        // Load and focus handlers are not attached in the designer, so there BodyHtml always stays
        // in the field.
        if (!Designer.DesignMode)
        {
            Paint += HtmlControl_Paint;
            Enter += PanelBrowser_Enter;
            panelBrowser.Enter += PanelBrowser_Enter;
            Leave += HtmlControl_Leave;
            panelBrowser.Leave += HtmlControl_Leave;
            Load += HtmlControl_Load;
        }
    }

    private void PanelBrowser_Enter(object sender, EventArgs e)
    {
        htmlCache = BodyHtml;
    }

    private void HtmlControl_Load(object sender, EventArgs e)
    {
        var f = this.FindForm();

        // IsShown is read by reflection because the form type may not define it. A form without
        // it, or no form at all, counts as already shown.
        var isShownProperty = f?.GetType().GetProperty("IsShown");
        var isShownValue = (bool?)isShownProperty?.GetValue(f, null);

        if (isShownValue ?? true)
        {
            // The form is already shown, sync state immediately
            SetLoaded();
        }
        else
        {
            // Otherwise loading waits for the form's Shown event.
            f.Shown += (_, __) => SetLoaded();
        }
    }

    private void SetLoaded()
    {
        loaded = true;
        // Refresh repaints, which lets HtmlControl_Paint push the HTML now that loaded is true.
        Refresh();
    }

    private void HtmlControl_Leave(object sender, EventArgs e)
    {
        // For example, typing in the editor and then tabbing away raises BodyHtmlChanged once,
        // because the body no longer matches the snapshot taken on Enter.
        if (htmlCache != BodyHtml)
        {
            OnBodyHtmlChanged();
        }
    }

    private void HtmlControl_Paint(object sender, PaintEventArgs e)
    {
        if (!DesignMode && loaded)
        {
            // Unsubscribed on the first paint after loading so the HTML is pushed and OnFormLoad
            // called only once.
            Paint -= HtmlControl_Paint;
            if (IsDisposed)
            {
                return;
            }
            SetBodyHtml();
            OnFormLoad();
        }
    }

    protected virtual void OnFormLoad()
    {
        loaded = true;
    }

    protected virtual void OnBodyHtmlChanged()
    {
        if (BodyHtmlChanged != null)
        {
            BodyHtmlChanged(this, EventArgs.Empty);
        }
    }

    private void AddNewStylesheetFile(string cssFile)
    {
        var head = browser.Document.GetElementsByTagName("head")[0];
        var s = browser.Document.CreateElement("link");
        var cssFileName = Path.GetFileNameWithoutExtension(new FileInfo(cssFile).FullName);
        s.SetAttribute("id", cssFileName);
        s.SetAttribute("rel", "stylesheet");
        s.SetAttribute("type", "text/css");

        var cssFileLink = GetCssFileLink(cssFile);
        s.SetAttribute("href", cssFileLink);
        head.AppendChild(s);
    }

    private string GetCssFileLink(string cssFile)
    {
        var url = RemoveBackSlashFromStart(cssFile).Replace(@"\", @"/");
        return "file:///" + url;
    }

    private string RemoveBackSlashFromStart(string cssFile)
    {
        if (cssFile.StartsWith(@"\\"))
        {
            cssFile = cssFile.Substring(2);
        }
        return cssFile;
    }

    private void AddNewStylesheetFiles()
    {
        foreach (var s in stylesheets)
        {
            AddNewStylesheetFile(s);
        }
    }

    public void AddNewStylesheet(string cssFile)
    {
        if (IsDisposed)
        {
            return;
        }

        if (Disposing)
        {
            return;
        }

        // Null or empty paths throw; a path that is already registered is ignored.
        if (string.IsNullOrEmpty(cssFile))
        {
            throw new ArgumentException();
        }
        if (!stylesheets.Contains(cssFile))
        {
            stylesheets.Add(cssFile);
            // Before loading, the path is only recorded, and CreateDocument links every recorded
            // file later. With no body yet, the document is rebuilt, which also links this new
            // file.
            if (loaded)
            {
                if (browser.Document.Body == null)
                {
                    CreateDocument();
                }
                else
                {
                    AddNewStylesheetFile(cssFile);
                }
            }
        }
    }

    public void OpenDocument(string file)
    {
        browser.Navigate("File:" + file);

    }
    public void SaveDocumentAs(string filename)
    {
        // Writes DocumentText in the document's own encoding, replacing any existing file.
        var encoding = Encoding.GetEncoding(browser.Document.Encoding);
        using (var writer = new StreamWriter(filename, false, encoding))
        {
            writer.Write(browser.DocumentText);
        }
    }
    protected virtual void UpdateDocumentDesignMode()
    {
    }

    protected virtual void CreateDocument()
    {
        if (IsDisposed)
        {
            return;
        }

        if (Disposing)
        {
            return;
        }

        // Replaces the whole document with an empty skeleton. The DOM is built asynchronously, so
        // window messages are pumped until a body exists.
        browser.DocumentText =
"<HTML><HEAD></HEAD><BODY></BODY></HTML>";
        while (browser?.Document.Body == null)
            Application.DoEvents();
        // Subclasses hook in here. The wait repeats so stylesheets are linked only once a body
        // exists again.
        UpdateDocumentDesignMode();
        while (browser?.Document.Body == null)
            Application.DoEvents();
        AddNewStylesheetFiles();
    }

    private void RegisterBodyEventsInternal(HtmlElement bodyElement)
    {
        // Removing before adding keeps a single subscription per handler, however often
        // SetBodyHtml runs.
        bodyElement.Click -= bodyElement_Click;
        bodyElement.KeyUp -= bodyElement_KeyUp;

        bodyElement.DoubleClick -= bodyElement_DoubleClick;
        bodyElement.MouseUp -= BodyElement_MouseUp;

        bodyElement.Click += bodyElement_Click;
        bodyElement.KeyUp += bodyElement_KeyUp;
        bodyElement.DoubleClick += bodyElement_DoubleClick;
        bodyElement.MouseUp += BodyElement_MouseUp;
    }

    private void BodyElement_MouseUp(object sender, HtmlElementEventArgs e)
    {
        ResetSelection();
    }

    private void bodyElement_DoubleClick(object sender, HtmlElementEventArgs e)
    {
        ResetSelection();
    }

    private void bodyElement_Click(object sender, HtmlElementEventArgs e)
    {
        ResetSelection();
    }

    private void ResetSelection()
    {
        var args = this.GetSelectedRange();
        RaiseSelectionChanged(args);
    }

    private void bodyElement_KeyUp(object sender, HtmlElementEventArgs e)
    {
        // Arrow keys (0x25 to 0x28) report the new caret selection, and 0x70 (F1) requests help;
        // other keys do nothing here.
        if (e.KeyPressedCode == 0x25 || e.KeyPressedCode == 0x27 || e.KeyPressedCode == 0x28 || e.KeyPressedCode == 0x26)
        {
            var args = GetSelectedRange();
            RaiseSelectionChanged(args);
        }
        else if (e.KeyPressedCode == 0x70)
        {
            CallForHelp();
        }
    }

    /// <summary>
    /// No-op by default; subclasses receive the selection after clicks, mouse-ups and arrow keys.
    /// </summary>
    protected virtual void RaiseSelectionChanged(HtmlRange selection)
    {

    }

    protected override bool ProcessKeyPreview(ref Message m)
    {
        if (m.Msg == WM_KEYDOWN)
        {
            // F1 reaching the control is consumed and re-sent through CallForHelp instead of going
            // to the browser.
            if (m.WParam.ToInt32() == 0x70)
            {
                CallForHelp();
                return true;
            }
        }
        return base.ProcessKeyPreview(ref m);
    }

    private void CallForHelp()
    {
        // Focus moves to the parent first so the synthesized F1 is delivered there rather than
        // back into this control's key preview.
        this.Parent.Focus();
        SendKeys.Send("{F1}");
    }

    private HtmlRange GetSelectedRange()
    {
        return HtmlRange.FromDocumentSelection(doc);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlControl));
        this.browser = new System.Windows.Forms.WebBrowser();
        this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
        this.xtraTabPageDesigner = new DevExpress.XtraTab.XtraTabPage();
        this.panelBrowser = new DevExpress.XtraEditors.PanelControl();
        ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
        this.xtraTabControl.SuspendLayout();
        this.xtraTabPageDesigner.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).BeginInit();
        this.panelBrowser.SuspendLayout();
        this.SuspendLayout();
        resources.ApplyResources(this.browser, "browser");
        this.browser.IsWebBrowserContextMenuEnabled = false;
        this.browser.Name = "browser";
        resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
        this.xtraTabControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
        this.xtraTabControl.Name = "xtraTabControl";
        this.xtraTabControl.SelectedTabPage = this.xtraTabPageDesigner;
        this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.xtraTabPageDesigner});
        this.xtraTabPageDesigner.Controls.Add(this.panelBrowser);
        resources.ApplyResources(this.xtraTabPageDesigner, "xtraTabPageDesigner");
        this.xtraTabPageDesigner.Name = "xtraTabPageDesigner";
        this.panelBrowser.Controls.Add(this.browser);
        resources.ApplyResources(this.panelBrowser, "panelBrowser");
        this.panelBrowser.Name = "panelBrowser";
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.xtraTabControl);
        this.Name = "HtmlControl";
        ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
        this.xtraTabControl.ResumeLayout(false);
        this.xtraTabPageDesigner.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).EndInit();
        this.panelBrowser.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
