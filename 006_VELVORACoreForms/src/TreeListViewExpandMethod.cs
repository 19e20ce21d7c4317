using System;

namespace VELVORA.Core.Forms
{
    [Serializable]
    public enum TreeListViewExpandMethod
    {
        /// <summary>
        /// Selects which double-click expands a node. None disables expanding by double-click.
        /// ButtonClicked expands or collapses on a click left of the node's text (where its
        /// button stands); ExpandAll expands the node with all its sub-nodes on a double-click.
        /// </summary>
        IconDbleClick,
        EntireItemDbleClick,
        ItemOnlyDbleClick,
        None,
        ButtonClicked,
        ExpandAll
    }
}
