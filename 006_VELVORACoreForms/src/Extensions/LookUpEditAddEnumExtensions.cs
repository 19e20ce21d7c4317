/*
 * Fills a lookup editor with every value of the enum type T. Each entry stores the integer value
 * as the key and the type converter's text as the display. Headers and lines are hidden and the
 * null text is blank, so the editor shows a plain list of names, and its EditValue must be an int.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;

namespace VELVORA.Core.Forms.Extensions;

public static class LookUpEditAddEnumExtensions {

    public static void AddEnum<T>(this RepositoryItemLookUpEdit edit) where T : struct,IConvertible {

        edit.Columns.AddRange(new LookUpColumnInfo[]{
        new LookUpColumnInfo("Value","Name"),
        });

        edit.NullText = "";
        edit.ShowHeader = false;
        edit.ShowLines = false;
        var lines = new List<KeyValuePair<int, string>>();
        var enumType = typeof(T);
        var enumValues = Enum.GetValues(enumType);
        var typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(enumType);
        foreach (T value in enumValues) {
            var displayText = typeConverter.ConvertToString(value);
            lines.Add(new KeyValuePair<int, string>(Convert.ToInt32(value), displayText));
        }
        edit.DataSource = lines;
        edit.DisplayMember = "Value";
        edit.ValueMember = "Key";
    }
}
