/*
 * Before the base click handling runs, the item extracts the archive named zipDateiName found in
 * each of its search paths (converted for the current Auftrag) into that same folder. A
 * successfully extracted archive is deleted. On a failure, the user is asked whether the files
 * already extracted should be removed. Init turns automatic execution off for this class, so a
 * click only unpacks unless a subclass turns execution back on.
 */
using System;
using System.Collections;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.Core.Forms;


namespace VELVORA.GEObüro.Windows.Forms.Components
{
	public class DecompressMenuItem : ExecuteMenuItem
	{
		public string ZipDateiName
		{
			get { return zipDateiName; }
			set { zipDateiName = value; }
		}

		private string zipDateiName = string.Empty;

		protected bool autoDecompressActive = true;

		public DecompressMenuItem(string text, string zipDateiName) : base(text, "", "", "")
		{
			Init(zipDateiName);
		}

		public DecompressMenuItem(string zipDateiName)
			: this(ML.ml.ml_string(1860, "Dekomprimieren"), zipDateiName)
		{
		}

		private void Init(string zipDateiName)
		{
			this.zipDateiName = zipDateiName;
			SetIconFromFile("test.zip");

			autoExcecuteActive = false;
		}

		public void Decompress(ArrayList pfade)
		{
			int auftragsId = AuftragId;

			foreach (PfadInfo pfad in pfade)
			{
				string konvertierterPfad = GetKonvertiertenPfad(pfad.Pfad, auftragsId);
				// The converted path is joined directly to the archive name, so it has to end with
				// a separator.
				string zipDatei = konvertierterPfad + zipDateiName;
			
				using (VELVORA.Core.IO.Unzip unzip = new VELVORA.Core.IO.Unzip(zipDatei))
				{
					// A folder without the archive is skipped without a message.
					if (System.IO.File.Exists(zipDatei))
					{
						bool ok = false;
						try
						{
							unzip.ExtractTo(konvertierterPfad);
							ok = true;
						}
						catch(Exception)
						{
						}

						// A failed delete is ignored, so the archive may remain after a successful
						// extraction.
						if (ok)
							try
							{
								System.IO.File.Delete(zipDatei);
							}
							catch { }
						else
                        {
							if (System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm, ML.ml.ml_string(2748, "Beim dekomprimieren trat ein Fehler auf. Sollen die bereits entpackten Dateien wieder gelöscht werden?"), ML.ml.ml_string(2749, "Dekomprimierungs-Fehler"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
							{
								// Every file that unzip.Files lists is deleted, except the archive
								// itself.
								foreach (string dat in unzip.Files)
									if (dat != zipDatei)
										System.IO.File.Delete(dat);
							}
						}
					}
				}
			}
		}

        protected override void OnItemClick(BarItemLink link)
        {
            if(autoDecompressActive)
                Decompress(new ArrayList(Enumerable.Reverse(SuchPfade.ToArray()).ToList()));

            // The base handling runs after extraction, so any execution it starts sees the
            // unpacked files.
            base.OnItemClick(link);
        }
	}
}
