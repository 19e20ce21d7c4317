namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    partial class VorschussAbschlagControl
    {
        private VELVORA.GEObüro.Windows.Forms.Controls.VorschussAbschlagAuswahlListe auswahlListe;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VorschussAbschlagControl));
            this.auswahlListe = new VELVORA.GEObüro.Windows.Forms.Controls.VorschussAbschlagAuswahlListe();
            this.SuspendLayout();
            // 
            // auswahlListe
            // 
            resources.ApplyResources(this.auswahlListe, "auswahlListe");
            this.auswahlListe.EnableAnsichten = false;
            this.auswahlListe.Name = "auswahlListe";
            // 
            // VorschussAbschlagControl
            // 
            this.Controls.Add(this.auswahlListe);
            this.Name = "VorschussAbschlagControl";
            this.Tag = "RechnungsIDs";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
