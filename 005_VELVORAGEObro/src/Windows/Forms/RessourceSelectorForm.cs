/*
 * A dialog built on an OK/Cancel base form that hosts a resource selector and returns the IDs the
 * user picked. The constructor creates the selector only after InitializeComponent has applied
 * resource layouts to the OK and Cancel buttons, because its size is taken from their positions.
 * Callers read the result through GetRessources once the dialog has closed.
 */
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.Terminkalender.Controls;
using VELVORA.Terminkalender.Contracts;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class RessourceSelectorForm : OkCancelFormOld
	{

		private VELVORA.Terminkalender.Controls.RessourceSelector ressourceSelector;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Konstruktor des Formulars.
		/// </summary>
		public RessourceSelectorForm() 
		{
			InitializeComponent();
			this.ressourceSelector	   = new RessourceSelector();
			this.ressourceSelector.Top = this.Top+5;
			this.ressourceSelector.Left= this.Left+5;
			// The width reaches the right edge of the Cancel button.
			this.ressourceSelector.Width = buttonCancel.Left + buttonCancel.Width;
			// The height stops 10 pixels above the top of the OK button.
			this.ressourceSelector.Height = buttonOk.Top - 10;
			// Anchoring on all four sides makes the selector grow and shrink with the form.
			this.ressourceSelector.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Controls.Add(this.ressourceSelector);
		}

		public int[] GetRessources()
		{
			return ressourceSelector.SelectedRessourceIDs;
		}

		/// <summary>
		/// Clean up any resources being used.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RessourceSelectorForm));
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
			// RessourceSelectorForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "RessourceSelectorForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
