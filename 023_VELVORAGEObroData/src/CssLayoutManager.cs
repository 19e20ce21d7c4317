/*
 * Keeps a table layout (font, font size, border, header colors) and stores it as a CSS file. The
 * file opens with a comment holding the layout serialized as XML, followed by CSS rules generated
 * from it. Load reads that XML back or falls back to defaults. EditLayout passes the current and
 * the default layout to an injected editor. Save writes the CSS file and then makes sure the
 * customer stylesheet imports it. Layout stays null until Load or EditLayout has run, so Load
 * normally comes first.
 */
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core.Contracts;
using System.IO;
using System.Xml.Serialization;
using System;
using System.Linq;
using VELVORA.Core;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace VELVORA.GEObüro.Data
{
    public class CssLayoutManager
    {
        /// <summary>
        /// Must be the first line of the customer stylesheet; LinkLayoutFile checks only that line,
        /// with StartsWith, to decide whether the import is already there.
        /// </summary>
        private const string importLayout = "@import 'layout.css';";
        /// <summary>
        /// Editor callback: it gets the current layout and a fresh default layout and returns the
        /// edited one; an OperationCanceledException from it means the user cancelled.
        /// </summary>
        private readonly Func<CssLayout, CssLayout, CssLayout> editLayout;
        readonly IUserCommunicator userCommunicator;
        private readonly string rechKundenCssPath;
        private readonly string layoutCssFilePath;

        public CssLayout Layout { get; private set; }

        public CssLayoutManager(Func<CssLayout, CssLayout, CssLayout> EditLayout, IUserCommunicator userCommunicator, string rechKundenCssPath, string layoutCssFilePath)
        {
            this.layoutCssFilePath = layoutCssFilePath;
            this.rechKundenCssPath = rechKundenCssPath;
            this.userCommunicator = userCommunicator;
            this.editLayout = EditLayout;
        }

        public void Load()
        {
            CssLayout layout = null;
            if (File.Exists(layoutCssFilePath))
            {
                try
                {
                    var content = File.ReadAllText(layoutCssFilePath);
                    string xml = content.Substring(2, content.IndexOf("*/") - 2);
                    var serializer = new XmlSerializer(typeof(CssLayout));
                    using (StringReader reader = new StringReader(xml))
                    {
                        layout = (CssLayout)serializer.Deserialize(reader);
                    }
                }
                catch (Exception)
                {
                    userCommunicator.Info("Tabellendesign bearbeiten", "Das gespeicherte Layout konnte nicht ausgelesen werden.");
                }
            }
            // A missing file or any read or parse failure leaves layout null, so the defaults are
            // used.
            Layout = layout ?? GetDefaultLayout();
        }

        public void Save()
        {
            try
            {
                // The CSS file is written before the link. LinkLayoutFile catches and reports its
                // own errors, so this catch only sees failures from writing the layout file.
                WriteLayoutCss();
                LinkLayoutFile();
            }
            catch (Exception ex)
            {
                userCommunicator.Error("Tabellendesign bearbeiten", $"Beim Erstellen des Layouts ist ein Fehler aufgetreten:\n\n{ex.Message}");
            }
        }

        private CssLayout GetDefaultLayout() => new CssLayout
        {
            FontNameAllTables = "Arial",
            BorderThickness = 1,
            FontSizeAllTables = 9,
            HeaderFontColor = System.Drawing.Color.Black.ToArgb(),
            HeaderBackgroundColor = System.Drawing.ColorTranslator.FromHtml("#eef8ee").ToArgb(),
        };

        private void WriteLayoutCss()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CssLayout));
            StringBuilder sb = new StringBuilder();
            using (var writer = new StringWriter(sb))
            {
                serializer.Serialize(writer, Layout);
            }

            // The XML sits inside a CSS comment so the rules after it stay valid CSS, and Load can
            // find it at the very start of the file.
            string layoutXML = "/*" + sb.ToString() + "*/";
            string fontName = $"font-family: {Layout.FontNameAllTables};";
            // A size or thickness of 0 or less drops the declaration. For example, BorderThickness
            // 2 gives "border-width:2px;" with a solid style, while 0 gives only
            // "border-style:none;".
            string fontSize = Layout.FontSizeAllTables > 0 ? $"font-size: {Layout.FontSizeAllTables}pt;" : string.Empty;
            string borderstyle = Layout.BorderThickness > 0 ? "border-style:solid;" : "border-style:none;";
            string borderWidth = Layout.BorderThickness > 0 ? $"border-width:{Layout.BorderThickness}px;" : string.Empty;
            string headerFontColor = "color:" + ConvertToHex(System.Drawing.Color.FromArgb(Layout.HeaderFontColor)) + ";";
            string headerBackgroundColor = "background-color:" + ConvertToHex(System.Drawing.Color.FromArgb(Layout.HeaderBackgroundColor)) + ";";
            
            string css =
