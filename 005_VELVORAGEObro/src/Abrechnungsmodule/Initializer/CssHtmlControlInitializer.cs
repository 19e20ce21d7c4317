/*
 * Adds two invoice stylesheets to an HTML edit control, rechnung.css first and then
 * rech_kunden.css. Both are resolved under the program's base path. A file that does not exist is
 * skipped without a message.
 */
using System.IO;

using VELVORA.Core.Forms.Html;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class CssHtmlControlInitializer
{
    public CssHtmlControlInitializer(HtmlEditControl htmlEditControl)
    {
        InitHTMLControl(htmlEditControl, @"html\rechnung.css");
        InitHTMLControl(htmlEditControl, @"html\rech_kunden.css");
    }

    private void InitHTMLControl(HtmlEditControl htmlEditControl, string cssPath)
    {
        // The relative path is appended to Basispfad.
        var path = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, cssPath);
        if (File.Exists(path))
        {
            htmlEditControl.AddNewStylesheet(path);
        }
    }
}
