using System;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.Core.ComponentModel
{
    /// <summary>
    /// Shows a password in property grids as one '*' for each character; text typed in becomes the password.
    /// </summary>
    public class PasswortConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is string passwort)
                return new string('*', passwort.Length);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
