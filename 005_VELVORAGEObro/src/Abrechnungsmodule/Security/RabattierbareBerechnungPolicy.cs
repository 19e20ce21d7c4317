/*
 * Enables the discount menu item only when the row's calculation object is an ArtikelBerechnung.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class RabattierbareBerechnungPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return IsRabattierbar(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public RabattierbareBerechnungPolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool IsRabattierbar()
        {
            // The explicit cast throws if the cell holds anything other than an
            // AbrechnungsartBerechnung, such as DBNull; the sibling policies use only 'is' tests.
            object abrechnungsArtBerechnung = (AbrechnungsartBerechnung)getRow()["_AbrechnungsartBerechnung"];
            return abrechnungsArtBerechnung is ArtikelBerechnung;
        }
    }
}
