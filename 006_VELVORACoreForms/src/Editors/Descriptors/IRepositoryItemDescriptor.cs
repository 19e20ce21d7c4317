using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors.Descriptors
{
    /// <summary>
    /// Abstraktion welche genutzt wird damit der RepositoryItemFactory einen generischen DescriptorService berekommen kann
    /// </summary>
    public interface IRepositoryItemDescriptor
    {
        /// <summary>
        /// Returns the member displayed for rows of the named table.
        /// </summary>
        string GetDisplayMember(string tabellenName);

        void SetAppearanceByValue(RepositoryItem item, object value);
    }
}
