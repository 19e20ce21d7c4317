/*
 * SQL expression snippets giving the current server time converted to Central European time, for
 * embedding in queries; datetime2(0) drops fractional seconds and the date form drops the time.
 */
namespace VELVORA.Core.Data.Queries {
    public class DbDate {
        
        private const string zone = "Central European Standard Time";
        
        public const string GetDateTime = "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')";
        
        public static string GetDateTime2 => "CAST(SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time' AS datetime2)";

        public static string GetDate => "CAST(SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time' AS date)";
    }
}
