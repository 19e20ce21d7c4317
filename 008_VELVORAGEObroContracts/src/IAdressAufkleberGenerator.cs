/*
 * Generates address labels for an id array, reports whether any labels exist, and can be stopped.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IAdressAufkleberGenerator
    {
        bool ExistAdressaufkleber();
        void Generate(int[] ids);
        void Stop();
    }
}
