/*
 * No sorting, or sorting by name or id in either direction.
 */
namespace VELVORA.Core.Forms.DynamicTypeDescriptor
{
    public enum SortOrder
    {
        None,
        ByNameAscending,
        ByNameDescending,
        ByIdAscending,
        ByIdDescending
    }
}
