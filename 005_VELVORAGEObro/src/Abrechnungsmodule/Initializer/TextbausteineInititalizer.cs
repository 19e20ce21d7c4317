/*
 * Points an HTML editor's text-block menu at the "Textbau" folder under the configured base path.
 */
using System.IO;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer
{
	class TextbausteineInititalizer
	{
		public TextbausteineInititalizer(Core.Forms.Html.HtmlEditControl htmlEditControl)
		{
            htmlEditControl.InitTextbausteineMenuItem(Path.Combine(Windows.Forms.GEObüroMain.GBEinstellungen.Basispfad, "Textbau"));
		}
    }
}
