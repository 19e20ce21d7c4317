/*
 * Hooks a menu item that, on every click, loads the CSS layout, lets the user edit it in a modal
 * dialog, saves it and then raises LayoutSaved. The two CSS paths are built once, under the HTML
 * folder of the configured base path. EditCssLayout is handed to CssLayoutManager as its edit
 * callback. Save and the event run only when EditLayout returns true.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class CssLayoutBearbeitenInitializer
    {
        /// <summary>
        /// Raised only after Save has returned, never when editing did not succeed.
        /// </summary>
        public event Action LayoutSaved;

        public CssLayoutBearbeitenInitializer(ToolStripMenuItem toolStripItem, IUserCommunicator userCommunicator)
        {
            var pfadCssDatei = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, @"HTML\rech_kunden.css");
            var pfad = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, @"HTML\layout.css");
            var cssLayoutManager = new CssLayoutManager(EditCssLayout, userCommunicator, pfadCssDatei, pfad);
            toolStripItem.Click += (_, __) =>
            {
                cssLayoutManager.Load();
                if (cssLayoutManager.EditLayout())
                {
                    cssLayoutManager.Save();
                    LayoutSaved?.Invoke();
                }
            };
        }

        private CssLayout EditCssLayout(CssLayout cssLayout, CssLayout defaultLayout)
        {
            using (var form = new CssLayoutForm())
            {
                form.CssLayout = cssLayout;
                form.DefaultCssLayout = defaultLayout;
                if (form.ShowDialog() != DialogResult.OK)
                {
                    // Closing the dialog in any way other than OK reaches the calling
                    // CssLayoutManager as an OperationCanceledException, not as a return value.
                    throw new OperationCanceledException();
                }
                // The form's CssLayout is read after OK, so whatever the dialog left there is what
                // gets saved.
                return form.CssLayout;
            }
        }
    }
}
