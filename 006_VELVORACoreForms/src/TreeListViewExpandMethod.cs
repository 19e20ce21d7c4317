using System;

namespace VELVORA.Core.Forms
{
    [Serializable]
    public enum TreeListViewExpandMethod
    {
        /// <summary>
        /// Selects which double-click expands a node. None disables expanding by double-click.
        /// </summary>
        IconDbleClick,
        EntireItemDbleClick,
        ItemOnlyDbleClick,
        None
    }
}
