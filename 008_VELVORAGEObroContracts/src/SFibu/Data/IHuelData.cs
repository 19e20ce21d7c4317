/*
 * Single lookup from an int id to a string result.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IHuelData
    {
        string GetKundennummer(int adressID) ;
    }
}
