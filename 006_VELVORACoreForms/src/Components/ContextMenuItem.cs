using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// A context menu entry that may carry an icon; a separator may carry a text that serves as a
    /// heading.
    /// </summary>
    public class ContextMenuItem : MenuItem
    {
        private const string SeparatorCaption = "-";

        public ContextMenuItem()
        {
        }

        public ContextMenuItem(string text) : base(text)
        {
        }

        public ContextMenuItem(string text, EventHandler onClick) : base(text, onClick)
        {
        }

        public ContextMenuItem(string text, Image icon, Shortcut shortcut, EventHandler onClick) : base(text, onClick, shortcut)
        {
            Icon = icon;
        }

        public Image Icon { get; set; }

        /// <summary>The image list that ImageIndex points into.</summary>
        public ImageList ImageList { get; set; }

        /// <summary>What the entry stands for, for the handler of its click.</summary>
        public object Type { get; set; }

        /// <summary>Marks an entry whose check mark its click handler switches.</summary>
        public bool EnableChecked { get; set; }

        /// <summary>The index of the item's image in its owner's image list.</summary>
        public int ImageIndex { get; set; } = -1;

        public string SeparatorText { get; set; }

        public static ContextMenuItem CreateSeparator(string text = "")
        {
            return new ContextMenuItem(SeparatorCaption) { SeparatorText = text };
        }

        public bool IsSeparator()
        {
            return Text == SeparatorCaption;
        }
    }
}
