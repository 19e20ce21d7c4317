namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Presents the DataImportManagement.
    /// </summary>
    public interface IImport
    {
        /// <summary>
        /// Import from XML.
        /// </summary>
        void Import();
    }
}
