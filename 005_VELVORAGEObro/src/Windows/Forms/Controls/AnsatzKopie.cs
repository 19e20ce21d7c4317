/*
 * Plain data holder that pairs a list of calculations with an XML configuration string and a name.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using System.Data.OleDb ;
	using System.Windows.Forms;
	using VELVORA.GEObüro.BL ;
	using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.Core.Contracts;


	public class AnsatzKopie
	{
		public System.Collections.Generic.List<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung> Berechnungen { get; set; }

		public string XMLKonfiguration { get; set; }

		public object Name { get; set; }
	}
}
