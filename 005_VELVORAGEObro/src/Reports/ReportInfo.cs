/*
 * Supplies a report's descriptive strings by reading them from one GBControl at each property
 * access, so values follow the control's current state rather than a stored copy.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Reports
{
    /// <summary>
    /// Der Reportinfo ist ein Satz von Informationen
    /// der den Report beschreibt.
    /// </summary>
    public class ReportInfo : IReportInfo
    {
        /// <summary>
        /// Every property dereferences this without a null check, so it must be non-null.
        /// </summary>
        private readonly GBControl control;

        public string FileName
        {
            get 
            {
                // For a GBAuftrag or GBAdresse the file name is the category name. Every other
                // control uses its title, e.g. a plain GBControl yields getTitel().
                if ( (control is GBAuftrag) || (control is GBAdresse) )
                    return Kategorie;

                return Titel; 
            }
        }

        public string Element
        {
            get { return control.getElementName(); }
        }

        public string Titel
        {
            get { return control.getTitel(); }
        }

        public string Kategorie
        {
            get { return control.getKategorieName(); }
        }

        public string Druckart { get { return control.DruckArt; } }

        public bool SofortLöschen
        {
            get { return control.SofortLöschen; }
        }

        //---------------------------------------------
        public ReportInfo(GBControl control)
        //---------------------------------------------
        {
            this.control = control;
        }
    }
}
