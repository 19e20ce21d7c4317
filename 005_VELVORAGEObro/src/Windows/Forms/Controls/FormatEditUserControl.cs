using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Html;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Shows and edits the HTML output format (column "Format") of one article row. The edits go
    /// into the row only through RefreshCurrentRowFormat; UpdateDataBy gives the row the format of
    /// another row.
    /// </summary>
    public class FormatEditUserControl : XtraUserControl
    {
        private const string FormatSpalte = "Format";

        private readonly AbrechnungsartHtmlEditControl editor;
        private DataRow currentRow;

        public FormatEditUserControl()
        {
            editor = new AbrechnungsartHtmlEditControl { Name = "editor", Dock = DockStyle.Fill };
            Controls.Add(editor);
        }

        public string HTMLText
        {
            get => editor.BodyHtml;
            set => editor.BodyHtml = value;
        }

        public bool EditMode
        {
            get => editor.EditMode;
            set => editor.EditMode = value;
        }

        /// <summary>
        /// One element: whether the HTML source is shown rather than the designer.
        /// </summary>
        public object Settings
        {
            get => new object[] { editor.ActiveView == HtmlEditControl.ViewType.Code };
            set
            {
                if (value is object[] settings && settings.Length > 0 && settings[0] is bool code)
                {
                    editor.ActiveView = code ? HtmlEditControl.ViewType.Code : HtmlEditControl.ViewType.Designer;
                }
            }
        }

        /// <summary>
        /// Shows the format of the row; the row is the one the other methods work on.
        /// </summary>
        public void SetForRow(DataRow row)
        {
            currentRow = row;
            Reset();
        }

        /// <summary>
        /// Offers the commands of the billing type while the format is edited.
        /// </summary>
        public void SetAbrechnungsart(Abrechnungsart abrechnungsart)
        {
            editor.SetAbrechnungsart(abrechnungsart);
        }

        /// <summary>
        /// Puts the shown, possibly edited format into the row.
        /// </summary>
        public void RefreshCurrentRowFormat()
        {
            if (currentRow != null)
            {
                currentRow[FormatSpalte] = (object)HTMLText ?? DBNull.Value;
            }
        }

        /// <summary>
        /// Gives the row the format of the source row and shows it.
        /// </summary>
        public void UpdateDataBy(DataRow source)
        {
            if (currentRow != null)
            {
                currentRow[FormatSpalte] = source[FormatSpalte];
                Reset();
            }
        }

        /// <summary>
        /// Shows the format stored in the row again, dropping edits not yet put into it.
        /// </summary>
        public void Reset()
        {
            HTMLText = currentRow?[FormatSpalte] as string;
        }
    }
}
