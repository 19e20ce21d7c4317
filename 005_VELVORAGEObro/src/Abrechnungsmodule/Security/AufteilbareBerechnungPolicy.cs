/*
 * Turns a menu item's policy on only when the row from the delegate has an Aufteilung other than
 * Keine. The row is fetched again on every read of Allowed.
 */
using System;
using System.Data;
using VELVORA.Core.Security;
using System.Windows.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    class AufteilbareBerechnungPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return IsAufteilbar(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public AufteilbareBerechnungPolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool IsAufteilbar()
        {
            // The Aufteilung cell is unboxed straight to VERTEILUNG, so it must hold that enum's
            // value for whatever row getRow returns at that moment.
            return (BaseAufteilung.VERTEILUNG)getRow()["Aufteilung"] != BaseAufteilung.VERTEILUNG.Keine;
        }
    }
}
