/*
 * Controller contract with a single Accept action and no other members.
 */
namespace VELVORA.GEObüro.Adresse
{
	public interface INamensZusatzController
	{
		void Accept();
	}
}
