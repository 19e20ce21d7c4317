/*
 * On each click of the menu entry, creates a new search-and-replace controller and form. After
 * every replacement the form gets focus back.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Windows.Forms;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class SuchenUndErsetzenInitializer
    {
        public SuchenUndErsetzenInitializer(ToolStripMenuItem item, ArtikelstammController controller, IUserCommunicator userCommunicator, AbrechnungsartHtmlEditControl htmlControl, IWin32Window owner)
        {
            item.Click += (sender, e) =>
            {
                ArtikelstammSearchReplaceController searchController = new ArtikelstammSearchReplaceController(controller, htmlControl, userCommunicator);
                SuchenErsetzenForm form = new SuchenErsetzenForm(searchController);

                searchController.Replaced += (_, __) =>
                {
                    form.Focus();
                };

                // Show opens the form modelessly with owner as its owner window, so the article
                // view stays usable while searching.
                form.Show(owner);
            };
        }
    }
}
