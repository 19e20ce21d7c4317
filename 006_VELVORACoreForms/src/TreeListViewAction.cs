/*
 * Cause of a tree list view event: keyboard, mouse, collapse, expand or unknown.
 */
using System;

namespace VELVORA.Core.Forms
{
    [Serializable]
    public enum TreeListViewAction
    {
        ByKeyboard,
        ByMouse,
        Collapse,
        Expand,
        Unknown
    }
}
