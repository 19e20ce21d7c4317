/*
 * Adds an import item to a grid's context menu. When clicked, it reads GEOgraf area-calculation
 * text from the clipboard and splits it at each "FL=". It raises ImportingFlurstückFromGeoGraf
 * once for each entry that parses as a name/area pair. Text without the GEOgraf header gives an
 * info message, and clipboard access failures give an error message. Entries that do not match the
 * pattern are skipped silently. Any other exception in an entry is reported, and the import
 * carries on with the next entry.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.XtraGrid;

using VELVORA.Core;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class GridControlGeoGrafImportFlurstückInitializer
{
    private readonly GridControl gridControl;
    /// <summary>
    /// Lazy creates the item and its icon once, on the first opening, and the same instance is
    /// later checked with Contains.
    /// </summary>
    private readonly Lazy<ToolStripMenuItem> importFlurstückMenuItem;
    public event EventHandler<GridControlGeoGrafImportFlurstückEventArgs> ImportingFlurstückFromGeoGraf;

    public GridControlGeoGrafImportFlurstückInitializer(GridControl gridControl)
    {
        this.gridControl = gridControl;
        this.importFlurstückMenuItem = new Lazy<ToolStripMenuItem>(CreateImportFlurstückeMenuItem);
        CreateContextMenuStrip();
    }

    private void CreateContextMenuStrip()
    {
        // An existing menu is kept and the item is appended to it; a new one is created only when
        // the grid has none.
        if (gridControl.ContextMenuStrip == null)
        {
            gridControl.ContextMenuStrip = new ContextMenuStrip();
        }
        gridControl.ContextMenuStrip.Opening += ContextMenuStrip_Opening;
    }

    private ToolStripMenuItem CreateImportFlurstückeMenuItem()
    {
        return new ToolStripMenuItem("Flurstücke aus GEOgraf importieren", Icons16.GEOgraf_16, flurstToolStripMenuItem_Click);
    }

    private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
        var menu = sender as ContextMenuStrip;
        AddContextMenuItemIfNotExists(menu);
    }

    private void AddContextMenuItemIfNotExists(ContextMenuStrip contextMenuStrip)
    {
        // Contains compares the item instance, so repeated openings do not add duplicates.
        if (!contextMenuStrip.Items.Contains(this.importFlurstückMenuItem.Value))
        {
            contextMenuStrip.Items.Add(this.importFlurstückMenuItem.Value);
        }
    }

    private void flurstToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ImportFlurstückeFromClipboard();
    }

    private void ImportFlurstückeFromClipboard()
    {
        try
        {
            var clipboardText = GetClipboardText();
            if (clipboardText != null && ContainsGeoGrafFlächendaten(clipboardText))
            {
                ImportFlurstücke(clipboardText);
            }
            else
            {
                InfoMissingGeoGrafFlächendaten();
            }
        }
        catch (ExternalException ex)
        {
            // The Clipboard calls throw ExternalException when the clipboard cannot be opened.
            CoreFactory.CreateUserCommunicator(null).Error("Kein Zugriff auf die Zwischenablage möglich!\nDie Zwischenablage wird derzeit von einer anderen Anwendung verwendet.", ex);
        }
    }

    private void InfoMissingGeoGrafFlächendaten()
    {
        CoreFactory.CreateUserCommunicator(null).Info(Application.ProductName, TranslateResourceManager.T("Keine GEOgraf Flächendaten in der Zwischenablage gefunden"));
    }

    private bool ContainsGeoGrafFlächendaten(string clipboardText)
    {
        // Upper-casing makes this prefix test case-insensitive. Only the start of the text is
        // checked.
        return clipboardText.ToUpper().StartsWith("TYP=GEOGRAF FLAECHENBERECHNUNG");
    }

    private string GetClipboardText()
    {
        // Non-text clipboard content returns null, which leads to the missing-data info message.
        if (!Clipboard.ContainsText())
        {
            return null;
        }
        return Clipboard.GetText();
    }

    private void ImportFlurstücke(string geoGrafText)
    {
        // For example, "TYP=...FL=A,10FL=B,20" splits into the header, "A,10" and "B,20". The
        // header has no comma, fails the pattern and is skipped.
        string[] flurstücke = ExtractFlurstücke(geoGrafText);
        foreach (var flt in flurstücke)
        {
            try
            {
                var (name, fläche) = ParseFlurstückeFromText(flt);
                OnImportingFlurstücke(name, fläche);
            }
            catch (InvalidFormatException)
            {
            }
            catch (Exception ex)
            {
                // The error names the failing entry, and the loop goes on with the next one.
                CoreFactory.CreateUserCommunicator(null).Error(Application.ProductName, "Fehler beim Importieren der Zeile: \n\nFL=" + flt + "\n" + ex.Message, ex);
            }
        }
    }

    private static string[] ExtractFlurstücke(string geoGrafText)
    {
        // RemoveEmptyEntries drops the empty pieces that arise when "FL=" appears at the start or
        // twice in a row.
        return geoGrafText.Split(new string[] { "FL=" }, StringSplitOptions.RemoveEmptyEntries);
    }

    private void OnImportingFlurstücke(string name, double fläche)
    {
        GridControlGeoGrafImportFlurstückEventArgs e = new GridControlGeoGrafImportFlurstückEventArgs(name, fläche);
        // The event is raised synchronously. With no subscriber, nothing happens.
        ImportingFlurstückFromGeoGraf?.Invoke(this, e);
    }

    private (string Name, double Fläche) ParseFlurstückeFromText(string text)
    {
        // Group 1 is everything before the first comma, and group 2 is the run of digits, commas
        // and dots right after it; anything that follows is ignored. For example,
        // "12/3,150.25\r\n" gives the name "12/3" and the area text "150.25". With a comma but no
        // digits after it, group 2 is empty, and double.Parse then throws a FormatException that
        // the general catch reports.
        var flurstückRegEx = new Regex("([^,]*),([0-9,.]*)");
        var match = flurstückRegEx.Match(text);
        if (CanExtractFlurstück(match))
        {
            string flurstückText = match.Groups[1].Value;
            string flächeText = match.Groups[2].Value;
            double flächeValue = ParseFläche(flächeText);
            return (flurstückText, flächeValue);
        }
        throw new InvalidFormatException();
    }

    private double ParseFläche(string flächeText)
    {
        flächeText = KorrigiereFlächeKommata(flächeText);
        // double.Parse uses the current culture, so after the dot-to-comma swap the text suits a
        // comma decimal separator.
        double flächeValue = double.Parse(flächeText);
        return flächeValue;
    }

    private static bool CanExtractFlurstück(Match match)
    {
        // For this pattern Groups.Count is always 3 (the whole match plus two groups), so Success
        // decides the result.
        return match.Success && match.Groups.Count == 3;
    }

    private string KorrigiereFlächeKommata(string flächeText)
    {
        // For example, "150.25" becomes "150,25". Text like "1.234,5" (with a comma) or "1.234.5"
        // (with two dots) is left unchanged.
        if (IsDecimal(flächeText))
        {
            flächeText = flächeText.Replace(".", ",");
        }
        return flächeText;
    }

    private bool IsDecimal(string text)
    {
        // Splitting on "." gives exactly two parts only when there is exactly one dot.
        return (text.Split(".".ToCharArray()).Length == 2) && !text.Contains(",");
    }

    /// <summary>
    /// Marks a part of the clipboard text that holds no "name,area" pair (such as the header
    /// before the first "FL="); ImportFlurstücke skips such parts without a message.
    /// </summary>
    private sealed class InvalidFormatException : FormatException
    {
    }
}
