/*
 * Three choices with implicit values; nein is 0 and is the default.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public enum VVREFAusgabe
	{
		nein,
		erste_Zeile,
		immer,
	}
}
