/*
 * Keeps the row filter of a lookup editor's DataView limited to the Firma id announced through the
 * static Firma.FirmaIdSelected event, starting with Firma.Id at construction. The handler is
 * removed when the control is disposed, so the static event stops referring to this instance.
 */
using System.Data;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	public class EditorWrapperControlFirmaInitializer
	{
		private readonly EditorWrapperControl control;


		public EditorWrapperControlFirmaInitializer(EditorWrapperControl control)
		{
			this.control = control;

			Firma.FirmaIdSelected += SetFirmaIdFilter;
			control.Disposed += (_, __) =>
			{
				Firma.FirmaIdSelected -= SetFirmaIdFilter;
			};
			SetFirmaIdFilter(Firma.Id);
		}

		private string GetFirmaFilter(int? id)
		{
			// For id 7 this yields "[#Firma]= 7"; null or -1 yields an empty filter, which lets
			// the DataView show all rows.
			return id.HasValue && id != -1
				? "[#Firma]= " + id
				: "";
		}

		private void SetFirmaIdFilter(int? id)
		{
			string firmaFilter = GetFirmaFilter(id);
			DataView viewBy = GetViewBy(control);

			viewBy.RowFilter = firmaFilter;
		}

		private DataView GetViewBy(EditorWrapperControl wrapper)
		{
			// Only GridLookUpEdit and SearchLookUpEdit are recognised, and their DataSource is
			// expected to be a DataView; any other editor gives null.
			if (wrapper.Edit is GridLookUpEdit gridLookUpEdit)
			{
				return ((DataView) gridLookUpEdit.Properties.DataSource);
			}

			if (wrapper.Edit is SearchLookUpEdit searchLookUpEdit)
			{
				return (DataView) searchLookUpEdit.Properties.DataSource;
			}

			return null;
		}
	}
}
