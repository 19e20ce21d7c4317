namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Presents the DataExportManagement.
    /// </summary>
    public interface IExport
    {
        /// <summary>
        /// Export into XML.
        /// </summary>
        void Export();
    }
}
