/*
 * Carries a product name and its release details.
 */
namespace VELVORA.GEObüro.Data
{
    public class ProduktInfo
    {
        public string Produktname { get; set; }

        public ReleaseInfo Release { get; set; } = new ReleaseInfo();
    }
}
