/*
 * Rebuilds a "position" submenu each time the context menu opens, offering to move the clicked
 * row's calculation one level deeper or one level higher. The row is read from the menu's Tag, so
 * the Tag must already hold a DataRow when this Opening handler runs. The previous row's Position
 * seeds KapitelNummerGenerator, and its GetNext result labels each item. A click first changes
 * berechnung.Ebene by one through the item's own lambda. The shared click handler then renumbers
 * the chapters and marks the list as changed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class AbrechnungsPositionMenuItemsInitializer
{
    private readonly AbrechnungsartenListe abrechnungsartenListe;
    private readonly AbrechnungsHelper abrechnungsHelper;
    private readonly ContextMenuStrip contextMenu;
    private readonly ToolStripMenuItem positionToolStripMenuItem;

    public AbrechnungsPositionMenuItemsInitializer(ContextMenuStrip contextMenu, ToolStripMenuItem positionToolStripMenuItem, AbrechnungsHelper abrechnungsHelper, AbrechnungsartenListe abrechnungsartenListe)
    {
        this.abrechnungsartenListe = abrechnungsartenListe;
        this.abrechnungsHelper = abrechnungsHelper;
        this.positionToolStripMenuItem = positionToolStripMenuItem;
        this.contextMenu = contextMenu;
        contextMenu.Opening += contextMenuStrip1_Opening;
    }

    /// <summary>
    /// The label is the chapter number the row would get one level below its current Ebene, derived
    /// from the previous row's position. The Ebene++ lambda is attached before the caller attaches
    /// its Click handler. Because handlers run in the order they were attached, RebuildKapitel
    /// already sees the new level.
    /// </summary>
    private ToolStripItem AddNextItem(DataRow row, AbrechnungsartBerechnung berechnung, string position)
    {
        KapitelNummerGenerator kapitelNummerGenerator = new KapitelNummerGenerator(position);
        var nextPosition = kapitelNummerGenerator.GetNext(berechnung.Ebene + 1);
        var item = positionToolStripMenuItem.DropDownItems.Add(nextPosition + ml.ml_string(4432, " (TAB)"));
        item.Click += (_, __) => berechnung.Ebene++;
        return item;
    }

    /// <summary>
    /// This is the counterpart of AddNextItem for moving one level up. The caller offers it only
    /// when Ebene &gt; 0, so this menu cannot push Ebene below zero.
    /// </summary>
    private ToolStripItem AddPrevItem(DataRow row, AbrechnungsartBerechnung berechnung, string position)
    {
        KapitelNummerGenerator kapitelNummerGenerator = new KapitelNummerGenerator(position);
        var prevPosition = kapitelNummerGenerator.GetNext(berechnung.Ebene - 1);
        var item = positionToolStripMenuItem.DropDownItems.Add(prevPosition + ml.ml_string(4433, " (Umschalt + TAB)"));
        item.Click += (_, __) => berechnung.Ebene--;
        return item;
    }

    private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
    {
        // Clearing first stops items from earlier openings from piling up. If Tag is null, the
        // submenu is left empty.
        positionToolStripMenuItem.DropDownItems.Clear();
        var row = (DataRow)contextMenu.Tag;
        if (row != null)
        {
            var berechnung = (AbrechnungsartBerechnung)row["_AbrechnungsartBerechnung"];
            var index = row.Table.Rows.IndexOf(row);

            // The first row in the table has no predecessor, so an empty position goes to the
            // generator instead.
            DataRow prevRow = index > 0 ? row.Table.Rows[index - 1] : null;
            AbrechnungsartBerechnung prevBerechnung = prevRow != null ? (AbrechnungsartBerechnung)prevRow["_AbrechnungsartBerechnung"] : null;

            var position = prevBerechnung != null ? prevBerechnung.Position : string.Empty;
            AddNextItem(row, berechnung, position).Click += AbrechnungsPositionMenuItemsInitializer_Click;
            if (berechnung.Ebene > 0)
            {
                AddPrevItem(row, berechnung, position).Click += AbrechnungsPositionMenuItemsInitializer_Click;
            }
        }
    }

    /// <summary>
    /// This runs after the item's own lambda has changed Ebene. Chapter numbers are rebuilt from
    /// the new levels, and then the list is flagged as modified.
    /// </summary>
    private void AbrechnungsPositionMenuItemsInitializer_Click(object sender, EventArgs e)
    {
        abrechnungsHelper.RebuildKapitel();
        abrechnungsartenListe.SetChanged();
    }
}
