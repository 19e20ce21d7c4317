using System;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// Flags-Enum für erlaubte Docking-Positionen
    /// </summary>
    [Flags]
    public enum AllowedDockLocation : byte
    {
        /// <summary>
        /// Docking in oberster Position erlaubt 
        /// </summary>
        Top = 1,

        /// <summary>
        /// Docking in links Position erlaubt 
        /// </summary>
        Left = 2,

        /// <summary>
        /// Docking in unterste Position erlaubt 
        /// </summary>
        Bottom = 4,

        /// <summary>
        /// Docking in rechter Position erlaubt 
        /// </summary>
        Right = 8,

        /// <summary>
        /// Floating ist bereits erlaubt
        /// </summary>
        Floating = 16,
    }

    /// <summary>
    /// Indicates the position of the tool window in relation to the document window. 
    /// </summary>
    public enum DockLocation:byte
    {
        /// <summary>
        /// Tool window is shown at the top of the document. 
        /// </summary>
        Top = 1,

        /// <summary>
        /// Tool window is shown at the left of the document. 
        /// </summary>
        Left = 2,

        /// <summary>
        /// Tool window is shown at the bottom of the document. 
        /// </summary>
        Bottom = 3,

        /// <summary>
        /// Tool window is shown at the right of the document. 
        /// </summary>
        Right = 4,

        /// <summary>
        /// Tool window can be floated above the parent form.. 
        /// </summary>
        Floating = 5,
    };
}
