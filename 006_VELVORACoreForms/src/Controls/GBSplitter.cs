/*
 * Splitters that save and restore their layout through ISettings. GBSplitter stores a two-element
 * array of its collapsed flag and SplitPosition, and toggles the collapse state on restore only
 * when the saved flag differs. GBSplitterInvisible stores only its position and keeps a restored
 * value pending in splitPosition until the next visibility change applies it.
 */
namespace VELVORA.Core.Forms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using VELVORA.Core.Contracts.Settings;

    /// <summary>
    /// A splitter that can actually hide one of the controls it divides, when the user presses a collapse button.
    /// </summary>
    public class GBSplitter : NJFLib.Controls.CollapsibleSplitter, ISettings
    {
        public static Color GBBackColor;

        public GBSplitter()
        {
            if (!Designer.DesignMode)
            {
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.BackColor = Color.Transparent;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Settings
        {
            get
            {
                return new object[] { this.IsCollapsed, this.SplitPosition };
            }
            // Expects the same shape the getter produces: element 0 a bool and element 1 an int. A
            // value that is not an object array is ignored.
            set
            {
                object[] data = value as object[];
                if (data != null)
                {
                    bool collapsed = (bool)data[0];
                    this.SplitPosition = (int)data[1];
                    if (collapsed != this.IsCollapsed)
                    {
                        // ToggleState is used because IsCollapsed is only read here; calling it
                        // once flips the state to match the saved flag.
                        this.ToggleState();
                    }
                }
            }
        }
    }

    public class GBSplitterInvisible : System.Windows.Forms.Splitter, ISettings
    {
        public GBSplitterInvisible()
        {
            if (!Designer.DesignMode)
            {
                // Zero matches the DefaultValue(0) attribute on the MinSize override below, so the
                // designer treats it as the default.
                this.MinSize = 0;
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.BackColor = Color.Transparent;
            }
        }

        [DefaultValue(0)]
        public new int MinSize
        {
            get
            {
                return base.MinSize;
            }
            set
            {
                base.MinSize = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Settings
        {
            get
            {
                return this.SplitPosition;
            }
            set
            {
                if (value is int)
                {
                    // Only records the value; OnVisibleChanged applies it to SplitPosition.
                    this.splitPosition = (int)value;
                }
            }
        }

        private int splitPosition = -1; //speichert die Position des Splitters

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // -1 marks that no value is pending. The field is reset after every visibility change,
            // so a restored position is applied at most once.
            if (this.splitPosition >= 0)
            {
                this.SplitPosition = this.splitPosition;
            }
            this.splitPosition = -1;
        }
    }
}