$@"
p, table, th, td, li, .spezial1, .spezial2, .spezial3, .spezial4 {{ 
	{fontName}
	{fontSize}
}}

th {{
	{headerFontColor}
	{headerBackgroundColor}
}}

td {{ 
	{borderWidth}
	{borderstyle}
}}
";
            File.WriteAllText(layoutCssFilePath, string.Join(Environment.NewLine, new string[] { layoutXML, css }));
        }

        /// <summary>
        /// Formats RGB as uppercase two-digit hex and ignores alpha; for example, the default
        /// header background comes out as "#EEF8EE".
        /// </summary>
        private string ConvertToHex(System.Drawing.Color c) => "#" +
                c.R.ToString("X2") +
                c.G.ToString("X2") +
                c.B.ToString("X2");

        private void LinkLayoutFile()
        {
            try
            {
                // When there is no customer stylesheet, one is created that holds only the import
                // line.
                if (!File.Exists(rechKundenCssPath))
                {
                    File.WriteAllText(rechKundenCssPath, importLayout);
                    return;
                }

                List<string> lines = File.ReadAllLines(rechKundenCssPath).ToList();
                // An empty file, or one whose first line is not the import, gets every existing
                // line prefixed with "//". The import is then put on top, followed by a line-break
                // entry, and the user is asked whether to open the file.
                if (lines.Count == 0 || !lines[0].StartsWith(importLayout))
                {
                    for (int i = 0; i < lines.Count; i++)
                    {
                        lines[i] = $"//{lines[i]}";
                    }
                    lines.Insert(0, importLayout);
                    lines.Insert(1, Environment.NewLine);
                    File.WriteAllLines(rechKundenCssPath, lines);

                    if (userCommunicator.Question("Tabellendesign bearbeiten",
                        "Das Layout wurde übernommen und der Inhalt ihrer 'rech_kunden.css' auskommentiert, damit die Änderungen wirksam werden.\r\nMöchten Sie die Datei zur Nachbearbeitung öffnen?", true))
                        Process.Start(rechKundenCssPath);
                }
            }
            catch (Exception ex)
            {
                userCommunicator.Error("Tabellendesign bearbeiten", $"Beim Verknüpfen des Layouts ist ein Fehler aufgetreten:\n\n{ex.Message}");
            }
        }

        public bool EditLayout()
        {
            bool hasChange = false;
            try
            {
                // Layout is replaced only when the editor returns normally; a cancel leaves it
                // unchanged and returns false. Nothing is written here, so Save must be called to
                // keep the change.
                CssLayout newLayout = editLayout.Invoke(Layout, GetDefaultLayout());
                Layout = newLayout;
                hasChange = true;
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                userCommunicator.Error("Tabellendesign bearbeiten", $"Beim Bearbeiten des Layouts ist ein Fehler aufgetreten:\n\n{ex.Message}");
            }

            return hasChange;
        }
    }
}
