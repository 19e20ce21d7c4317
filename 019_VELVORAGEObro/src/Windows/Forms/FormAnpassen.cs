/*
 * Lets the user change visibility, text color, background color and text of the GBLabel and
 * TabPage controls in a given control tree. The constructor that takes a control collects those
 * controls into the combo box and sorts them by Text. Choosing an entry wraps that control in a
 * PropertyEditItem and shows it in a PropertyGrid. Changes made in the grid go straight to the
 * live control, so there is no separate apply step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Drawing;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormAnpassen : ModalForm
    {
        private Container components;
        private System.Windows.Forms.ComboBox comboBox1;
        private PropertyGrid pg;

        public FormAnpassen()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
            // The grid is created here rather than in InitializeComponent, so the designer
            // resources do not touch it.
            this.pg = new PropertyGrid();
            this.pg.Dock = DockStyle.Fill;
            this.Controls.Add(this.pg);
            // Index 0 puts the grid at the front of the z-order, which WinForms docks last, so
            // Fill takes only the space the other docked controls leave.
            this.Controls.SetChildIndex(this.pg, 0);
        }

        public FormAnpassen(Control c) : this()
        {
            addControl(c);
            // Entries are the controls themselves, so the list shows each control's Text.
            comboBox1.DisplayMember = "Text";
            // The items are copied into an ArrayList, sorted with myComparerClass and added back,
            // because the combo box items cannot be sorted with a custom comparer in place.
            ArrayList l = new ArrayList(comboBox1.Items);
            l.Sort(new myComparerClass());
            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(l.ToArray());
        }

		#region dispose and code generated regions

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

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
		#region event handler

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The wrapper exposes only four properties in the grid, and each setter writes
			// straight through to the selected control.
			this.pg.SelectedObject = new PropertyEditItem((Control) this.comboBox1.SelectedItem);
		}
		#endregion
		#region help methodes

		/// <summary>
		/// fuegt dem edit-dialog dieses control hinzu, falls control
		/// ein GBLabel oder eine TabPage ist, und arbeitet alle subcontrols ab
		/// </summary>
		private void addControl(Control c)
		{
            // A control is added only if it matches, but the loop below always descends into its
            // children, so a label inside a panel is still found.
            if (c is VELVORA.GEObüro.Windows.Forms.Controls.GBLabel || c is TabPage)
				this.comboBox1.Items.Add(c);
			foreach(Control subc in c.Controls)
			{
				this.addControl(subc);
			}
		}
		#endregion
		#region nested classes

		/// <summary>
		/// wird in einem propertygrid als selecetedobject verwendet,
		/// bietet die anzeigbaren properties sichtbarkeit, farbe, hintergrundfarbe und text
		/// </summary>
		#region nested classes
		private class PropertyEditItem
		{
			#region member variables
			
			/// <summary>
			/// The control being edited; every property below reads and writes it directly.
			/// </summary>
			private Control control = null;
			#endregion
			#region properties

			public bool Sichtbar
			{
				get
				{
					return this.control.Visible;
				}
				set
				{
					this.control.Visible = value;
				}
			}

			public Color Textfarbe
			{
				get
				{
					return this.control.ForeColor;
				}
				set
				{
					this.control.ForeColor = value;
				}
			}

			public Color Hintergrundfarbe
			{
				get
				{
					return this.control.BackColor;
				}
				set
				{
					this.control.BackColor = value;
				}
			}

			public string Text
			{
				get
				{
					return this.control.Text;
				}
				set
				{
					this.control.Text = value;
				}
			}
			#endregion
			#region overloaded constructors

			public PropertyEditItem(Control c)
			{
				this.control = c;
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// vergleicht die texte der controls
		/// </summary>
		#region nested classes
		public class myComparerClass : IComparer
		{
			#region members implemented by IComparer			
			/// <summary>
			/// Compares by culture and case; both items must be Controls or the cast throws.
			/// </summary>
			int IComparer.Compare(object x, object y) => string.Compare(((Control)x).Text, ((Control)y).Text);
			#endregion
			#region constructors
			public myComparerClass()
			{
			}
			#endregion
		}
		#endregion
		#endregion
	}
}
