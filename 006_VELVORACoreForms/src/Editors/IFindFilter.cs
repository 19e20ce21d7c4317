using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Base;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// Interface for user code-behind classes to provide custom filter implementations
    /// </summary>
    public interface IFindFilter
    {
        /// <summary>
        /// Called whenever a find filter is applied to a data source
        /// </summary>
        void BeginFiltering(object dataSource);
        /// <summary>
        /// Called whenever a find filter is detached from a data source
        /// </summary>
        void EndFiltering(object dataSource);
        /// <summary>
        /// Returns the default input.
        /// </summary>
        string GetInitFilterInput();
        /// <summary>
        /// Returns the modified input.
        /// </summary>
        string GetFilterInput(string inputText, object dataSource);
        /// <summary>
        /// Returns what to search for.
        /// </summary>
        string GetFindFilterColumns(string filterText);

        /// <summary>
        /// Called to determine if the specified part is suitable
        /// </summary>
        bool CustomFilter(string inputText, object dataSource);
    }
}
