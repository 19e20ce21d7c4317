using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    /// <summary>
    /// Staff lookup that colours blocked entries blue and hides grouping, company and archive
    /// columns.
    /// </summary>
    public class GBMitarbeiterLookUpEditConfigurator : ColoredLookUpEditConfigurator
    {
        public GBMitarbeiterLookUpEditConfigurator()
        {
            HiddenFields.AddRange(new string[] { "ARCHIVIERT", "ÜBERGEORDNETEID", "#MITARBEITERGRUPPE", "#FIRMA" });
        }

        protected override Color? GetForeColor(int farbId)
        {
            switch (farbId)
            {
                case (int)TextFarbe.Gesperrt:
                    return Color.Blue;
            }
            return null;
        }

        public enum TextFarbe
        {
            Normal = 0,
            Gesperrt = 1,
        }
    }
}
