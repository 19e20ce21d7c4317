/*
 * Sets up an order-type lookup so that its find filter keeps only unblocked rows of the currently
 * selected company, and the filter columns themselves are not shown in the dropdown.
 */
using System.Collections.Generic;

using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBAuftragsartConfigurator : DefaultLookUpEditConfigurator
    {
        public GBAuftragsartConfigurator(IFirmaSelection firmaSelection)
        {
			// The generator wraps the selection in a lambda, so the company is read again each
			// time the filter runs rather than fixed at construction.
			var generator = new WhereFilterGenerator();
			base.FindFilter = generator.CreateFirmaAndGesperrtFilter(firmaSelection);
			// These are the columns the filter tests. They are hidden because they carry no
			// meaning for the user.
			base.HiddenFields.AddRange(new string[] { "#FIRMA", "GESPERRT" });
        }
    }
}
