/*
 * Attribute carrying an integer sort order, set once through the constructor.
 */
using System;


namespace VELVORA.Core
{
    public class SortOrderAttribute : Attribute
    {
        public readonly int SortOrder;
        public SortOrderAttribute(int sortOrder)
        {
            SortOrder = sortOrder;
        }
    }
}
