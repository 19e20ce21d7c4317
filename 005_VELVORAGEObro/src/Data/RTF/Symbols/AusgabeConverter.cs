using System;


namespace VELVORA.GEObüro.Data.Rtf.Symbols
{
    /// <summary>
    /// Turns values into template text: booleans become J/N, decimals become currency strings, all
    /// else its ToString.
    /// </summary>
    public class AusgabeConverter
    {
        public AusgabeConverter() { }

        public string Convert(object o)
        {
            // Throws on null, since the runtime type is needed before the switch.
            return Convert(o, o.GetType());
        }

        public string Convert(object o, Type type)
        {
            return Convert(o, type.Name);
        }

        public string Convert(object o, string type)
        {
            switch (type)
            {
                case "Boolean":
                    // A null Boolean is printed as "N".
                    if (o == null)
                        o = false.ToString();
                    return ToBoolean(bool.TrueString.ToLower().Equals(o.ToString().ToLower()));
                case "Decimal":
                    // A decimal is used as is; in a string, dots become commas before parsing, so "12.50" parses as
                    // 12,50 under a comma-decimal culture and fails or changes value elsewhere.
                    return ToDecimal(o is decimal ? (decimal)o : decimal.Parse(((string)o).Replace('.', ',')));
                default:
                    return o?.ToString() ?? string.Empty;
            }
        }

        private string ToBoolean(bool o)
        {
            return o ? "J" : "N";
        }

        private string ToDecimal(decimal? o)
        {
            if (!(o is decimal))
                return string.Empty;
            // Currency format follows the current thread culture.
            return o.Value.ToString("C");
        }
    }
}
