/*
 * A user control that pairs a checked list box with up and down buttons, so the user can reorder
 * entries. Each button swaps the selected entry with its neighbour, carries the check marks along,
 * and keeps the moved entry selected.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using VELVORA.Core.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public class GBSortableListbox : GBControl
	{
		private DevExpress.XtraEditors.SimpleButton btnDown;
		private DevExpress.XtraEditors.SimpleButton btnUp;
		private GBPanel panelSort;
    /// <summary>
    /// Public so callers can fill the list and read its order and check states directly.
    /// </summary>
    public CheckedListBox Liste;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private Container components = null;

    public GBSortableListbox()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBSortableListbox));
			this.panelSort = new VELVORA.Core.Forms.GBPanel();
			this.btnDown = new DevExpress.XtraEditors.SimpleButton();
			this.btnUp = new DevExpress.XtraEditors.SimpleButton();
			this.Liste = new System.Windows.Forms.CheckedListBox();
			((System.ComponentModel.ISupportInitialize)(this.panelSort)).BeginInit();
			this.panelSort.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSort
			// 
			this.panelSort.Controls.Add(this.btnDown);
			this.panelSort.Controls.Add(this.btnUp);
			resources.ApplyResources(this.panelSort, "panelSort");
			this.panelSort.Name = "panelSort";
			// 
			// btnDown
			// 
            resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
			this.btnDown.Name = "btnDown";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
			this.btnUp.Name = "btnUp";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// Liste
			// 
			this.Liste.CheckOnClick = true;
			resources.ApplyResources(this.Liste, "Liste");
			this.Liste.Name = "Liste";
			// 
			// GBSortableListbox
			// 
			this.Controls.Add(this.Liste);
			this.Controls.Add(this.panelSort);
			this.Name = "GBSortableListbox";
      resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.panelSort)).EndInit();
			this.panelSort.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Moves the selected entry one place down by swapping the item objects, then swapping the
		/// two check states.
		/// </summary>
		private void btnDown_Click(object sender, EventArgs e)
		{
			
			int j=0;

			// With 5 entries and index 2 selected, 2 < 4 passes and entries 2 and 3 swap. The last
			// entry (4) or no selection (-1) does nothing.
			if(Liste.SelectedIndex<Liste.Items.Count-1 && Liste.SelectedIndex>-1)
			{
   
							
				Object oItem = Liste.Items[Liste.SelectedIndex];            
				Liste.Items[Liste.SelectedIndex] = Liste.Items[Liste.SelectedIndex+1];            
				Liste.Items[Liste.SelectedIndex+1] = oItem;

				j=Liste.SelectedIndex+1;
			
				// The check state is swapped separately from the item swap above.
				CheckState oCheck = Liste.GetItemCheckState(j);

              
				Liste.SetItemCheckState(j, Liste.GetItemCheckState(Liste.SelectedIndex));

				Liste.SetItemCheckState(Liste.SelectedIndex, oCheck);

				Liste.Refresh();
				// Moves the selection to the new position, so repeated clicks keep moving the same
				// entry.
				Liste.SelectedIndex = j;
			}
		}

		/// <summary>
		/// The upward counterpart, using the same swap order with the entry above.
		/// </summary>
		private void btnUp_Click(object sender, EventArgs e)
		{
			
			int j=0;

			// Index 0 or no selection (-1) fails this test, so nothing moves.
			if(Liste.SelectedIndex>0)
			{
   
							
				Object oItem = Liste.Items[Liste.SelectedIndex-1];            
				Liste.Items[Liste.SelectedIndex-1] = Liste.Items[Liste.SelectedIndex];            
				Liste.Items[Liste.SelectedIndex] = oItem;

				j=Liste.SelectedIndex-1;
			
				CheckState oCheck = Liste.GetItemCheckState(j);

              
				Liste.SetItemCheckState(j, Liste.GetItemCheckState(Liste.SelectedIndex));

				Liste.SetItemCheckState(Liste.SelectedIndex, oCheck);

				Liste.Refresh();
				Liste.SelectedIndex = j;
			}
		}
	}
}
