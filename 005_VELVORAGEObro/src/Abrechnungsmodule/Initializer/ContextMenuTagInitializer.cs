/*
 * Before the context menu opens, this stores the row from GetTagValue in the menu's Tag for later
 * Opening handlers to read. If no row is returned, opening is cancelled, so the menu never shows
 * without a row.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class ContextMenuTagInitializer
{
    public ContextMenuTagInitializer(ContextMenuStrip contextMenuStrip, Func<DataRow> GetTagValue)
    {
        contextMenuStrip.Opening += (sender, e) =>
        {
            contextMenuStrip.Tag = GetTagValue();
            if (contextMenuStrip.Tag == null)
            {
                e.Cancel = true;
            }
        };
    }
}
