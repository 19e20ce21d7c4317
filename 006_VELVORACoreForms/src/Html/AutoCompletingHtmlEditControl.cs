/*
 * Extends the HTML editor with a popup list of completion words that sits over the embedded
 * browser at the text caret. Pressing Ctrl+Alt+OemOpenBrackets in the browser shows the list if it
 * has entries. Tab, Enter, Space, a click or a typed non-word character then pastes the selected
 * entry through Paste and hides the list, while Escape hides it without inserting. The word list
 * is the same List instance bound as the list box data source, so callers fill it through
 * AutoCompleteValueList or AddKommandosFromProperties before it is shown.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using mshtml;

namespace VELVORA.Core.Forms.Html;

public class AutoCompletingHtmlEditControl : HtmlEditControl
{
    private const int ESCAPE_KEY_CODE = 27;

    private DevExpress.XtraEditors.ListBoxControl autoCompleteListBoxControl;

    /// <summary>
    /// Matches a single letter, digit or underscore; such keys are left to the list box's
    /// incremental search instead of ending completion.
    /// </summary>
    private readonly Regex VALID_FILTER_KEY = new Regex(@"\w", RegexOptions.Compiled);

    /// <summary>
    /// Bound directly as the list box DataSource, and ShowAutoCompleteControl counts this list to
    /// decide whether to show anything.
    /// </summary>
    private List<string> valueList = new List<string>();

    public List<string> AutoCompleteValueList
    {
        get { return valueList; }
    }

    public AutoCompletingHtmlEditControl()
    {
        this.InitializeComponent();
        // In the designer no browser keys are hooked and the popup is not added to the browser.
        if (!Designer.DesignMode)
        {
            this.browser.PreviewKeyDown += browser_PreviewKeyDown;

            // The list box is parented to the browser so the caret offsets from
            // GetTextCursorPosition can be used directly as its Location.
            this.browser.Controls.Add(this.autoCompleteListBoxControl);
            this.autoCompleteListBoxControl.DataSource = this.AutoCompleteValueList;
        }
    }

    private void InsertSelectedItem()
    {
        // When nothing string-valued is selected, nothing is pasted, but the list is still hidden
        // and focus returns to the document.
        if (this.autoCompleteListBoxControl.SelectedValue is string)
        {
            this.autoCompleteListBoxControl.SetSelected(this.autoCompleteListBoxControl.SelectedIndex, true);
            this.Paste((string)this.autoCompleteListBoxControl.SelectedValue);
        }
        HideAutoCompleteControl(true);
    }

    private Point GetTextCursorPosition()
    {
        // The popup position is the left and top offsets of the current selection range in the
        // document.
        IHTMLTextRangeMetrics range = (IHTMLTextRangeMetrics)((IHTMLDocument2)this.doc).selection.createRange();
        return new Point(range.offsetLeft, range.offsetTop);
    }

    /// <summary>
    /// Adds each public property name of the object's runtime type, skipping a property only when
    /// the first BrowsableAttribute found on it says false. For example, a property marked
    /// [Browsable(false)] is left out and an unmarked one is added. Names are not de-duplicated, so
    /// calling this twice lists them twice.
    /// </summary>
    public void AddKommandosFromProperties(object o)
    {
        foreach (PropertyInfo pInfo in o.GetType().GetProperties())
        {
            var shouldAddProperty = true;
            foreach (var objAttr in pInfo.GetCustomAttributes(false))
            {
                if (objAttr is BrowsableAttribute attr)
                {
                    shouldAddProperty = attr.Browsable;
                    break;
                }
            }
            if (shouldAddProperty)
            {
                AutoCompleteValueList.Add(pInfo.Name);
            }
        }
    }

    #region Initialize

    private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoCompletingHtmlEditControl));
            this.autoCompleteListBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelSource)).BeginInit();
            this.panelSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPageDesigner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).BeginInit();
            this.panelBrowser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoCompleteListBoxControl)).BeginInit();
            this.SuspendLayout();
			resources.ApplyResources(this.htmlRichTextBox, "htmlRichTextBox");
			resources.ApplyResources(this.panelSource, "panelSource");
			resources.ApplyResources(this.browser, "browser");
			this.browser.IsWebBrowserContextMenuEnabled = false;
			this.browser.Name = "browser";
			this.xtraTabControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			resources.ApplyResources(this.xtraTabPageDesigner, "xtraTabPageDesigner");
			this.autoCompleteListBoxControl.IncrementalSearch = true;
			resources.ApplyResources(this.autoCompleteListBoxControl, "autoCompleteListBoxControl");
			this.autoCompleteListBoxControl.Name = "autoCompleteListBoxControl";
			this.autoCompleteListBoxControl.Click += new System.EventHandler(this.autoCompletelistBoxControl_Click);
			this.autoCompleteListBoxControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.autoCompletelistBoxControl_KeyPress);
			this.autoCompleteListBoxControl.Leave += new System.EventHandler(this.autoCompleteListBoxControl_Leave);
			this.autoCompleteListBoxControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.autoCompletelistBoxControl_PreviewKeyDown);
			resources.ApplyResources(this, "$this");
			this.Name = "AutoCompletingHtmlEditControl";
			this.Controls.SetChildIndex(this.xtraTabControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.panelSource)).EndInit();
			this.panelSource.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.xtraTabPageDesigner.ResumeLayout(false);
			this.xtraTabPageDesigner.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).EndInit();
			this.panelBrowser.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.autoCompleteListBoxControl)).EndInit();
			this.ResumeLayout(false);

    }
    #endregion

    #region EventHandling

    void browser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        // No popup is shown while IsUpdating is true.
        if(IsBackslash(e) && !IsUpdating)
        {
            ShowAutoCompleteControl();
        }
    }

    private bool IsBackslash(PreviewKeyDownEventArgs e)
    {
        return e.KeyCode == Keys.OemOpenBrackets && e.Alt && e.Control;
    }

    private void ShowAutoCompleteControl()
    {
        // An empty word list means the popup never appears.
        if (((IList)this.autoCompleteListBoxControl.DataSource).Count > 0)
        {
            this.autoCompleteListBoxControl.Location = GetTextCursorPosition();
            this.autoCompleteListBoxControl.Visible = true;
            this.autoCompleteListBoxControl.Focus();
        }
    }

    private void HideAutoCompleteControl(bool focusDocument)
    {
        if (focusDocument)
        {
            // Focusing the body returns keyboard input to the editable document after a choice or
            // Escape.
            this.browser.Document.Body.Focus();
        }
        this.autoCompleteListBoxControl.Visible = false;

        //Reset incremental search
        this.autoCompleteListBoxControl.IncrementalSearch = false;
        this.autoCompleteListBoxControl.IncrementalSearch = true;
    }

    void autoCompletelistBoxControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        switch (e.KeyData)
        {
            case Keys.Escape:
                HideAutoCompleteControl(true);
                break;
            case Keys.Tab:
            case Keys.Enter:
            case Keys.Space:
                InsertSelectedItem();
                break;
        }

        // Space inserts the entry and then types the space itself, so it finishes the word like
        // normal typing.
        if (e.KeyData == Keys.Space)
        {
            this.Paste(" ");
        }
    }

    private void autoCompletelistBoxControl_KeyPress(object sender, KeyPressEventArgs e)
    {
        var keyValue = e.KeyChar;
        var keyString = keyValue.ToString();

        // Backspace and Escape are left to the list box; Escape is already handled in
        // PreviewKeyDown.
        if (keyString == "\b" || keyValue == ESCAPE_KEY_CODE)
        {
            return;
        }


        // Whitespace and word characters fall through to incremental search. Any other printable
        // character, e.g. '.', inserts the selection and then types '.' after it. A typed
        // backslash reopens the list for the next word.
        if (keyString.Trim() != string.Empty && !VALID_FILTER_KEY.IsMatch(keyString))
        {
            InsertSelectedItem();
            this.Paste(keyString);

            if (e.KeyChar == '\\')
            {
                ShowAutoCompleteControl();
            }
        }
    }

    private void autoCompletelistBoxControl_Click(object sender, EventArgs e)
    {
        InsertSelectedItem();
    }

    private void autoCompleteListBoxControl_Leave(object sender, EventArgs e)
    {
        // The list is hidden only when the mouse pointer is outside its bounds, so losing focus
        // with the pointer over the list keeps it open. The document is not refocused here.
        var point = this.autoCompleteListBoxControl.PointToClient(Cursor.Position);
        if (point.X < 0 || point.Y < 0 || point.X > this.autoCompleteListBoxControl.Width ||
            point.Y > this.autoCompleteListBoxControl.Height)
        {
            HideAutoCompleteControl(false);
        }
    }

    #endregion

}
