/*
 * Menu item that opens one of the job's search directories through the shell. Execute converts
 * every configured search path for the current job id and keeps the existing ones, dropping
 * case-insensitive duplicates. It opens the first configured path when none exists, the only one
 * when one exists, or the user's choice from a list otherwise. The chosen path goes to the base
 * Execute with no file and no program.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class ExplorerMenuItem : ExecuteMenuItem
    {
        public ExplorerMenuItem(string text) 
            : base(text, string.Empty, string.Empty, string.Empty)
        {
            this.SetIconFromFile("explorer.exe");
        }

        public override void Execute(string executeDatei, string executePfad, string executeProgrammName)
        {
            int auftragId = this.AuftragId;
            // Nothing happens without a job (id -1) or without configured search paths.
            if (auftragId == -1 || this.SuchPfade.Count <= 0)
                return;

            List<string> alleVorhandenenSuchpfade = this.GetKonvertierteSuchpfade(auftragId);

            string selectedPfad = null;
            if (alleVorhandenenSuchpfade.Count == 0) // Wenn kein Suchpfad existiert, den ersten nehmen
                selectedPfad = this.GetKonvertiertenPfad(((VELVORA.GEObüro.PfadInfo)this.SuchPfade[0]).Pfad, auftragId);
            else if (alleVorhandenenSuchpfade.Count == 1) // Wenn nur ein Suchpfad existiert, diesen nehmen
                selectedPfad = alleVorhandenenSuchpfade[0].ToString();
            else // ansonsten aus Liste auswählen
            {
                using (ObjektListBoxForm pfadCaptionForm = new ObjektListBoxForm(new System.Collections.ArrayList(alleVorhandenenSuchpfade)))
                {
                    pfadCaptionForm.ShowDialog(GEObüroMain.gbform);
                // Cancelling the list leaves selectedPfad null, so nothing is opened.
                if (pfadCaptionForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        selectedPfad = pfadCaptionForm.SelectedItem.ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(selectedPfad))
                base.Execute(this.executeDatei, selectedPfad, this.executeProgrammName);

        }

        private List<string> GetKonvertierteSuchpfade(int auftragId)
        {
            List<string> alleExistierendenSuchpfade = new List<string>();

            foreach (VELVORA.GEObüro.PfadInfo suchpfad in this.SuchPfade)
            {
                string pfad = this.GetKonvertiertenPfad(suchpfad.Pfad, auftragId);
                // Example: "C:\Job\7" and "c:\job\7" count as one entry, and the first spelling is
                // kept.
                if (System.IO.Directory.Exists(pfad) &&
                    !alleExistierendenSuchpfade.Any(g => g.Equals(pfad, StringComparison.OrdinalIgnoreCase)))
                    alleExistierendenSuchpfade.Add(pfad);
            }

            return alleExistierendenSuchpfade;
        }
    }
}
