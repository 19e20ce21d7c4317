/*
 * Declares the Schriftverkehr view base over GBObjektView, with SchriftverkehrViewModel and int as
 * type arguments, and adds no members of its own. The parameterless constructor passes null for
 * both the view model and the main control. The other constructor forwards both unchanged, as
 * GBSchriftverkehr does with its control.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Grid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Controls;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Editors;
using VELVORA.Core.Contracts.Security;
using VELVORA.Core.Controls.Binding;
using VELVORA.Core.Controls.Extensions;
using VELVORA.Core.Controls.Initializer;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Binding;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Security;
using VELVORA.GEObüro.Adressen;
using VELVORA.GEObüro.Schriftverkehr;
using DevExpress.XtraGrid;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBSchriftverkehrBase : GBObjektView<SchriftverkehrViewModel, int>
	{
		public GBSchriftverkehrBase() : base(null, null){}

		public GBSchriftverkehrBase(SchriftverkehrViewModel viewModel, Control mainControl) : base(viewModel, mainControl)
		{
		}
	}
}
