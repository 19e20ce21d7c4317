using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ComponentModel;
using TabStopItemPropertyGrid = VELVORA.Core.Forms.Controls.TabStopItemPropertyGrid;

namespace VELVORA.GEObüro.Windows.Forms
{
	/// <summary>
	/// Modal dialog that shows one PropertyGrid per object, with one tab per object when a
	/// collection holds more than one, and a text filter that is applied one second after typing
	/// stops.
	/// </summary>
	public class PropertygridForm : ModalForm 
	{
		private VELVORA.Core.Forms.GBPanel panel1;
		private Core.Forms.Controls.GBButton buttonSpeichern;
		private bool propertiesChanged;

		[System.ComponentModel.DefaultValue(false)]
		[Browsable(false)]
		public bool PropertiesChanged
		{	get { return this.propertiesChanged; }}

		private System.ComponentModel.Container components;

		private TabControl tabControl;
		/// <summary>
		/// Konstruktor
		/// </summary>
		public PropertygridForm()
		{
			InitializeComponent();
			InitFilterTextBox();
			// The timer must exist with its handler before any typing, because TextChanged starts
			// it.
			InitRefreshTimer();
		}


		#region Suche
		//Verzögerung bei der Suche, damit das Control die Eingaben abarbeiten kann.
		private void InitRefreshTimer()
		{
			refreshTimer.Tick  += new EventHandler(timer_Tick);
			refreshTimer.Interval = 1000; //1 Sekunde
			// Stops a pending tick on close, so no grid rebuild runs against a closing form.
			FormClosing += (_, __) =>  StopPropertyFilter(); 
		}

		private readonly Core.Forms.Controls.GBTextBox textBoxFilter = new Core.Forms.Controls.GBTextBox("FilterTextBox");
		private readonly TextFilter filter = new TextFilter();
		private readonly Timer refreshTimer = new Timer();

		private void InitFilterTextBox()
		{
			this.textBoxFilter.ActivePrompt = true;
			this.textBoxFilter.PromptText = "Filter";
			this.textBoxFilter.Dock = DockStyle.Top;
			textBoxFilter.TextChanged += textBoxFilter_TextChanged;
			Controls.Add(this.textBoxFilter);
			// Focus is set on Shown rather than in the constructor because the control can only
			// take focus once the form is visible.
			Shown += (_, __) => this.textBoxFilter.Focus();
		}

		//Wird vom Timer periodisch aufgerufen.
		private void timer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each pause in typing filter exactly once instead of once per
			// second.
			StopPropertyFilter();
			FilterProperties();
		}

		private void StopPropertyFilter()
		{
			this.refreshTimer.Stop();
		}

