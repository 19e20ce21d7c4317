/*
 * Formats a field or property value with a .NET composite format string, using either the current
 * culture or a German culture whose decimal separator is replaced. IsFormatable starts out
 * accepting any object, and subclasses can narrow it.
 */
using System;
using System.Globalization;

namespace VELVORA.GEObüro.IO
{
    [AttributeUsage( AttributeTargets.Field | AttributeTargets.Property )]
    public class FieldFormatAttribute : Attribute
    {
        public string Format { get; private set; }
        public string DecimalPointSeparatur { get; private set; }
        public Func<object, bool> IsFormatable { get; protected set; }

        public FieldFormatAttribute( string format, string decimalPointSeparatur = null )
        {
            IsFormatable = o => true;

            DecimalPointSeparatur = decimalPointSeparatur;
            Format = format;
        }

        public virtual string FormatValue( object value )
        {
            // A new de-DE CultureInfo without user overrides is writable, so its separator can be
            // changed without touching the shared CurrentCulture. For example, format "F2" with
            // separator "." turns 3.5 into "3.50".
            var culture = DecimalPointSeparatur == null
                ? CultureInfo.CurrentCulture
                : new CultureInfo( "de-DE", false );

            if ( DecimalPointSeparatur != null )
            {
                culture.NumberFormat.NumberDecimalSeparator = DecimalPointSeparatur;
            }

            return string.Format( culture, "{0:" + Format + "}", value );
        }
    }
}
