namespace VELVORA.KommandoParser
{
    /// <summary>
    /// A token of a command parser's scanner.
    /// </summary>
    public class Token
    {
        public int kind;
        public int line;
        public int col;
        /// <summary>The token's text.</summary>
        public string val;
        /// <summary>The token's text together with the white space read before it.</summary>
        public string readedVal;
    }
}
