using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Opens the search page with the given id and fills its criteria in advance. GBSuche always
    /// reloads the page for these args, and GBUniversal sets the default values.
    /// </summary>
    public class SuchSelectEventArgs : SelectEventArgs
    {
        /// <summary>
        /// Each entry is an object[] with the column name (as in the database) at index 0 and the
        /// value at index 1; null when nothing is filled in.
        /// </summary>
        public object[] DefaultValues { get; }

        public SuchSelectEventArgs(int id, object[] defaultValues)
            : base("Suche", id)
        {
            DefaultValues = defaultValues;
        }
    }
}
