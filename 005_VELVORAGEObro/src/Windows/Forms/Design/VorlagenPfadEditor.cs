/*
 * Opens a file dialog for choosing a template file. It starts in the folder of the current path,
 * or in the template path from the settings when the path has no folder. The chosen file name
 * replaces the value, and a cancelled dialog keeps the old one. VorlagenPfadHtmlEditor narrows the
 * filter to HTM files.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.IO;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Design
{
    public class VorlagenPfadEditor : FileNameEditor
    {
        public string Filter { get; internal set; } = "Vorlagen (*.RTF,*.HTM)|*.RTF;*.HTM";

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                string vp = value == null ? string.Empty : (string)value;
                // For "D:\Vorlagen\brief.rtf" the last separator is at index 11, so the dialog
                // opens in "D:\Vorlagen" with "brief.rtf" preset.
                int lastBackslash = vp.LastIndexOf(Path.DirectorySeparatorChar);
                if (lastBackslash == -1 && File.Exists(vp))
                    lastBackslash = Path.GetDirectoryName(vp).Length;
                // True when the value yields a folder; that folder is then used instead of the
                // settings' template path.
                bool useDefaultInitialDirectory = lastBackslash > -1;
                ofd.InitialDirectory = useDefaultInitialDirectory ? vp.Substring(0, lastBackslash) : GEObüroMain.GBEinstellungen.Vorlagenpfad;
                ofd.FileName = Path.GetFileName(vp);
                // The dialog title names the property being edited.
                ofd.Title = ml.ml_string(5340, "Wählen Sie die Vorlage (") + context.PropertyDescriptor.DisplayName + ")";
                ofd.Filter = Filter;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    value = ofd.FileName;
                }
            }
            return value;
        }
    }

    public class VorlagenPfadHtmlEditor : VorlagenPfadEditor
    {
        public VorlagenPfadHtmlEditor()
        {
            Filter = "Vorlagen (*.HTM)|*.HTM";
        }
    }

}
