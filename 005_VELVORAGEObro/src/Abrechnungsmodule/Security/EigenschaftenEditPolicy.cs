/*
 * Enables the properties menu item only when the row's _AbrechnungsartBerechnung object is an
 * AufteilbareBerechnung, excluding SummenBerechnung and UmsatzsteuerBerechnung.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class EigenschaftenEditPolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return IsEditierbar(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public EigenschaftenEditPolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool IsEditierbar()
        {
            object abrechnungsArtBerechnung = getRow()["_AbrechnungsartBerechnung"];
            // An 'is' test is false for DBNull or for any other type, so such rows are not
            // editable.
            return (abrechnungsArtBerechnung is AufteilbareBerechnung
                && !(abrechnungsArtBerechnung is SummenBerechnung
                || abrechnungsArtBerechnung is UmsatzsteuerBerechnung));
        }
    }
}
