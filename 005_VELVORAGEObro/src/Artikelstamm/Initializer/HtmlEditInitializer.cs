/*
 * Keeps the controller's ArtikelText and the HTML editor's body in step. Editor changes write to
 * ArtikelText, a focus change loads the new article's text into the editor, and Saving copies the
 * body once more right before the save.
 */
using System;
using VELVORA.Core.Forms.Html;
using VELVORA.GEObüro.Artikelstamm.Data;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class HtmlEditInitializer
    {
        private readonly HtmlEditControl htmlEdit;
        private readonly ArtikelstammController controller;

        public HtmlEditInitializer(HtmlEditControl htmlEdit, ArtikelstammController controller)
        {
            this.controller = controller;
            this.htmlEdit = htmlEdit;

            controller.Saving += (sender, e) =>
            {
                // Copies the body at save time, independent of whether a change event was raised.
                controller.ArtikelText = htmlEdit.BodyHtml;
            };

            controller.FocusedArtikelChanged += (sender, e) =>
            {
                // Detaching while loading stops the assignment below from writing the freshly
                // loaded text straight back into ArtikelText.
                htmlEdit.BodyHtmlChanged -= HtmlEdit_BodyHtmlChanged;
                htmlEdit.BodyHtml = controller.ArtikelText;
                htmlEdit.BodyHtmlChanged += HtmlEdit_BodyHtmlChanged;
            };
            htmlEdit.BodyHtmlChanged += HtmlEdit_BodyHtmlChanged;
        }

        private void HtmlEdit_BodyHtmlChanged(object sender, EventArgs e)
        {
            controller.ArtikelText = htmlEdit.BodyHtml;
        }
    }
}
