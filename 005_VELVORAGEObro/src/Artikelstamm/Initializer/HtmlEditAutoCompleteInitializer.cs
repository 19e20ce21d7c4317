/*
 * Whenever the focused article changes, builds the calculation for that article from the selected
 * module. It then passes the result to the HTML edit control through SetAbrechnungsart.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Data;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class HtmlEditAutoCompleteInitializer
    {
        public HtmlEditAutoCompleteInitializer(AbrechnungsartHtmlEditControl autoCompleteHtmlEdit, ArtikelstammController artikelController, TreeController modulController)
        {
            artikelController.FocusedArtikelChanged += (sender, e) =>
            {
                // Needs a selected module, a focused article and an Id above zero; otherwise the
                // control keeps whatever it already had.
                if (modulController.SelectedModulId != null && artikelController.FocusedArtikel != null && artikelController.FocusedArtikel.Id > 0)
                {
                    try
                    {
                        var modul = Abrechnungsmodule.Base.Abrechnungsmodul.CreateDBAbrechnungsmodul((int)modulController.SelectedModulId);
                        var abrechnungsart = modul.CreateBerechnung(artikelController.FocusedArtikel.Guid);
                        autoCompleteHtmlEdit.SetAbrechnungsart(abrechnungsart);
                    }
                    catch
                    {
                    }
                }
            };
        }
    }
}
