using System;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A row moved to another position of a grid.
    /// </summary>
    public class RowMoveEventArg : EventArgs
    {
    }
}
