/*
 * Wires a menu item to a load, edit and save cycle of a CSS layout, reading rech_kunden.css and
 * writing layout.css, both in the HTML folder under the configured base path. Editing happens in a
 * modal CssLayoutForm that the CssLayoutManager reaches through the EditCssLayout callback. Only
 * when EditLayout reports success is the layout saved and LayoutSaved raised.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class CssLayoutBearbeitenInitializer
    {
        public event Action LayoutSaved;

        public CssLayoutBearbeitenInitializer(ToolStripMenuItem toolStripItem, IUserCommunicator userCommunicator)
        {
            string pathToLoad = System.IO.Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, @"HTML\rech_kunden.css");
            string pathToSaveCSSLayoutFile = System.IO.Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, @"HTML\layout.css");

            CssLayoutManager cssLayoutManager = new CssLayoutManager(EditCssLayout, userCommunicator, pathToLoad, pathToSaveCSSLayoutFile);
            toolStripItem.Click += (_, __) =>
            {
                cssLayoutManager.Load();
                bool cssLayoutEditSuccess = cssLayoutManager.EditLayout();
                if (cssLayoutEditSuccess)
                {
                    cssLayoutManager.Save();
                    this.LayoutSaved?.Invoke();
                }
            };
        }

        private CssLayout EditCssLayout(CssLayout cssLayout, CssLayout defaultLayout)
        {
            using (CssLayoutForm cssLayoutForm = new CssLayoutForm())
            {
                cssLayoutForm.CssLayout = cssLayout;
                cssLayoutForm.DefaultCssLayout = defaultLayout;
                // Any result other than OK, including closing the dialog, is reported by throwing
                // OperationCanceledException instead of returning a layout.
                bool error = cssLayoutForm.ShowDialog() != DialogResult.OK;
                if (error)
                    throw new OperationCanceledException();
                return cssLayoutForm.CssLayout;
            }
        }
    }
}
