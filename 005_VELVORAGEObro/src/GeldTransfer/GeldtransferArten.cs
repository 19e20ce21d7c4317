/*
 * Two kinds of money transfer: credit transfer (0) and direct debit (1).
 */
namespace VELVORA.GEObüro.GeldTransfer
{
    public enum GeldTransferArten
    {
        Überweisung,
        Lastschrift
    }
}
