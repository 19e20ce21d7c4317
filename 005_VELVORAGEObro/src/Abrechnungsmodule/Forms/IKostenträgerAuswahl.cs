/*
 * Internal contract that holds the Kostenträger IDs to ignore, as an int array.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
	interface IKostenträgerAuswahl
	{
		#region Properties
		int[] IgnoreKostenträger { get; set; }
		#endregion Properties
	}
}
