/*
 * Hides the GESPERRT column and picks the text colour for the coloured lookup. Colour id 1
 * (Gesperrt) draws the text blue. Any other id returns null, which keeps the default colour.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBBenutzerLookUpEditConfigurator : ColoredLookUpEditConfigurator
    {
        public GBBenutzerLookUpEditConfigurator()
        {
            HiddenFields.AddRange(new string[] { "GESPERRT" });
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
