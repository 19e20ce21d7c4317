/*
 * Passes all arguments unchanged to the base class for the additional-costs dialog. It fixes the
 * settings name (localized, with a fallback text) and the GUID under which the dialog's settings
 * are stored.
 */
using System.Windows.Forms;

using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;

using static VELVORA.GEObüro.Abrechnungsmodule.RechnungsdatenTableHelper;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class NebenkostenTableHelperFormInitializer : RechnungsdatenTableHelperFormInitializer
{
    public NebenkostenTableHelperFormInitializer(Control parent, ToolStripMenuItem menuItem, RechnungsdatenTableHelper srcTableHelper, ZuweisungsBerechnungsCallback zuweisung, AbrechnungsHelper abrechnungsHelper)
        : base(parent, menuItem, srcTableHelper, zuweisung, abrechnungsHelper, ml.ml_string(5050, "Abrechnungsmodule/Nebenkosten-Formular"), "262E1E3A-73CD-4F9F-AC71-1D671C78E0B6")
    {
    }
}
