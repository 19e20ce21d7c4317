/*
 * Sets up a lookup whose dropdown shows a picture next to a name. The Image column is drawn with a
 * picture editor, has no caption and is moved to the first position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class ImageConfigurator : DefaultLookUpEditConfigurator
	{
		/// <summary>
		/// Only these two columns stay visible. Matching is exact and case-sensitive.
		/// </summary>
		List<string> fieldNames = new List<string> { "Image", "Name" };
			
		protected override void AdjustColumn(GridColumn column)
		{
			base.AdjustColumn(column);
			column.Visible = fieldNames.Contains(column.FieldName);

			if (column.FieldName == "Image")
			{
				// Without a picture editor the grid would not draw the image. A new editor is
				// created for each adjusted Image column.
				column.ColumnEdit = new RepositoryItemPictureEdit();
				// A single space keeps the header empty while still giving the caption a value.
				column.Caption = " ";
				// Puts the image before the name in the dropdown.
				column.VisibleIndex = 0;
			}
		}
	}
}
