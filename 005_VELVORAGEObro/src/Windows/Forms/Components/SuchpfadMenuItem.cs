/*
 * Represents a menu item for search paths of the current Auftrag. When allePfade is true, the
 * default, it uses every program configured in the settings; otherwise it uses only the assigned
 * TechnischesProgramm.
 */
using System.Collections;
using DevExpress.XtraBars;
using System.Collections.Generic;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class SuchPfadMenuItem : PfadVariableMenuItem {
        protected TechnischesProgramm programm;

        public TechnischesProgramm Programm {
            get { return programm; }
            set {
                programm = value;
                // A placeholder name with the program's first file type, such as "test.dwg",
                // drives the icon lookup; the caption becomes the program's Bezeichnung.
                SetIconFromFile("test." + programm.Dateitypen[0]);
                Caption = programm.Bezeichnung;
            }
        }

        /// <summary>
        /// Each read asks the path builder again and returns a new ArrayList.
        /// </summary>
        public ArrayList SuchPfade => new ArrayList(pfadBuilder.GetSuchPfade(GetProgramme(), AuftragId));

        protected bool allePfade = true;

        public SuchPfadMenuItem(string text) : base(text) { }

        private TechnischesProgramm[] GetProgramme() {
            if (allePfade) {
                var programms = new List<TechnischesProgramm>();
                foreach (TechnischesProgramm p in GEObüroMain.GBEinstellungen.Programm) {
                    programms.Add(p);
                }
                return programms.ToArray();
            } else {
                return new TechnischesProgramm[] { Programm };
            }
        }
    }
}
