/*
 * One read-write string setting, with ToString redeclared for implementations to supply.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface IKirpEinstellungStammdaten
	{
		string BeziehungstypNEUPER { get ; set ; }

		string ToString();
	}
}
