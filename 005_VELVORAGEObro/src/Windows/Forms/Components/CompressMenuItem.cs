using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using VELVORA.GEObüro.IO;
using System.Collections;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	/// <summary>
	/// Menu item that packs the job's search paths into a zip file.
	/// </summary>
	public class CompressMenuItem : SuchPfadMenuItem
    {
		private readonly String zipDateiName = string.Empty;
        
		protected bool autoCompressActive = true;

		public CompressMenuItem(String zipDateiName)
			: base(ML.ml.ml_string(1861, "Komprimieren"))
        {
			this.zipDateiName = zipDateiName;
			// Only the ".zip" extension is used here to pick the icon.
			SetIconFromFile("test.zip");

			ItemClick += new ItemClickEventHandler(CompressMenuItem_ItemClick);
        }
        
		/// <summary>
		/// Komprimiert die Datein bzw die Pfade
		/// </summary>
		/// <param name="pfade">Liste/Array von Strings bzw PfadInfos</param>
		public void Compress(List<PfadInfo> pfade, int auftragsId)
		{
			Compress(new System.Collections.ArrayList(pfade), auftragsId);
		}

		/// <summary>
		/// Komprimiert die Datein bzw die Pfade
		/// </summary>
		/// <param name="pfade">Liste/Array von Strings bzw PfadInfos</param>
		public void Compress(System.Collections.ArrayList pfade, int auftragsId)
		{
			VELVORA.GEObüro.IO.TechnischeDaten technischeDaten = new VELVORA.GEObüro.IO.TechnischeDaten(GEObüroMain.GBEinstellungen, new TechnischeDatenVerifier());
            // Every element must be a PfadInfo; any other type makes the Cast throw.
            List<PfadInfo> zuSichernListe = new List<PfadInfo>(pfade.Cast<PfadInfo>());

			try
			{
				technischeDaten.Compress(auftragsId, this.zipDateiName,zuSichernListe);
            }
            catch (Exception ex)
            {
                TechnischeDatenPfadBuilder builder = new TechnischeDatenPfadBuilder();

				// On failure the user sees every converted path for the job together with the
				// error text, and nothing is rethrown.
				string pfadListe = new StringBuilder().ToString();
                foreach (PfadInfo pfadinfo in zuSichernListe)
                    pfadListe += builder.GetKonvertiertenPfad(pfadinfo.Pfad, auftragsId) + Environment.NewLine;

                MessageBox.Show(Form.ActiveForm, string.Format(ML.ml.ml_string(5608, "Beim Komprimieren der Verzeichnisse:\n\n{0}\ntrat ein Fehler auf:\n{1}"),pfadListe ,ex.Message), ML.ml.ml_string(2754, "Fehler beim Komprimieren"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		private void CompressMenuItem_ItemClick(Object sender, ItemClickEventArgs e)
        {
			OnClick(e.Link);
        }

		protected void OnClick(BarItemLink link)
        {
			// Compresses for the job found at click time. (The call of a base click handling with
			// a second argument is gone: no base class of this item holds one, and the click that
			// leads here is already the item's own ItemClick.)
			if (this.autoCompressActive)
			{
				int auftragsId = AuftragId;
				Compress(this.SuchPfade, auftragsId);
			}
		}
	}
}
