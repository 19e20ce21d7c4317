/*
 * Read-only settings the document management works with. They cover paths for temp files, cache,
 * store and direct files, the licence flag, the storage target, the user, the remark prompts for
 * reading and writing, and a maximum file size.
 */
namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Settings of the document store.
    /// </summary>
    public interface IDokumentenManagementInfo
    {
        string TempPfad { get; }
        bool IsLizensiert { get; }
        AblageMedium DokumentAblageZiel { get; }
        bool KeineGeldbeträge { get; }
        string DokumentenCachePath { get; }
        DrucklisteLöschen DrucklisteDelete { get; }
        string AblagePfad { get; }
        string DateiDirektPfad { get; }
        int UserId { get; }
        bool ActiveFilestream { get; }
        string UserName { get; }
        BemerkungEingabe DokumentLesenBemerkung { get; }
        BemerkungEingabe DokumentSchreibenBemerkung { get; }
        int MaxDateiGröße { get; }
    }
}
