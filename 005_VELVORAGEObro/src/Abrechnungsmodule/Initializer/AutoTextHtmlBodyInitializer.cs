/*
 * Each time the controller reports a changed calculation, this switches its HtmlStyle to Text if
 * the HTML body contains "\text" in any letter case. It never switches the style back.
 */
using System;

using VELVORA.GEObüro.Abrechnungsmodule.Controller;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class AutoTextHtmlBodyInitializer
{
    private readonly HtmlBodyController controller;

    public AutoTextHtmlBodyInitializer(HtmlBodyController controller)
    {
        this.controller = controller;
        controller.BerechnungChanged += controller_BerechnungChanged;
    }

    private void controller_BerechnungChanged(object sender, EventArgs e)
    {
        if (ExistTextKommandInFormat())
        {
            controller.HtmlStyle = HtmlBodyController.Style.Text;
        }
    }

    private bool ExistTextKommandInFormat()
    {
        // Lower-casing first makes "\Text" and "\TEXT" match as well.
        return controller.HtmlBody.ToLower().Contains("\\text");
    }
}