		private void textBoxFilter_TextChanged(object sender, EventArgs e)
		{
			// Stop followed by Start restarts the interval. Three keys typed 0.5 s apart filter
			// once, 1 s after the last key.
			StopPropertyFilter();
			this.refreshTimer.Start();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				refreshTimer.Stop(); //Stellt sicher, dass der Timer abgeschaltet wird.
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertygridForm));
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.buttonSpeichern = new VELVORA.Core.Forms.Controls.GBButton();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonSpeichern);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// buttonSpeichern
			// 
			resources.ApplyResources(this.buttonSpeichern, "buttonSpeichern");
			this.buttonSpeichern.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonSpeichern.Name = "buttonSpeichern";
			this.buttonSpeichern.UseVisualStyleBackColor = false;
			this.AcceptButton = this.buttonSpeichern;
			// 
			// PropertygridForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Name = "PropertygridForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Initialisiert die internen Komponenten, die verwendet werden,
		/// um das angegebene Property-Objekt darzustellen
		/// </summary>
		/// <param name="o">Das darzustellende Property-Object</param>
		public void SetPropertyObject(object o)
		{
			if (o is ICollection)
			{
				//PropertyControl wird gesetzt
				this.tabControl = null;
				// Only more than one element gets tabs. One element goes straight onto the form,
				// and an empty collection adds no grid.
				if (((ICollection)o).Count > 1)
				{
					this.tabControl = new System.Windows.Forms.TabControl();
					this.tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
					// 
					// tabControl
					// 
					this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
					this.tabControl.Name = "tab";
				}

				foreach (Object propertyObject in ((ICollection)o))
					this.addPropertyObject(propertyObject, this.tabControl);

				if (this.tabControl != null)
				{
					// The tab control is added only after all pages are filled.
					this.Controls.Add(this.tabControl);
					setChildIndex(this.tabControl);
				}
			}
			else
				this.addPropertyObject(o, null);
		}
        #region Filter

        /// <summary>
        /// Beim wechsel der Propertygrid filteredPropertyGrid muss der . Wert übernommen werden
        /// </summary>
        void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
				FilterProperties();
		}

		/// <summary>
		/// Setzte den Filter mit dem Inhalt textBoxFilter und löschte die FilteredProps
		/// </summary>
		private void FilterProperties()
		{
            // Set before the new grid is built, since this same TextFilter instance is registered
            // in each FilterTypeDescriptor's Filters.
            filter.Text = textBoxFilter.Text as string;
			Control selectedTab; //Entweder der selektierte Tab im TabControl oder das Formular wenn es keinen Tab gibt.
			if (tabControl != null)
				selectedTab= this.tabControl.SelectedTab;
			else
				selectedTab = this;
			// Takes the grid among the children of the selected tab page or of the form and keeps its position.
			PropertyGrid oldPropertyGrid = null;
			foreach (Control child in selectedTab.Controls)
				if (child is PropertyGrid) { oldPropertyGrid = (PropertyGrid)child; break; }
			int childIndex = selectedTab.Controls.GetChildIndex(oldPropertyGrid);
			selectedTab.Controls.Remove(oldPropertyGrid);
			// The grid is replaced rather than refreshed, and the new one keeps the old grid's
			// object and name.
			PropertyGrid filteredPropertyGrid = createPropertygrid();
			filteredPropertyGrid.SelectedObject = oldPropertyGrid.SelectedObject;
			//Name muss gesetzt werden, damit es, gemäß setChildIndex, an der richtigen
			//Stelle in der Control-Hierarchie eingefügt wird.
			filteredPropertyGrid.Name = oldPropertyGrid.Name;
			selectedTab.Controls.Add(filteredPropertyGrid);
			selectedTab.Controls.SetChildIndex(filteredPropertyGrid, childIndex);
			// With filter text, every item is expanded so matches inside categories are visible.
			if  (filter.Text != null && filter.Text.Length > 0)
				filteredPropertyGrid.ExpandAllGridItems();
			else
				filteredPropertyGrid.CollapseAllGridItems();
		}

	

        #endregion

        /// <summary>
        /// Fügt die Property-Ansicht für das Angegebene Objekt hinzu.
        /// </summary>
        /// <param name="propertyObject">Darzustellendes PropertyObjekt</param>
        /// <param name="tabControl">Wenn das Objekt einer mehrfachselektion angehoert , dann muss durch tabcontrol abgebildet werden</param>
        /// <returns>Die erzeugte Propertygrid</returns>
        private PropertyGrid addPropertyObject(Object propertyObject, TabControl tabControl)
		{
			// Only FilterTypeDescriptor objects are tied to the filter.
			if (propertyObject is FilterTypeDescriptor)
				((FilterTypeDescriptor)propertyObject).Filters.Add(this.filter);
			PropertyGrid propertyGrid = this.createPropertygrid();
			propertyGrid.SelectedObject = propertyObject;
			propertyGrid.CollapseAllGridItems();

			//Name muss gesetzt werden, damit es, gemäß setChildIndex, an der richtigen
			//Stelle in der Control-Hierarchie eingefügt wird.
            propertyGrid.Name = propertyObject.GetType().Name;
            if (tabControl != null)
            {
                TabPage t = new TabPage();
                // The tab caption and name come from the object's ToString.
                t.Name = t.Text = propertyObject.ToString();
                t.Controls.Add(propertyGrid);
                tabControl.TabPages.Add(t);
            }
            else
            {
				this.Controls.Add(propertyGrid);
				setChildIndex(propertyGrid);
			}
			return propertyGrid;
		}

		private void setChildIndex(Control control)
		{
			// Docking lays out the highest index first. The Fill grid at index 1 sits in front of
			// panel1 at 2, so it is laid out after panel1 and takes the remaining space.
			this.Controls.SetChildIndex(control, 1);
			this.Controls.SetChildIndex(panel1, 2);
		}

		/// <summary>
		/// Erzeugt eine Instanz eines Propertygridcontrols.
		/// </summary>
		/// <returns>Referenz auf das Control.</returns>
		private TabStopItemPropertyGrid createPropertygrid()
		{
			TabStopItemPropertyGrid g = new TabStopItemPropertyGrid();
			g.ViewForeColor = System.Drawing.Color.FromArgb(0x01, 0x01, 0x01);
			g.Dock = System.Windows.Forms.DockStyle.Fill;
			g.PropertyValueChanged += new PropertyValueChangedEventHandler(g_PropertyValueChanged);
			g.ToolbarVisible = false;
			g.Name = "PropertyGrid";
			return g;
		}

		private void g_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// This is never reset, so it stays true once any grid, including a rebuilt one,
			// reports a change.
			this.propertiesChanged=true;
		}
	}
}
