namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Settings of the document store.
    /// </summary>
    public interface IDokumentenManagementInfo
    {
        string TempPfad { get; }
        bool IsLizensiert { get; }
    }
}
