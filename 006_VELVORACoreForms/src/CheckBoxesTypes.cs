using System;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Chooses whether nodes show no check boxes, independent ones, or ones that propagate to
    /// related nodes. Manual boxes do not propagate either and are left to the owner's
    /// OnItemCheck; UncheckedOnly propagates only unchecking to the sub-nodes.
    /// </summary>
    [Serializable]
    public enum CheckBoxesTypes
    {
        None,
        Simple,
        Recursive,
        Manual,
        UncheckedOnly
    }
}
