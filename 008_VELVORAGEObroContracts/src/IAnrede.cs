/*
 * Salutation with display text and an integer key; ToString is redeclared on the contract.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IAnrede
    {
        string AnredeText { get; set; }
        int Schluessel { get; set; }
        string ToString();
    }
}
