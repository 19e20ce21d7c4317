/*
 * Edits text cells through a hosted multiline GBTextBox and converts the typed text back to the
 * bound property's type. Setting PropertyDescriptor picks a TypeConverter and a static
 * Parse(string, IFormatProvider) for that type. GetControlValue prefers Parse when a format and
 * FormatInfo are set and otherwise uses the converter, rewriting the box with the normalised text
 * either way. Once attached to a grid bound to a DataTable, the column's MaxLength limits the box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridTextBoxColumn : CustomDataGridColumnStyle
    {
        public override PropertyDescriptor PropertyDescriptor
        {
            set
            {
                base.PropertyDescriptor = value;
                // For a null descriptor or one typed object, typeConverter and parseMethod keep
                // their earlier values.
                if (value != null && value.PropertyType != typeof(object))
                {
                    typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(value.PropertyType);
                    // This stays null for a type without such a public static method. For example,
                    // decimal has one.
                    parseMethod = value.PropertyType.GetMethod("Parse", new Type[] { typeof(string), typeof(IFormatProvider) });
                }
            }
        }
        public DataGridTextBoxColumn() : this(new GBTextBox())
        {
        }

        public DataGridTextBoxColumn(GBTextBox textBox) : base(textBox)
        {
            TextBox box = this.edit as TextBox;
            box.BorderStyle = BorderStyle.Fixed3D;
            box.Multiline = true;
            Format = format;
        }

        protected override void Edit(CurrencyManager source,
        int rowNum,
        Rectangle bounds,
        bool readOnly,
        string instantText,
        bool cellIsVisible)
        {
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

            TextBox baseTextBox = edit as TextBox;
            if (baseTextBox == null) return;
            // Navigating in selects all the text so typing replaces it. Otherwise the caret goes
            // to the end.
            if (inNavigateMode)
            {
                baseTextBox.SelectAll();
            }
            else
            {
                // set the text insertion point to the end of the test
                baseTextBox.Select(baseTextBox.Text.Length, 0);
            }
        }

        protected override System.Object GetControlValue()
        {
            GBTextBox textbox = Control as GBTextBox;
            object value = textbox.Text;

            // Text equal to NullText becomes DBNull. For example, an empty box with NullText ""
            // stores DBNull.
            if (value is null || value.Equals(NullText))
            {
                return Convert.DBNull;
            }
            if ((format is not null) && (format.Length > 0) && (parseMethod is not null) && (FormatInfo is not null))
            {
                // Worked example: a decimal column with format "N2" and a German FormatInfo parses
                // "1234,5" to 1234.5 and shows "1.234,50".
                value = parseMethod.Invoke(null, new object[] { textbox.Text, FormatInfo });
                if (value is IFormattable)
                {
                    textbox.Text = ((IFormattable)value).ToString(format, formatInfo);
                }
                else
                {
                    textbox.Text = value.ToString();
                }
            }
            else if ((typeConverter is not null) && typeConverter.CanConvertFrom(typeof(string)))
            {
                // The text is round-tripped through the converter. For an int, "007" becomes 7 and
                // the box shows "7".
                value = typeConverter.ConvertFromString(value.ToString());
                textbox.Text = typeConverter.ConvertToString(value);
            }
            // When neither path applies, the raw string is returned.
            return value;

        }

        protected override void SetDataGridInColumn(DataGrid g)
        {
            base.SetDataGridInColumn(g);
            // Maximale Textlänge
            DataTable table = g.DataSource as DataTable;
            if (!(table is null))
            {
                DataColumn dataColumn = table.Columns[this.MappingName];
                if ((dataColumn is not null) && (dataColumn.MaxLength > 0))
                {
                    ((TextBox)this.edit).MaxLength = dataColumn.MaxLength;
                }
            }
        }
    }
}
