namespace VELVORA.GEObüro.Windows.Forms
{
	partial class BuchungsForm
	{
		private System.ComponentModel.IContainer components;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox groupBox1;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe erlöskontenListe;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox groupBox2;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe kontenListe;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( BuchungsForm ) );
			this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.erlöskontenListe = new VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe();
			this.groupBox2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.kontenListe = new VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			( (System.ComponentModel.ISupportInitialize)( this.groupBox1 ) ).BeginInit();
			this.groupBox1.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.groupBox2 ) ).BeginInit();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources( this.buttonOk, "buttonOk" );
			// 
			// buttonCancel
			// 
			resources.ApplyResources( this.buttonCancel, "buttonCancel" );
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.erlöskontenListe );
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.Name = "groupBox1";
			// 
			// erlöskontenListe
			// 
			resources.ApplyResources( this.erlöskontenListe, "erlöskontenListe" );
			this.erlöskontenListe.EnableAnsichten = false;
			this.erlöskontenListe.Name = "erlöskontenListe";
			this.erlöskontenListe.ReadOnly = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add( this.kontenListe );
			resources.ApplyResources( this.groupBox2, "groupBox2" );
			this.groupBox2.Name = "groupBox2";
			// 
			// kontenListe
			// 
			resources.ApplyResources( this.kontenListe, "kontenListe" );
			this.kontenListe.EnableAnsichten = false;
			this.kontenListe.Name = "kontenListe";
			this.kontenListe.ReadOnly = true;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources( this.tableLayoutPanel1, "tableLayoutPanel1" );
			this.tableLayoutPanel1.Controls.Add( this.groupBox1, 0, 0 );
			this.tableLayoutPanel1.Controls.Add( this.groupBox2, 0, 1 );
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// BuchungsForm
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.tableLayoutPanel1 );
			this.Name = "BuchungsForm";
			this.Controls.SetChildIndex( this.tableLayoutPanel1, 0 );
			this.Controls.SetChildIndex( this.buttonCancel, 0 );
			this.Controls.SetChildIndex( this.buttonOk, 0 );
			( (System.ComponentModel.ISupportInitialize)( this.groupBox1 ) ).EndInit();
			this.groupBox1.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.groupBox2 ) ).EndInit();
			this.groupBox2.ResumeLayout( false );
			this.tableLayoutPanel1.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion
	}
}
