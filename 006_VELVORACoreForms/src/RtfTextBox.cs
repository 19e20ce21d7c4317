/*
 * Wraps a rich text box with a formatting toolbar and an edit context menu into one user control
 * whose Text and EditValue carry RTF. The constructor cuts a bitmap strip into toolbar images and
 * builds one button per image. Button clicks dispatch on the button's ImageIndex to change the
 * font, style, colour, alignment, bullets or indent of the current selection. Entering the control
 * shows the toolbar and pushes the editor down by the toolbar's height, and leaving hides it and
 * restores the editor. Changes in the inner box are raised again both as this control's
 * TextChanged and as EditValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Ressource;
using MultiLang;

namespace VELVORA.Core.Forms
{
    public class RtfTextBox : XtraUserControl
    {
        private GBRichTextBox richTextBox1;
        private ToolBar toolBar1;
        private ImageList imageList;
        private ContextMenu contextMenu;
        private MenuItem menuItemCut;
        private MenuItem menuItemCopy;
        private MenuItem menuItemInsert;
        private MenuItem menuItemDelete;
        private MenuItem menuItem1;
        private MenuItem menuItemUndo;
        private MenuItem menuItem3;
        private MenuItem menuItemSelectAll;
        private MenuItem menuItemInsertAsText;
        private IContainer components = null;
        /// <summary>
        /// Null until it is set or first read; the getter then fixes it to true, so by default the
        /// toolbar shows on enter.
        /// </summary>
        private bool? showToolbarOnEnter = new bool?();

        /// <summary>Es steht immer das Feld Rtf drin</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            // An editor with no characters reports an empty string rather than the bare RTF header
            // that Rtf would still return, so callers can test for blank content with a plain
            // comparison.
            get
            {
                if (this.richTextBox1.Text == string.Empty)
                    return string.Empty;
                return this.richTextBox1.Rtf;
            }
            set
            {
                // Only strings that start with the RTF signature are parsed as RTF; anything else,
                // null included, is assigned to the plain Text property, e.g. "Hallo" shows
                // literally while "{\rtf1\ansi ...}" is rendered with its formatting.
                if (value != null && value.StartsWith("{\\rtf1"))
                    this.richTextBox1.Rtf = value;
                else
                    this.richTextBox1.Text = value;
            }
        }

        /// <summary>
        /// Unformatted content, unlike Text, which returns RTF.
        /// </summary>
        public string PlainText => this.richTextBox1.Text;

        public bool ShowToolbarOnEnter
        {
            get
            {
                this.showToolbarOnEnter = new bool?(this.showToolbarOnEnter.GetValueOrDefault(true));
                return this.showToolbarOnEnter.Value;
            }
            set => this.showToolbarOnEnter = new bool?(value);
        }

        /// <summary>
        /// Raised from the inner box's TextChanged, alongside this control's own TextChanged.
        /// </summary>
        public event EventHandler EditValueChanged;

        /// <summary>
        /// Same value as Text, so it reads as RTF (or empty) and accepts RTF or plain text on
        /// write.
        /// </summary>
        public string EditValue
        {
            get => this.Text;
            set => this.Text = value;
        }

        public RtfTextBox()
        {
            this.InitializeComponent();
            // The strip is read from the manifest resources of the assembly that holds Icons32;
            // AddStrip splits it into images of the image list's size, and that count decides how
            // many buttons are created.
            Bitmap bmp = new Bitmap(System.Reflection.Assembly.GetAssembly(typeof(Icons32)).GetManifestResourceStream("VELVORA.Ressource.RtfTextBox.bmp"));
            this.imageList.Images.AddStrip(bmp);
            // Runs after InitializeComponent, so it replaces the Transparent value assigned there.
            this.imageList.TransparentColor = Color.FromArgb(192, 192, 192);
            // Tooltips are matched to images by position, so the strip must hold at most twelve
            // images.
            string[] toolTipTexts = new string[12]
            {
        ml.ml_string(895, "Schriftart"),
        ml.ml_string(898, "Fett"),
        ml.ml_string(905, "Kursiv"),
        ml.ml_string(906, "Unterstrichen"),
        ml.ml_string(907, "Schriftfarbe"),
        ml.ml_string(908, "Linksbündig"),
        ml.ml_string(909, "Zentriert"),
        ml.ml_string(910, "Rechtsbündig"),
        ml.ml_string(911, "Aufzählungszeichen"),
        ml.ml_string(913, "Einzug verkleinern"),
        ml.ml_string(914, "Einzug vergrößern"),
        "Durchgestrichen"
            };
            var toolBarButtonList = new System.Collections.Generic.List<ToolBarButton>();
            for (int index = 0; index < this.imageList.Images.Count; ++index)
            {
                ToolBarButton toolBarButton = new ToolBarButton();
                toolBarButton.ToolTipText = toolTipTexts[index];
                toolBarButton.ImageIndex = index;
                // The strikeout button, image 11, goes into list slot 4, right after underline;
                // its ImageIndex stays 11, so the click switch still recognises it. This needs at
                // least four buttons already in the list.
                if (index == 11)
                    toolBarButtonList.Insert(4, toolBarButton);
                else
                    toolBarButtonList.Add(toolBarButton);
            }
            this.toolBar1.Buttons.AddRange(toolBarButtonList.ToArray());
            this.richTextBox1.TextChanged += new EventHandler(this.RichTextBox1_TextChanged);
        }

        public bool ForwardPaste { get; set; }

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed between
        /// the check and the call cannot lead to a null invocation.
        /// </summary>
        private void RichTextBox1_TextChanged(object sender, EventArgs e)
        {
            EventHandler editValueChanged = this.EditValueChanged;
            if (editValueChanged == null)
                return;
            editValueChanged(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: sizes and texts come from the resource manager, and each menu
        /// item's Index matches its position in the AddRange array.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RtfTextBox));
            this.richTextBox1 = new GBRichTextBox();
            this.contextMenu = new ContextMenu();
            this.menuItemUndo = new MenuItem();
            this.menuItem1 = new MenuItem();
            this.menuItemCut = new MenuItem();
            this.menuItemCopy = new MenuItem();
            this.menuItemInsert = new MenuItem();
            this.menuItemInsertAsText = new MenuItem();
            this.menuItemDelete = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.menuItemSelectAll = new MenuItem();
            this.toolBar1 = new ToolBar();
            this.imageList = new ImageList(this.components);
            this.SuspendLayout();
            componentResourceManager.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.BorderStyle = BorderStyle.None;
            this.richTextBox1.ContextMenu = this.contextMenu;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.LinkClicked += new LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            this.richTextBox1.TextChanged += new EventHandler(this.richTextBox1_TextChanged);
            this.contextMenu.MenuItems.AddRange(new MenuItem[9]{ 
        this.menuItemUndo, 
        this.menuItem1, 
        this.menuItemCut, 
        this.menuItemCopy, 
        this.menuItemInsert, 
        this.menuItemInsertAsText, 
        this.menuItemDelete, 
        this.menuItem3, 
        this.menuItemSelectAll 
      });
            this.contextMenu.Popup += new EventHandler(this.contextMenu_Popup);
            this.menuItemUndo.Index = 0;
            componentResourceManager.ApplyResources(this.menuItemUndo, "menuItemUndo");
            this.menuItemUndo.Click += new EventHandler(this.menuItemUndo_Click);
            this.menuItem1.Index = 1;
            componentResourceManager.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItemCut.Index = 2;
            componentResourceManager.ApplyResources(this.menuItemCut, "menuItemCut");
            this.menuItemCut.Click += new EventHandler(this.menuItemCut_Click);
            this.menuItemCopy.Index = 3;
            componentResourceManager.ApplyResources(this.menuItemCopy, "menuItemCopy");
            this.menuItemCopy.Click += new EventHandler(this.menuItemCopy_Click);
            this.menuItemInsert.Index = 4;
            componentResourceManager.ApplyResources(this.menuItemInsert, "menuItemInsert");
            this.menuItemInsert.Click += new EventHandler(this.menuItemInsert_Click);
            this.menuItemInsertAsText.Index = 5;
            componentResourceManager.ApplyResources(this.menuItemInsertAsText, "menuItemInsertAsText");
            this.menuItemInsertAsText.Click += new EventHandler(this.menuItemInsertAsText_Click);
            this.menuItemDelete.Index = 6;
            componentResourceManager.ApplyResources(this.menuItemDelete, "menuItemDelete");
            this.menuItemDelete.Click += new EventHandler(this.menuItemDelete_Click);
            this.menuItem3.Index = 7;
            componentResourceManager.ApplyResources(this.menuItem3, "menuItem3");
            this.menuItemSelectAll.Index = 8;
            componentResourceManager.ApplyResources(this.menuItemSelectAll, "menuItemSelectAll");
            this.menuItemSelectAll.Click += new EventHandler(this.menuItemSelectAll_Click);
            componentResourceManager.ApplyResources(this.toolBar1, "toolBar1");
            this.toolBar1.ImageList = this.imageList;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            this.imageList.ColorDepth = ColorDepth.Depth8Bit;
            componentResourceManager.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = Color.Transparent;
            componentResourceManager.ApplyResources(this, "$this");
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.toolBar1);
            this.Name = nameof(RtfTextBox);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the toolbar, then moves the editor down and shortens it by the toolbar's height so
        /// the two do not overlap; OnLeave undoes exactly these steps, and the two must stay mirror
        /// images for the editor to return to its original bounds.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (this.ShowToolbarOnEnter)
            {
                this.AutoScrollMinSize = new Size(260, 40);
                this.toolBar1.Visible = true;
                this.richTextBox1.Top += this.toolBar1.Height;
                this.richTextBox1.Height -= this.toolBar1.Height;
            }
            base.OnEnter(e);
            // Focus goes to the inner editor so typing can start right after the control is
            // entered.
            this.richTextBox1.Focus();
        }

        protected override void OnLeave(EventArgs e)
        {
            if (this.ShowToolbarOnEnter)
            {
                this.AutoScrollMinSize = new Size(100, 40);
                this.toolBar1.Visible = false;
                this.richTextBox1.Top -= this.toolBar1.Height;
                this.richTextBox1.Height += this.toolBar1.Height;
            }
            base.OnLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The inner box has no border, so a one-pixel frame is drawn around its bounds grown
            // by one pixel on each side, e.g. bounds (0,28,200,100) give a frame at
            // (-1,27,202,102).
            Rectangle rect = Rectangle.Inflate(this.richTextBox1.Bounds, 1, 1);
            using (Pen pen = new Pen(SystemColors.ActiveCaption, 1f))
                e.Graphics.DrawRectangle(pen, rect);
        }

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Dispatches on ImageIndex, not button position, because the strikeout button is out
            // of image order.
            switch (e.Button.ImageIndex)
            {
                case 0:
                    this.ChangeSelectionFont();
                    break;
                case 1:
                    this.ToggleFontStyle(FontStyle.Bold);
                    break;
                case 2:
                    this.ToggleFontStyle(FontStyle.Italic);
                    break;
                case 3:
                    this.ToggleFontStyle(FontStyle.Underline);
                    break;
                case 4:
                    this.ChangeSelectionColor();
                    break;
                case 5:
                    this.richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
                    break;
                case 6:
                    this.richTextBox1.SelectionAlignment = HorizontalAlignment.Center;
                    break;
                case 7:
                    this.richTextBox1.SelectionAlignment = HorizontalAlignment.Right;
                    break;
                case 8:
                    this.richTextBox1.SelectionBullet = !this.richTextBox1.SelectionBullet;
                    break;
                case 9:
                    // Indent steps by 20 pixels and is clamped at zero on the way down, e.g. 30
                    // becomes 10, then 10 becomes 0, then it stays 0.
                    if (this.richTextBox1.SelectionIndent >= 20)
                    {
                        this.richTextBox1.SelectionIndent -= 20;
                        break;
                    }
                    this.richTextBox1.SelectionIndent = 0;
                    break;
                case 10:
                    // No upper limit is applied when increasing.
                    this.richTextBox1.SelectionIndent += 20;
                    break;
                case 11:
                    this.ToggleFontStyle(FontStyle.Strikeout);
                    break;
            }
        }

        private void ToggleFontStyle(FontStyle style)
        {
            // SelectionFont is null when the selection spans several fonts; the toggle then does
            // nothing.
            if (this.richTextBox1.SelectionFont == null)
                return;
            Font selectionFont = this.richTextBox1.SelectionFont;
            // XOR flips only the requested flag and keeps the others, e.g. Bold|Italic ^ Bold
            // gives Italic, and Italic ^ Bold gives Bold|Italic.
            this.richTextBox1.SelectionFont = new Font(selectionFont.FontFamily, selectionFont.Size, selectionFont.Style ^ style);
        }

        public void ChangeSelectionColor()
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = this.richTextBox1.SelectionColor;
            // The colour is assigned only when the dialog returns OK and the choice differs from
            // the current colour.
            if (colorDialog.ShowDialog() != DialogResult.OK || !(colorDialog.Color != this.richTextBox1.SelectionColor))
                return;
            this.richTextBox1.SelectionColor = colorDialog.Color;
        }

        public void ChangeSelectionFont()
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.ShowColor = true;
            fontDialog.Font = this.richTextBox1.SelectionFont;
            fontDialog.Color = this.richTextBox1.SelectionColor;
            // Any result other than Cancel applies both the font and the colour from the dialog.
            if (fontDialog.ShowDialog() == DialogResult.Cancel)
                return;
            this.richTextBox1.SelectionFont = fontDialog.Font;
            this.richTextBox1.SelectionColor = fontDialog.Color;
        }

        /// <summary>
        /// Appends the given text to the existing text in the RtfTextBox
        /// </summary>
        /// <param name="text"></param>
        public void AppendText(string text)
        {
            this.richTextBox1.AppendText(text);
            // Raises this control's TextChanged directly after appending.
            this.OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Pastes the current contents od the system's clipboard
        /// </summary>
        public void Paste() => this.richTextBox1.Paste();

        /// <summary>
        /// Allows the associated Explorer interface to assign a custom context menu.
        /// </summary>
        public ContextMenu GetContextMenu() => this.richTextBox1.ContextMenu;

        private void richTextBox1_TextChanged(object sender, EventArgs e) => this.OnTextChanged(e);

        private void menuItemCut_Click(object sender, EventArgs e) => this.richTextBox1.Cut();

        private void menuItemCopy_Click(object sender, EventArgs e) => this.richTextBox1.Copy();

        private void menuItemInsert_Click(object sender, EventArgs e) => this.richTextBox1.Paste();

        /// <summary>
        /// Pastes the clipboard in plain text format, dropping any RTF formatting.
        /// </summary>
        private void menuItemInsertAsText_Click(object sender, EventArgs e) => this.richTextBox1.Paste(DataFormats.GetFormat(DataFormats.Text));

        /// <summary>
        /// Sends a Delete keystroke to the focused control, so deletion follows the box's normal
        /// key handling.
        /// </summary>
        private void menuItemDelete_Click(object sender, EventArgs e) => SendKeys.SendWait("{DEL}");

        private void menuItemUndo_Click(object sender, EventArgs e) => this.richTextBox1.Undo();

        private void menuItemSelectAll_Click(object sender, EventArgs e) => this.richTextBox1.SelectAll();

        private void contextMenu_Popup(object sender, EventArgs e)
        {
            // Cut, copy and delete depend only on whether any text is selected.
            this.menuItemCopy.Enabled = this.richTextBox1.SelectedText.Length > 0;
            this.menuItemCut.Enabled = this.menuItemCopy.Enabled;
            this.menuItemDelete.Enabled = this.menuItemCopy.Enabled;
            this.menuItemUndo.Enabled = this.richTextBox1.CanUndo;
            // Select all is disabled once the whole text is selected, including an empty box where
            // both strings are empty.
            this.menuItemSelectAll.Enabled = this.richTextBox1.SelectedText != this.richTextBox1.Text;
            // Paste is enabled whenever the clipboard holds any data object, whatever its format.
            this.menuItemInsert.Enabled = Clipboard.GetDataObject() != null;
        }

        private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Only links that IsWebLink accepts are passed to Process.Start; any other clicked
            // link is ignored.
            if (!IsWebLink(e.LinkText))
                return;
            System.Diagnostics.Process.Start(e.LinkText);
        }

        private static bool IsWebLink(string linkText)
        {
            Uri uri;
            if (string.IsNullOrEmpty(linkText) || !Uri.TryCreate(linkText, UriKind.Absolute, out uri))
                return false;
            return uri.Scheme == Uri.UriSchemeHttp
                || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFtp
                || uri.Scheme == Uri.UriSchemeMailto;
        }
    }
}
