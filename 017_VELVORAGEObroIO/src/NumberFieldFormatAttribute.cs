/*
 * Restricts field formatting to integers: IsFormatable accepts int values and strings that parse
 * as int. FormatValue turns such strings into int, so a numeric format applies, for example format
 * "D5" turns "42" into "00042".
 */
namespace VELVORA.GEObüro.IO
{
    public class NumberFieldFormatAttribute : FieldFormatAttribute
    {
        public NumberFieldFormatAttribute( string format )
            : base( format )
        {
            // Runs after the base constructor has set IsFormatable to accept everything, and
            // replaces that rule.
            Init();
        }

        public NumberFieldFormatAttribute( string format, string decimalPointSeparatur )
            : base( format, decimalPointSeparatur )
        {
            Init();
        }

        private void Init()
        {
            IsFormatable = o =>
            {
                int _;

                return o is int || ( o is string && int.TryParse( (string) o, out _ ) );
            };
        }

        public override string FormatValue( object value )
        {
            if ( value is string )
            {
                // int.Parse throws on strings that are not integers, so IsFormatable should be
                // checked first.
                value = int.Parse( (string) value );
            }

            return base.FormatValue( value );
        }
    }
}
