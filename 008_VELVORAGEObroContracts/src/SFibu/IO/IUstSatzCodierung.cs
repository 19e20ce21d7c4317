/*
 * Pairs an int Umsatzsteuer with a string code; both are read-write.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface IUstSatzCodierung
	{
		int Umsatzsteuer { get ; set ; }

		string Umsatzsteuercode { get ; set ; }

		string ToString() ;
	}
}
