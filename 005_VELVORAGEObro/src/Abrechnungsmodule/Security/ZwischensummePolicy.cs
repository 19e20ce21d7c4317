/*
 * Allows inserting a subtotal after any row except one whose calculation is a sum, a VAT line or
 * an advance payment. This makes it the only policy here that decides by exclusion alone.
 */
using VELVORA.Core.Security;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Security
{
    internal class ZwischensummePolicy : IPolicy<ToolStripMenuItem>
    {
        private readonly Func<DataRow> getRow;

        public bool Allowed { get { return CanInsertZwischensumme(); } }
        public ToolStripMenuItem Tag { get; private set; }

        public ZwischensummePolicy(ToolStripMenuItem item, Func<DataRow> getRow)
        {
            this.getRow = getRow;
            Tag = item;
        }

        private bool CanInsertZwischensumme()
        {
            // The cast throws for DBNull or for a non-AbrechnungsartBerechnung value, so a row
            // without a calculation object raises an exception instead of returning false.
            AbrechnungsartBerechnung artBerchnung = (AbrechnungsartBerechnung)getRow()["_AbrechnungsartBerechnung"];
            return !(artBerchnung is SummenBerechnung || artBerchnung is UmsatzsteuerBerechnung || artBerchnung is VorschussAbschlagBerechnung);
        }
    }
}
