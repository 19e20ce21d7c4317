/*
 * Internal contract for a GAEB position that exposes its settable RNoPart string.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	interface IGaebPosition
	{
		#region Properties
		string RNoPart { get; set; }
		#endregion Properties
	}
}
