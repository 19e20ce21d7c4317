/*
 * Keeps the HTML edit control and its HtmlBodyController in step in both directions. A controller
 * change pushes the line item and the chosen body into the editor, and an editor change writes the
 * body back through the controller.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// HTML editor for the body that its controller names; edits are written back to the line item
    /// at once.
    /// </summary>
    public class HtmlBodyDesignerControl : XtraUserControl
    {
        private readonly AbrechnungsartHtmlEditControl htmlEditControl;
        /// <summary>
        /// Set while the editor is filled from the controller, so the change event that filling
        /// raises is not written back to the line item.
        /// </summary>
        private bool isUpdating;

        public HtmlBodyController Controller { get; } = new HtmlBodyController();

        public HtmlBodyDesignerControl()
        {
            htmlEditControl = new AbrechnungsartHtmlEditControl { Name = "htmlEditControl", Dock = DockStyle.Fill };
            Controls.Add(htmlEditControl);
            Controller.HtmlBodyChanged += Controller_HtmlBodyChanged;
            htmlEditControl.BodyHtmlChanged += htmlEditControl_BodyHtmlChanged;
        }

        private void Controller_HtmlBodyChanged(object sender, EventArgs e)
        {
            isUpdating = true;
            try
            {
                // Without a line item, the editor keeps its last line item, and HtmlBody gives an
                // empty body.
                if (Controller.Berechnung != null)
                    htmlEditControl.SetAbrechnungsart(Controller.Berechnung);
                htmlEditControl.BodyHtml = Controller.HtmlBody;
            }
            finally
            {
                // Cleared in finally, so an exception while filling does not leave later user
                // edits ignored.
                isUpdating = false;
            }
        }

        private void htmlEditControl_BodyHtmlChanged(object sender, EventArgs e)
        {
            if (!isUpdating)
                Controller.HtmlBody = htmlEditControl.BodyHtml;
        }

        public void FocusHtmlEditControlFormatBrowser()
        {
            htmlEditControl.FocusBrowser();
        }
    }
}
