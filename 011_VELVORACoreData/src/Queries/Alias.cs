namespace VELVORA.Core.Data.Queries {
    
    
    /// <summary>
    /// Normalises a table alias to end in exactly one dot, so "t" and "t." both give "t."; null or
    /// empty gives "".
    /// </summary>
    public class Alias {
        
        public static string Format(string alias) {
            if (string.IsNullOrEmpty(alias)) {
                return string.Empty;
            }

            alias = alias.Trim();
            alias = alias.TrimEnd('.');
            alias = alias + '.'; // remove and then add trailing point

            return alias;
        }
    }
}
