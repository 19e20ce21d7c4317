/*
 * Enables an ancillary-cost menu item when the row's calculation object implements
 * INebenkostenBerechnung or is an ArtikelBerechnung. Any other value, including DBNull, leaves the
 * item disabled.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class NebenkostenPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return IsZuweisbar(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public NebenkostenPolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool IsZuweisbar()
        {
            object abrechnungsArtBerechnung = getRow()["_AbrechnungsartBerechnung"];
            return abrechnungsArtBerechnung is INebenkostenBerechnung || abrechnungsArtBerechnung is ArtikelBerechnung;
        }
    }
}
