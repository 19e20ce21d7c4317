/*
 * Lists edit permissions numbered from FullEdit = 0 to ReadOnly = 3.
 */
namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor.Enumerations
{
    public enum EditLevel
    {
        FullEdit,
        AddOnly,
        RemoveOnly,
        ReadOnly
    }
}
