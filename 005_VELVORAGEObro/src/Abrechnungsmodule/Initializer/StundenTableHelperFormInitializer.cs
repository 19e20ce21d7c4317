/*
 * Sets up the hours form for invoicing data by passing a fixed title and identifier string to
 * RechnungsdatenTableHelperFormInitializer.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer
{
	class StundenTableHelperFormInitializer : RechnungsdatenTableHelperFormInitializer
	{
		/// <summary>
		/// All arguments are forwarded unchanged; only the form title and the GUID string are added
		/// here.
		/// </summary>
		public StundenTableHelperFormInitializer(System.Windows.Forms.Control parent, System.Windows.Forms.ToolStripMenuItem menuItem, RechnungsdatenTableHelper srcTableHelper, RechnungsdatenTableHelper.ZuweisungsBerechnungsCallback zuweisung, Abrechnungsmodule.Base.AbrechnungsHelper abrechnungsHelper)
			: base(parent, menuItem, srcTableHelper, zuweisung, abrechnungsHelper, ml.ml_string(5605 /*Abrechnungsmodule/Stunden-Formular*/, "Abrechnungsmodule/Stunden-Formular"), "BCB7EF7C-DDEB-4005-94E6-2388554530AF")
		{
		}
	}
}
