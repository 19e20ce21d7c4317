/*
 * Enables a positions menu item for a row whose _AbrechnungsartBerechnung is an
 * AufteilbareBerechnung. It excludes SummenBerechnung, UmsatzsteuerBerechnung and
 * ZwischensummenBerechnung. This is one exclusion more than EigenschaftenEditPolicy makes.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class PositionsPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return IsEditierbar(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public PositionsPolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool IsEditierbar()
        {
            object abrechnungsArtBerechnung = getRow()["_AbrechnungsartBerechnung"];
            // DBNull or an unrelated type fails the first 'is' test, so the result is false.
            return (abrechnungsArtBerechnung is AufteilbareBerechnung
                && !(abrechnungsArtBerechnung is SummenBerechnung
                || abrechnungsArtBerechnung is UmsatzsteuerBerechnung
                || abrechnungsArtBerechnung is ZwischensummenBerechnung));
        }
    }
}
