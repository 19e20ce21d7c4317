/*
 * Sets up an employee lookup that hides its grouping and status columns and draws blocked entries
 * in blue. If nothing else has set a find filter after base configuration, it limits the list to
 * employees that are not archived.
 */
using System.Collections.Generic;

using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Drawing;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBMitarbeiterLookUpEditConfigurator : ColoredLookUpEditConfigurator
    {
		public GBMitarbeiterLookUpEditConfigurator()
		{
			// Hidden because they serve filtering or grouping rather than display.
			HiddenFields.AddRange(new[] { "ARCHIVIERT", "ÜBERGEORDNETEID", "#MITARBEITERGRUPPE", "#FIRMA" });
		}

		public override void ConfigureFilter()
		{
			// The base runs first so that a filter it assigns is seen by the null test below.
			base.ConfigureFilter();

			// A filter set earlier, for example by the caller, is kept. The default is installed
			// only when none exists.
			if(FindFilter == null)
			{
				SetStandardFindFilter(); 
			}
		}

		private void SetStandardFindFilter()
		{
			FindFilter = new AktiveMitarbeiterFilter();
		}


		/// <summary>
		/// farbId 1 (Gesperrt) gives Blue. 0 and any other value give null, which leaves the
		/// default colour.
		/// </summary>
		protected override Color? GetTextColor(int farbId)
		{
			if(farbId == (int)TextFarbe.Gesperrt)
			{
				return Color.Blue;
			}
			return null;
		}

		public enum TextFarbe
		{
			Normal,
			Gesperrt
		}
    }
}
