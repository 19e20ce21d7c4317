using System;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Chooses whether nodes show no check boxes, independent ones, or ones that propagate to
    /// related nodes.
    /// </summary>
    [Serializable]
    public enum CheckBoxesTypes
    {
        None,
        Simple,
        Recursive
    }
}
