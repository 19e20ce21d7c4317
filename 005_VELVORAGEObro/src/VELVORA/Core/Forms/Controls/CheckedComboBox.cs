using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box with a drop-down list of check boxes (listBox). The text box shows the checked items; Value is
    /// the value that derived boxes build from them. Closing the list updates the text (rebuildTextBox) and raises
    /// ValueChanged.
    /// </summary>
    public class CheckedComboBox : UserControl
    {
        protected TextBox m_editbox;
        protected CheckedListBox listBox;
        private readonly Button knopf;
        private readonly ToolStripDropDown dropDown;
        private readonly ToolStripControlHost host;
        private string value = "";

        public event EventHandler ValueChanged;

        public CheckedComboBox()
        {
            m_editbox = new TextBox { Dock = DockStyle.Fill };
            knopf = new Button { Dock = DockStyle.Right, Width = 18, Text = "▾", TabStop = false };
            listBox = new CheckedListBox { BorderStyle = BorderStyle.None, IntegralHeight = false };
            host = new ToolStripControlHost(listBox) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (_, __) =>
            {
                rebuildTextBox();
                OnValueChanged();
            };
            knopf.Click += (_, __) => Aufklappen();

            Controls.Add(m_editbox);
            Controls.Add(knopf);
            Height = m_editbox.PreferredHeight;
        }

        /// <summary>
        /// Height of the drop-down list in pixels.
        /// </summary>
        [DefaultValue(150)]
        public int DropDownHeigth { get; set; } = 150;

        /// <summary>
        /// Width of the drop-down list in pixels; 0 or less: the width of the box.
        /// </summary>
        [DefaultValue(0)]
        public int DropDownWidth { get; set; }

        public bool ReadOnly
        {
            get => m_editbox.ReadOnly;
            set => m_editbox.ReadOnly = value;
        }

        public virtual string Value
        {
            get => value;
            set
            {
                this.value = value ?? "";
                OnValueChanged();
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get => m_editbox?.Text ?? "";
            set
            {
                if (m_editbox != null)
                    m_editbox.Text = value;
            }
        }

        /// <summary>
        /// Shows the checked items in the text box, joined by blanks.
        /// </summary>
        protected virtual void rebuildTextBox()
        {
            m_editbox.Text = string.Join(" ", listBox.CheckedItems.Cast<object>().Select(o => o.ToString()));
        }

        protected virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Aufklappen()
        {
            if (dropDown.Visible)
            {
                dropDown.Close();
                return;
            }
            host.Size = new System.Drawing.Size(DropDownWidth > 0 ? DropDownWidth : Width, DropDownHeigth);
            listBox.Size = host.Size;
            dropDown.Show(this, 0, Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
