/*
 * Like IUstSatzCodierung, pairs an int Umsatzsteuer with a string, and adds the Örf flag.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface IUstSatzSteuerkennzeichen
    {
        bool Örf { get; set; }

        string Steuerkennzeichen { get; set; }

        int Umsatzsteuer { get; set; }

        string ToString() ;
    }
}
