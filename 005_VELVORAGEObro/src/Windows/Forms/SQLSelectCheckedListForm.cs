/*
 * An OK/Cancel dialog that shows ValuePair items in a list that checks on click. Callers fill it
 * with SetDataSource, may preset the checks by assigning CheckedValues, and read the checked
 * values back from CheckedValues. SetDataSource has to come before the assignment, because the
 * setter only changes items already in the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using VELVORA.GEObüro.Drawing.Design;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class SQLSelectCheckedListForm : OkCancelFormOld
	{
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Liefert alle Selektierten Ids aus der SQLListBox.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public int[] CheckedValues
		{
			get
			{
				if(base.DesignMode)
					return null;
				// The array is sized to the checked count and filled in list order. For example,
				// with items 3, 7 and 9 where 7 and 9 are checked, the result is [7, 9].
				int[] checkedvalues = new int[checkedListBox1.CheckedItems.Count];
				int i = 0;
				foreach(ValuePair vp in checkedListBox1.CheckedItems)
				{
					checkedvalues[i] = vp.Value;
					i++;
				}
				return checkedvalues;
			}
			set
			{
                ArrayList selectedValues;
                // A null value unchecks every item.
                if (value == null)
                {
                    selectedValues = new ArrayList();
                }
                else
                {
                    selectedValues = new ArrayList(value);
                }
                for (int i = 0; i < checkedListBox1.Items.Count; i++)
				{
					ValuePair vp = (ValuePair)checkedListBox1.Items[i];
					// Values with no matching item are ignored, and duplicate values have no extra
					// effect.
					bool isChecked = selectedValues.Contains(vp.Value);
					checkedListBox1.SetItemChecked(i, isChecked);
				}
			}
		}

		/// <summary>
		/// Konstruktor des Formulars.
		/// </summary>
		public SQLSelectCheckedListForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Die benutzten Ressourcen bereinigen.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLSelectCheckedListForm));
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			// 
			// checkedListBox1
			// 
			resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Name = "checkedListBox1";
			// 
			// SQLSelectCheckedListForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.checkedListBox1);
			this.Name = "SQLSelectCheckedListForm";
			this.Controls.SetChildIndex(this.checkedListBox1, 0);
			this.Controls.SetChildIndex(this.buttonOk, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.ResumeLayout(false);

		}
		#endregion

        public void SetDataSource(ArrayList list)
        {
            checkedListBox1.Items.Clear();
            // Replaces all earlier items, so any earlier checks are lost. ArrayList.ToArray throws
            // InvalidCastException if an element is not a ValuePair.
            checkedListBox1.Items.AddRange((object[])list.ToArray(typeof(ValuePair)));
        }
    }
}
