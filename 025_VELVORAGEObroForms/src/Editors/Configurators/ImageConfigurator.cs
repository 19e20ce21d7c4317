/*
 * Shows only the Image and Name columns. The Image column is drawn with a picture editor, has a
 * blank caption and is moved to the front.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class ImageConfigurator: DefaultLookUpEditConfigurator
    {
        List<string> fieldNames = new List<string>() { "Image", "Name" };

        protected override void AdjustColumn(GridColumn column)
        {
            base.AdjustColumn(column);
            column.Visible = fieldNames.Contains(column.FieldName);
            if(column.FieldName == "Image")
            {
                column.ColumnEdit = new RepositoryItemPictureEdit();
                column.Caption = " ";
                // Index 0 places the picture to the left of Name.
                column.VisibleIndex = 0;
            }
        }
    }
}
