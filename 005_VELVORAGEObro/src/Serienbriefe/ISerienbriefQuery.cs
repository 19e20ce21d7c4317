/*
 * Builds select strings for addresses, either for one order or for all, and for orders.
 */
namespace VELVORA.GEObüro.Serienbriefe
{
    public interface ISerienbriefQuery
    {
        string GetAdressSelectFor(int auftragsId);

        string GetAdressSelect();

        string GetAuftragsSelect();
    }
}
