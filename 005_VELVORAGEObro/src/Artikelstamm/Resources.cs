/*
 * Supplies dialog texts from the Artikelstamm resources, choosing the keys through ResourceName,
 * so the same properties return different texts for each ResourceName.
 */
using VELVORA.GEObüro.Forms;
using System.Runtime.CompilerServices;
using System.Text;

namespace VELVORA.GEObüro.Artikelstamm
{
    public class Resources : IResources
    {
        public string ResourceName { get; set; }

        public string RenameInput => GetSelectedResourceText();

        public string RenameInputTitle => GetSelectedResourceText();

        public string AddInput => GetSelectedResourceText();

        public string AddInputTitle => GetSelectedResourceText();

        public string AddCaption => GetSelectedResourceText();

        public string RenameCaption => GetSelectedResourceText();

        public string DeleteCaption => GetSelectedResourceText();

        public string ImportCaption => GetSelectedResourceText();

        public string ExportCaption => GetSelectedResourceText();

        public string DeleteError => GetSelectedResourceText();

        /// <summary>
        /// CallerMemberName fills postFix with the calling property's name: with ResourceName
        /// "Modul", DeleteCaption reads the key "ModulDeleteCaption". ResourceManager.GetString
        /// returns null for a missing key.
        /// </summary>
        private string GetSelectedResourceText([CallerMemberName] string postFix = null)
        {
            return Artikelstamm.ResourceManager.GetString(ResourceName + postFix);
        }
    }
}
