using System.Resources;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Editors
{
    /// <summary>
    /// Column captions from the column name resources: a caption that is set stays; otherwise the
    /// field name, upper case with spaces as underscores, is looked up, and without a translation
    /// the field name itself is shown.
    /// </summary>
    public class ColumnCaptionLocalizer : IColumnCaption
    {
        private readonly ResourceManager resourceManager;

        public ColumnCaptionLocalizer(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public string GetCaptionFor(GridColumn column)
        {
            return GetCaption(column.Caption, column.FieldName);
        }

        public string GetCaptionFor(LookUpColumnInfo columnInfo)
        {
            return GetCaption(columnInfo.Caption, columnInfo.FieldName);
        }

        private string GetCaption(string caption, string fieldName)
        {
            if (!string.IsNullOrEmpty(caption))
                return caption;

            if (string.IsNullOrEmpty(fieldName))
                return fieldName;

            return resourceManager.GetString(fieldName.Replace(" ", "_").ToUpper()) ?? fieldName;
        }
    }
}
