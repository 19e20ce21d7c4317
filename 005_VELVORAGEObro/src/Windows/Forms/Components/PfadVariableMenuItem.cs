/*
 * Serves as a base menu item for path-based entries: it chooses an icon from a file name and
 * converts stored paths for an Auftrag id through its own TechnischeDatenPfadBuilder.
 */
using System;
using System.IO;
using VELVORA.GEObüro.IO;
using System.Drawing;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class PfadVariableMenuItem : AuftragsMenuItem {
        protected readonly TechnischeDatenPfadBuilder pfadBuilder = new TechnischeDatenPfadBuilder();

        public PfadVariableMenuItem(string text) : base(text) { }

        public void SetIconFromFile(string datei) {
            // A trailing '*' is removed first; for example, "plan.dwg*" gives the key ".DWG" for
            // the image list lookup.
            string file = datei.TrimEnd('*');
            string ext = Path.GetExtension(file).ToUpper();
            ImageIndex = ImageListManager.GetImageIndex(ext, 0);
            // When no image list entry matched, the system's small and large icons for that file
            // become the glyphs; a null icon leaves the glyph unchanged.
            if (ImageIndex == -1) {
                Icon fileIcon = GEObüroMain.gbform.GetSystemIcon(file);
                Icon fileLargeIcon = GEObüroMain.gbform.GetSystemLargeIcon(file);
                if (fileIcon != null) {
                    Glyph = fileIcon.ToBitmap();
                }
                if (fileLargeIcon != null) {
                    LargeGlyph = fileLargeIcon.ToBitmap();
                }
            }
        }

        protected string GetKonvertiertenPfad(string pfad, int auftragsID) {
            return pfadBuilder.GetKonvertiertenPfad(pfad, auftragsID);
        }
    }
}
