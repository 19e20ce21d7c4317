/*
 * Expands a semicolon-separated list of template subfolders against every configured template
 * root. The combined list is handed to the file list base as its path.
 */
using System.Text;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxVorlage : FileListComboBox
    {
        public override string Pfad
        {
            set
            {
                if (DesignMode)
                {
                    return;
                }
                string[] dateipfade = value.Split(";".ToCharArray());
                string[] parentpfade = GEObüroMain.GBEinstellungen.Vorlagenpfad.Split(";".ToCharArray());

                var newpath = new StringBuilder();
                foreach (string parentPfad in parentpfade)
                {
                    foreach (string dateipfad in dateipfade)
                    {
                        // "." stands for the root itself, preceded by a per-user folder named
                        // after the user name with its spaces removed. With root "R\" and value
                        // ".;B\", the result is "R\<user>\;R\;R\B\".
                        if (dateipfad == ".")
                        {
                            newpath.Append(";" + parentPfad + GEObüroMain.UserName.Replace(" ", "") + "\\");
                            newpath.Append(";" + parentPfad);
                        }
                        else
                        {
                            newpath.Append(";" + parentPfad + dateipfad);
                        }
                    }
                }
                // Drops the leading semicolon added by the first Append.
                base.Pfad = newpath.ToString(1, newpath.Length - 1);
            }
        }
    }
}
