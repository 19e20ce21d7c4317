/*
 * Lets the user change visibility, colours and text of labels and tab pages inside a given control
 * tree while the program runs. The control constructor walks the tree, collects matching controls
 * into a combo box and sorts them by their Text. Picking an entry wraps that control in a
 * PropertyEditItem and shows it in a PropertyGrid that the parameterless constructor builds in
 * code. Because the wrapper passes every property straight through, changes in the grid take
 * effect on the live control at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms;
using System.Diagnostics .CodeAnalysis;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Summary description for FormAnpassen.
    /// </summary>
    [ComVisible(false)]
    [ExcludeFromCodeCoverage]
    public class FormAnpassen : ModalForm
    {
        private ComboBox comboBox1;
        private PropertyGrid pg;
        private System.ComponentModel.Container components = null;
        public FormAnpassen()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.StartPosition  = FormStartPosition.CenterParent ;
            pg = new PropertyGrid();
            pg.Dock = DockStyle.Fill;
            Controls.Add(pg);
            // Moving the grid to the front of the z-order makes it the last control docked, so its
            // Fill dock takes only the space left by other docked controls.
            Controls.SetChildIndex(pg, 0);
        }
        public FormAnpassen(Control c) : this()
        {
            addControl(c);
            // Shows each control's Text in the list instead of its ToString result.
            comboBox1.DisplayMember = "Text";
            // ComboBox.Items cannot sort with a custom comparer, so the items are copied out,
            // sorted and re-added; for example, labels "Ort" and "Name" end up as "Name", "Ort".
            ArrayList al = new ArrayList(comboBox1.Items);
            al.Sort(new myComparerClass());
            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(al.ToArray());
        }
        /// <summary>
        /// Walks depth-first, so a matching control is added before its children. The root is
        /// checked too, and a TabPage is listed along with any labels inside it.
        /// </summary>
        void addControl(Control c)
        {
            if (c is GBLabel || c is TabPage)
                comboBox1.Items.Add(c);
            foreach (Control cc in c.Controls) {
                this.addControl(cc);
            }
        }
        
        public class myComparerClass : IComparer 
        {
            int IComparer.Compare( Object x, Object y )  
            {
                // Compares Text culture-sensitively and case-sensitively. The casts hold because
                // addControl only adds Control instances.
                return string.Compare(((System.Windows.Forms.Control) x).Text, ((System.Windows.Forms.Control) y).Text);
            }
        }

        #region Hilfsklasse
        /// <summary>
        /// Gives the PropertyGrid a small object to show, so the user sees just four properties
        /// with German names rather than every property of the control. Each getter and setter
        /// reads or writes the wrapped control directly.
        /// </summary>
        private class PropertyEditItem 
        {
            public PropertyEditItem(Control c)
            {
                control = c;
            }
            Control control;

            #region Eigenschaften
            public bool Sichtbar
            {
                get
                {
                    return control.Visible;
                }
                set
                {
                    control.Visible = value;
                }
            }
            public Color Textfarbe
            {
                get
                {
                    return control.ForeColor;
                }
                set
                {
                    control.ForeColor = value;
                }
            }
            public Color Hintergrundfarbe
            {
                get
                {
                    return control.BackColor;
                }
                set
                {
                    control.BackColor = value;
                }
            }
            public string Text
            {
                get
                {
                    return control.Text;
                }
                set
                {
                    control.Text = value;
                }
            }
            #endregion
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAnpassen));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout(); 
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // FormAnpassen
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.comboBox1);
            this.Name = "FormAnpassen";
            this.ResumeLayout(false);

        }
        #endregion

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new wrapper is created on every selection, so the grid always edits the control
            // currently chosen.
            pg.SelectedObject = new PropertyEditItem((Control)comboBox1.SelectedItem);
        }
    }
}
