using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Lets the user pick one of several objects (files, folders) from a list; a double click
    /// picks and closes like OK. The first entry starts selected.
    /// </summary>
    public class ObjektListBoxForm : OkCancelFormOld
    {
        private readonly ListBox listBox;

        public ObjektListBoxForm(ArrayList objekte)
        {
            Text = "Auswahl";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(500, 300);

            listBox = new ListBox
            {
                Name = "listBoxObjekte",
                Location = new Point(8, 8),
                Size = new Size(ClientSize.Width - 16, buttonOk.Top - 16),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                IntegralHeight = false
            };
            listBox.Items.AddRange(objekte.ToArray());
            if (listBox.Items.Count > 0)
            {
                listBox.SelectedIndex = 0;
            }
            listBox.DoubleClick += (sender, e) =>
            {
                if (listBox.SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.Add(listBox);
        }

        /// <summary>
        /// The picked object, or null when none is selected.
        /// </summary>
        public object SelectedItem => listBox.SelectedItem;
    }
}
