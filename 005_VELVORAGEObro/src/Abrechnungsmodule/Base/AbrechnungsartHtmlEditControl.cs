/*
 * Extends the auto-completing HTML editor for Abrechnungsart templates. SetAbrechnungsart rebuilds
 * the suggestion list from the given type's properties plus fixed keywords. At run time the
 * constructor loads text blocks and, on the tab control's first focus, moves focus into the
 * browser.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Html;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class AbrechnungsartHtmlEditControl : AutoCompletingHtmlEditControl
    {
        readonly string[] AUTO_COMPLETE_DEFAULT_COMMANDS = new string[]
        {
            "IF", "ELSE", "ENDIF", "AND", "OR", "BLOCK", "BerechnungsZeilen",
            "FormatGanzzahl", "FormatTausenderTrennzeichen", "ISEINS",
            "LEER", "TEXT", "[", "]", "ABS", "AusgabeArt", "IsÖrf"
        };

        public AbrechnungsartHtmlEditControl()
        {
            InitializeComponent();
            if (!Designer.DesignMode)
            {
                InitTextbausteineMenuItem(Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "Textbau"));
                xtraTabControl.GotFocus += xtraTabControl_GotFocus;
            }
        }

        void xtraTabControl_GotFocus(object sender, EventArgs e)
        {
            // Unsubscribing first makes this run on the first focus only.
            xtraTabControl.GotFocus -= xtraTabControl_GotFocus;
            if (xtraTabControl.SelectedTabPage == xtraTabPageDesigner)
            {
                FocusBrowser();
            }
        }

        public void SetAbrechnungsart(Abrechnungsart abrechnungsArt)
        {
            // Clearing first keeps repeated calls from piling up old entries; duplicates between
            // the two sources are not removed.
            AutoCompleteValueList.Clear();
            AddKommandosFromProperties(abrechnungsArt);
            AutoCompleteValueList.AddRange(AUTO_COMPLETE_DEFAULT_COMMANDS);
            AutoCompleteValueList.Sort();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsartHtmlEditControl));
            ((System.ComponentModel.ISupportInitialize)(this.panelSource)).BeginInit();
            this.panelSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPageDesigner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).BeginInit();
            this.SuspendLayout();
            // 
            // htmlRichTextBox
            // 
            resources.ApplyResources(this.htmlRichTextBox, "htmlRichTextBox");
            // 
            // panelSource
            // 
            resources.ApplyResources(this.panelSource, "panelSource");
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            // 
            // xtraTabPageDesigner
            // 
            resources.ApplyResources(this.xtraTabPageDesigner, "xtraTabPageDesigner");
            // 
            // AbrechnungsartHtmlEditControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "AbrechnungsartHtmlEditControl";
            this.Controls.SetChildIndex(this.xtraTabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelSource)).EndInit();
            this.panelSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPageDesigner.ResumeLayout(false);
            this.xtraTabPageDesigner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelBrowser)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
