/*
 * Wraps the product information of an update.
 */
namespace VELVORA.GEObüro.Data
{
    public class UpdateInfo
    {
        public ProduktInfo Produkt { get; set; }
    }
}
