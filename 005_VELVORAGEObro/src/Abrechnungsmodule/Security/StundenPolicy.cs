/*
 * Enables an hours menu item when the row's calculation object implements IStundenBerechnung or is
 * an ArtikelBerechnung. Every other value disables it.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class StundenPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return IsZuweisbar(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public StundenPolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool IsZuweisbar()
        {
            object abrechnungsArtBerechnung = getRow()["_AbrechnungsartBerechnung"];
            return abrechnungsArtBerechnung is IStundenBerechnung || abrechnungsArtBerechnung is ArtikelBerechnung;
        }
    }
}
