/*
 * Wizard step that hosts a correspondence control, selects the current Auftrag in it on first load
 * and routes the main form's document buttons to it: preview calls OnAnsicht, the other buttons
 * call OnDrucken.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class AuftragNeuSchriftverkehr : WizardStep
    {
        GBSchriftverkehr AufNeuSchriftverkehr;
        /// <summary>
        /// Set in OnCreateControl so the main form's button handlers are attached only once.
        /// </summary>
        bool isCreateControl = false;

        public AuftragNeuSchriftverkehr(GBSchriftverkehr schriftverkehr)
        {
            InitializeComponent();
            ShowButtons =false;

            AufNeuSchriftverkehr = schriftverkehr;
            AufNeuSchriftverkehr.Dock = System.Windows.Forms.DockStyle.Fill;
            AufNeuSchriftverkehr.ViewModel.CloseForm = () => FindForm()?.Close();
            Controls.Add(AufNeuSchriftverkehr);
            // Index 0 puts it on top of the z-order, so it docks last and fills the remaining
            // space.
            Controls.SetChildIndex(AufNeuSchriftverkehr, 0);
            
        }
       
      
        protected override void OnFirstLoad()
        {
            InitSettings();
            base.OnFirstLoad();
            LoadAuftrag();
        }

        private void LoadAuftrag()
        {
            // The selection is keyed "Auftrag" with AuftragNeu.AuftragID as text.
            SelectEventArgs args = new SelectEventArgs("Auftrag", AuftragNeu.AuftragID.ToString());
            AufNeuSchriftverkehr.SetSelect(args);
        }

        private void InitSettings()
        {
            AufNeuSchriftverkehr.SettingsControlManager.ActiveFormSettings = false;
        }

        private void item_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Any other item, the Erzeugen button included, leads to OnDrucken.
            if (e.Item == GEObüroMain.gbform.barButtonItemDokumentvorschau)
            {
              
                AufNeuSchriftverkehr.OnAnsicht();
            }
            else
            {
                AufNeuSchriftverkehr.OnDrucken();
            }
        }
    }
}
