/*
 * Lets users type a time of day as H:MM or HH:MM in a DevExpress text editor and converts between
 * that text and the bound value. The three-argument Init filters by an optional field list and
 * then calls the two-argument Init, which sets a regular-expression mask and subscribes four
 * handlers. For display, FormatEditValue shows a DateTime as "HH:mm" and a Single as hours and
 * minutes. On Validating, the typed text is normalized to five characters "HH:MM" and, when the
 * target type is Single or Single?, turned into hours plus minutes divided by 100.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemTextEditTimeInitializer
        : IRepositoryItemTextEditInitializer
    {
        /// <summary>
        /// A null list means every field name qualifies.
        /// </summary>
        private List<String> timeFields;

        /// <summary>
        /// Without a field list every editor it initializes gets the time setup.
        /// </summary>
        public RepositoryItemTextEditTimeInitializer() : this(null)
        {
        }

        public RepositoryItemTextEditTimeInitializer(List<String> timeFields)
        {
            this.timeFields = timeFields;
        }

        public void Init(RepositoryItemTextEdit edit, String fieldName, Type dataType)
        {
            // A null list or a null field name applies the setup unconditionally; otherwise only
            // names in the list do.
            if (timeFields == null || fieldName == null || timeFields.Contains(fieldName))
            {
                Init(edit, dataType);
            }
        }

        /// <summary>
        /// Without a data type the type of the editor's first data binding decides how the time is
        /// stored.
        /// </summary>
        public void Init(RepositoryItemTextEdit edit, Type dataType = null)
        {
            edit.Mask.MaskType = MaskType.RegEx;
            // Hours 0 to 23 with an optional leading zero, a colon, then minutes 00 to 59: "7:05"
            // and "23:59" match, "24:00" does not.
            edit.Mask.EditMask = @"(0?\d|1\d|2[0-3])\:[0-5]\d";
            edit.Mask.ShowPlaceHolders = true;
            edit.Mask.UseMaskAsDisplayFormat = true;
            edit.AllowNullInput = DefaultBoolean.True;
            // Handlers are added, not replaced, so each Init call on the same editor adds another
            // set.
            edit.KeyPress += Edit_KeyPress;
            edit.EditValueChanged += Edit_EditValueChanged;
            edit.FormatEditValue += Edit_FormatEditValue;
            // The lambda captures dataType, so the type given here, even null, is used at every
            // validation of this editor.
            edit.Validating += (sender, cancelEventArgs) => Edit_Validating_SetBindableEditValue(sender, cancelEventArgs, dataType);
        }

        private void Edit_EditValueChanged(object sender, EventArgs e)
        {
            // Only ChangingEventArgs carry the new value; with other argument types the value is
            // left alone.
            var args = e as ChangingEventArgs;
            if (args != null && ShouldNullEdit(args))
            {
                ((BaseEdit)sender).EditValue = null;
            }
        }

        private Boolean ShouldNullEdit(ChangingEventArgs args)
        {
            // DBNull and the empty string both count as "no time" and become null, which
            // AllowNullInput permits.
            return DBNull.Value.Equals(args.NewValue) || (args.NewValue is String && string.IsNullOrEmpty((String)args.NewValue));
        }

        private void Edit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // Both formatters run, but each returns early unless the value has its type, so at
            // most one of them sets e.Value.
            FormatEditValueDateTime(e);
            FormatEditValueFloat(e);
        }

        private void FormatEditValueFloat(ConvertEditValueEventArgs e)
        {
            if (!(e.Value is Single))
            {
                return;
            }
            var f = (Single)e.Value;
            // For example 7.3f gives hour 7 and minutes Math.Round(29.99…) = 30, shown as "07:30".
            e.Value = FloatToTimeString(f);
            e.Handled = true;
        }

        private void FormatEditValueDateTime(ConvertEditValueEventArgs e)
        {
            if (!(e.Value is DateTime))
            {
                return;
            }
            var dateTime = (DateTime)e.Value;
            e.Value = dateTime.ToString("HH:mm");
            e.Handled = true;
        }

        /// <summary>
        /// Converts only non-empty string input; e.Cancel is always false, so validation never
        /// keeps focus in the editor.
        /// </summary>
        private void Edit_Validating_SetBindableEditValue(object sender, CancelEventArgs e, Type dataType)
        {
            var edit = (TextEdit)sender;
            if (IsEditValueTypeOfString(edit))
            {
                // An explicit type passed to Init wins over the type found through data binding.
                dataType = GetDataType(dataType, edit);
                edit.EditValue = GetBindableEditValue(edit, dataType);
            }
            e.Cancel = false;
        }

        private Type GetDataType(Type dataType, TextEdit edit)
        {
            if (dataType != null)
            {
                return dataType;
            }
            return GetDataBindingType(edit);
        }

        private object GetBindableEditValue(TextEdit edit, Type dataType)
        {
            // Any type other than Single or Single?, including null when no binding type is found,
            // stores the normalized "HH:MM" text.
            if(!IsFloat(dataType))
            {
                return GetTimeTextForEdit(edit);
            }
            return GetBindableFloatEditValue(edit);
        }

        /// <summary>
        /// Reads only the first binding and looks the field up as a property of the data source
        /// object's own type; anything not found that way yields null.
        /// </summary>
        private Type GetDataBindingType(TextEdit edit)
        {
            if (edit.DataBindings.Count == 0)
            {
                return null;
            }
            var binding = edit.DataBindings[0];
            var dataSource = binding.DataSource;
            var fieldName = binding.BindingMemberInfo.BindingField;
            if (dataSource == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }
            var property = dataSource.GetType().GetProperty(fieldName);
            return property != null ? property.PropertyType : null;
        }

        private Boolean IsFloat(Type dataType)
        {
            return dataType == typeof(Nullable<Single>) || dataType == typeof(Single);
        }

        private object GetBindableFloatEditValue(TextEdit edit)
        {
            return GetFloatFromTimeText(GetTimeTextForEdit(edit));
        }

        private static Single GetFloatFromTimeText(string text)
        {
            var strings = text.Split(':');
            var hours = Convert.ToInt32(strings[0]);
            var minutes = Convert.ToInt32(strings[1]);
            // Minutes are kept as hundredths, not fractions of an hour: "07:30" gives 7 + 30/100 =
            // 7.3f.
            return hours + (minutes / 100f);
        }

        
        /// <summary>
        /// With '_' as placeholder, "7:3" becomes "07:3", then "07:3__", then "07:300", and the
        /// first five characters give "07:30".
        /// </summary>
        private string GetTimeTextForEdit(TextEdit edit)
        {
            var input = GetInput(edit);
            input = RemoveWhitespace(input);
            input = AddLeadingZero(input);
            char placeholder = GetPlaceHolder(edit);
            input += "__";
            input = ReplaceSpaceholdersWith0(input, placeholder);
            return input.Substring(0, 5);
        }

        private static char GetPlaceHolder(TextEdit edit)
        {
            return edit.Properties.Mask.PlaceHolder;
        }

        /// <summary>
        /// Both '.' and ',' are rewritten to ':' before the mask sees them, so typing "7.30" enters
        /// "7:30".
        /// </summary>
        private void Edit_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '.':
                case ',':
                    e.KeyChar = ':';
                    e.Handled = false;
                    break;
            }

        }

        private Boolean IsEditValueTypeOfString(TextEdit edit)
        {
            // Null, empty or non-string values skip the conversion in Validating.
            return edit.EditValue is String && !string.IsNullOrEmpty(edit.EditValue as string);
        }

        private String GetInput(TextEdit edit)
        {
            return (String)edit.EditValue;
        }

        private String ReplaceSpaceholdersWith0(String text, char placeholder)
        {
            return text.Replace(placeholder, '0');
        }

        private String RemoveWhitespace(String text)
        {
            return new string(text.Where(c => !Char.IsWhiteSpace(c)).ToArray());
        }

        private String AddLeadingZero(String text)
        {
            return HasLeadingZero(text) ? text : text.Insert(0, "0");
        }

        private Boolean HasLeadingZero(String text)
        {
            var timeSeparator = new[] { ':' };
            // True when the colon is at index 2 or later, so "12:00" stays as it is and "7:30"
            // gets a "0" in front.
            return text.IndexOfAny(timeSeparator) >= 2;
        }

        private String FloatToTimeString(float value)
        {
            var hour = (int)value;
            // The fractional part times 100 is rounded, which absorbs float error such as
            // 0.2999999.
            var minutes = (int)Math.Round((value - hour) * 100, 0);
            return string.Format("{0:D2}:{1:D2}", hour, minutes);
        }
    }
}
