/*
 * Keeps a table layout (font, size, border, header colours) in memory and persists it as a
 * generated CSS file whose leading comment holds the layout serialized as XML, so Load can read
 * back what Save wrote. Load falls back to built-in defaults when the file is missing or
 * unreadable. EditLayout passes the current and the default layout to the injected editor delegate
 * and keeps its result. Save writes the CSS and then makes sure the customer stylesheet imports
 * it, and failures in these methods are shown through the user communicator instead of being
 * thrown.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Data.Models;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Data;

public class CssLayoutManager
{
    /// <summary>
    /// Import rule that LinkLayoutFile puts at the top of the customer stylesheet; a first line
    /// that already starts with it counts as linked.
    /// </summary>
    const string importLayout = @"@import 'layout.css';";
    /// <summary>
    /// Editor delegate: receives the current and the default layout and returns the edited one;
    /// throwing OperationCanceledException is treated as a cancel by EditLayout.
    /// </summary>
    private readonly Func<CssLayout, CssLayout, CssLayout> editLayout;
    private readonly IUserCommunicator userCommunicator;
    private readonly string rechKundenCssPath;
    private readonly string layoutCssFilePath;

    /// <summary>
    /// Null until Load or a successful EditLayout sets it; WriteLayoutCss reads its members, so one
    /// of these must run before Save.
    /// </summary>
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
        CssLayout l = null;

        if (File.Exists(layoutCssFilePath))
        {
            // Layout aus dem im CSS-Kommentar abgelegten XML deserialisieren

            try
            {
                var content = File.ReadAllText(layoutCssFilePath);
                var xmlLayout = content.Substring(2, content.IndexOf("*/") - 2);
                XmlSerializer serializer = Serializer.CreateXmlSerializer<CssLayout>();

                using (StringReader reader = new StringReader(xmlLayout))
                {
                    l = (CssLayout)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                userCommunicator.Info("Tabellendesign bearbeiten",
                    "Das gespeicherte Layout konnte nicht ausgelesen werden.");
            }
        }

        // A missing file and a failed parse both leave l null, so Layout is never null after Load.
        Layout = l ?? GetDefaultLayout();
    }

    public void Save()
    {
        try
        {
            // If writing the CSS throws, the linking step is skipped and only the error message is
            // shown.
            WriteLayoutCss();
            LinkLayoutFile();
        }
        catch (Exception ex)
        {
            userCommunicator.Error("Tabellendesign bearbeiten",
                "Beim Erstellen des Layouts ist ein Fehler aufgetreten:\n\n" + ex.Message);
        }
    }

    private CssLayout GetDefaultLayout()
    {
        // Defaults: Arial at size 9, border thickness 1, black header text on #eef8ee; colours are
        // kept as ARGB integers.
        return new CssLayout
        {
            FontNameAllTables = "Arial",
            BorderThickness = 1,
            FontSizeAllTables = 9,
            HeaderFontColor = Color.Black.ToArgb(),
            HeaderBackgroundColor = ColorTranslator.FromHtml("#eef8ee").ToArgb()
        };
    }

    private void WriteLayoutCss()
    {
        XmlSerializer serializer = Serializer.CreateXmlSerializer<CssLayout>();
        StringBuilder xml = new StringBuilder();

        using (StringWriter writer = new StringWriter(xml))
        {
            serializer.Serialize(writer, Layout);
        }

        // The serialized layout sits inside a CSS comment so style rules ignore it while Load can
        // recover it.
        var layoutComment = "/*" + xml.ToString() + "*/";

        var fontNameAllTables = "font-family: " + Layout.FontNameAllTables + ";";
        // A size or thickness of zero or less leaves the declaration out, and thickness zero also
        // sets the border style to none; invariant formatting keeps culture-specific separators
        // out of the CSS numbers.
        var fontSizeAllTables = Layout.FontSizeAllTables > 0
            ? FormattableString.Invariant($"font-size: {Layout.FontSizeAllTables}pt;")
            : string.Empty;
        var borderStyle = Layout.BorderThickness > 0
                        ? "border-style:solid;"
                        : "border-style:none;";
        var borderWidth = Layout.BorderThickness > 0
            ? FormattableString.Invariant($"border-width:{Layout.BorderThickness}px;")
            : string.Empty;
        // Alpha is dropped when converting, e.g. ARGB 0xFF000000 becomes #000000.
        var fontColor = "color:" + ConvertToHex(Color.FromArgb(Layout.HeaderFontColor)) + ";";
        var backgroundColor = "background-color:" + ConvertToHex(Color.FromArgb(Layout.HeaderBackgroundColor)) + ";";


        var style = @"
p, table, th, td, li, .spezial1, .spezial2, .spezial3, .spezial4 { 
	" + fontNameAllTables + @"
	" + fontSizeAllTables + @"
}

th {
	" + fontColor + @"
	" + backgroundColor + @"
}

td { 
	" + borderWidth + @"
	" + borderStyle + @"
}
";


        // Overwrites the whole file with the XML comment first and the rules after it, the layout
        // Load relies on.
        File.WriteAllText(layoutCssFilePath, string.Join(Environment.NewLine, new string[] { layoutComment, style }));
    }

    private string ConvertToHex(Color c)
    {
        // X2 gives two uppercase hex digits per channel, e.g. R=238, G=248, B=238 yields #EEF8EE.
        return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
    }

    private void LinkLayoutFile()
    {
        try
        {
            // A missing customer stylesheet is created containing only the import line.
            if (!File.Exists(rechKundenCssPath))
            {
                File.WriteAllText(rechKundenCssPath, importLayout);
            }
            else
            {
                var lines = File.ReadAllLines(rechKundenCssPath).ToList();

                // Unless the first line already starts with the import, every existing line is
                // prefixed with "//", the import and a line break are inserted at the top, and the
                // user is offered to open the file; an existing import leaves the file untouched
                // and asks nothing.
                if (lines.Count == 0 || !lines[0].StartsWith(importLayout))
                {
                    for (int i = 0; i < lines.Count; i++)
                    {
                        lines[i] = "//" + lines[i];
                    }

                    lines.Insert(0, importLayout);
                    lines.Insert(1, Environment.NewLine);

                    File.WriteAllLines(rechKundenCssPath, lines);

                    if (userCommunicator.Question("Tabellendesign bearbeiten",
                        "Das Layout wurde übernommen und der Inhalt ihrer 'rech_kunden.css' auskommentiert, damit die Änderungen wirksam werden.\r\nMöchten Sie die Datei zur Nachbearbeitung öffnen?",
                        true))
                    {
                        Process.Start(rechKundenCssPath);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            userCommunicator.Error("Tabellendesign bearbeiten",
                "Beim Verknüpfen des Layouts ist ein Fehler aufgetreten:\n\n" + ex.Message);
        }
    }

    /// <summary>
    /// Returns true only when the editor returns normally; a cancel leaves Layout unchanged and
    /// returns false, other errors are shown and also return false. Nothing is written to disk
    /// here, that is Save's job.
    /// </summary>
    public bool EditLayout()
    {
        var isSaved = false;

        try
        {
            var newLayout = editLayout(Layout, GetDefaultLayout());
            Layout = newLayout;
            isSaved = true;
        }
        catch (OperationCanceledException)
        {
            // Aktion abgebrochen
        }
        catch (Exception ex)
        {
            userCommunicator.Error("Tabellendesign bearbeiten",
                "Beim Bearbeiten des Layouts ist ein Fehler aufgetreten:\n\n" + ex.Message);
        }

        return isSaved;
    }
}
