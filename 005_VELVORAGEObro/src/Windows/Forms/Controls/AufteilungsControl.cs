/*
 * Edits a share split in a grid. Setting Aufteilung keeps the given object as the original and
 * shows a clone in the list, so edits change only the copy. AcceptChanges then writes the total
 * and the shares back onto the original and refreshes it.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using VELVORA.GEObüro.Abrechnungsmodule.Base;

	/// <summary>
	/// Zusammenfassung für AufteilungsControl.
	/// </summary>
	public class AufteilungsControl : AbrechnungsartControl
	{
		private System.ComponentModel.Container components = null;
		protected AufteilungsListe aufteilungsListeGesamt;
		protected GBGroupBox groupBoxGesamt;
		private VELVORA.GEObüro.Abrechnungsmodule.Base.AnteilsAufteilung aufteilung;
		private AnteilsAufteilung aufteilungOriginal;

		[System.ComponentModel.DefaultValue ((string)null)]
		public VELVORA.GEObüro.Abrechnungsmodule.Base.AnteilsAufteilung Aufteilung
		{
			// Returns null while the designer is active, which matches the DefaultValue of null.
			get 
			{
				// For designer
				if (System.Windows.Forms.Designer.DesignMode)
				{
					return null;
				}
				return aufteilung;
			}
			set 
			{
				aufteilungOriginal = value;
				aufteilung = value != null ? (AnteilsAufteilung)value.Clone () : null;

				if (aufteilung != null) 
				{
					// The table is built from the KostenträgerItems and KostenträgerIDs of the
					// shared GBAbrechnungsmodule instance.
					System.Data.DataTable a  = aufteilung.GetDataTable (GBAbrechnungsmodule.Instance.KostenträgerItems,GBAbrechnungsmodule.Instance.KostenträgerIDs);
					aufteilungsListeGesamt.setDataSource (a);
				} 
				else 
				{
					// DataTable = null, falls keine Aufteilung gesetzt wurde.
					this.groupBoxGesamt.Text = "" ;
					// With no split, the group title is cleared and the grid shows no rows.
					this.aufteilungsListeGesamt.DataGrid .DataSource = null ;
				}
			}
		}

		/// <summary>
		/// Creates a new AufteilungsControl
		/// </summary>
		public AufteilungsControl()
		{
			InitializeComponent();
		}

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

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode f¸r die Designerunterstuetzung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geaendert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AufteilungsControl));
			this.groupBoxGesamt = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.aufteilungsListeGesamt = new AufteilungsListe();
			this.groupBoxGesamt.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxGesamt
			// 
			this.groupBoxGesamt.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.aufteilungsListeGesamt});
			resources.ApplyResources(this.groupBoxGesamt, "groupBoxGesamt");
			this.groupBoxGesamt.Name = "groupBoxGesamt";
			this.groupBoxGesamt.TabStop = false;
			// 
			// aufteilungsListeGesamt
			// 
			resources.ApplyResources(this.aufteilungsListeGesamt, "aufteilungsListeGesamt");
			this.aufteilungsListeGesamt.EnableAnsichten = false;
			this.aufteilungsListeGesamt.Name = "aufteilungsListeGesamt";
			// 
			// AufteilungsControl
			// 
			this.Controls.Add(this.groupBoxGesamt);
			this.Name = "AufteilungsControl";
			resources.ApplyResources(this, "$this");
			this.groupBoxGesamt.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Expects Aufteilung to be non-null, because both the original and the clone are
		/// dereferenced. The base class commits first.
		/// </summary>
		public override void AcceptChanges()
		{
			base.AcceptChanges();

			this.aufteilungOriginal.GesamtAnteil = this.Aufteilung.GesamtAnteil;
			this.aufteilungOriginal.Anteile = this.Aufteilung.Anteile;

			// jetzt Originalverweis in gesamten Ausnahmen ersetzen und Ansatz neu berechnen
			this.aufteilungOriginal.RefreshAnteile();
		}
		
	}


}
