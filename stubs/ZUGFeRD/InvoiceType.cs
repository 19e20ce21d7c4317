// Stands in for the s2industries ZUGFeRD library: its list of document types.
namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Document type (UNTDID 1001, BT-3); the value is the code written. The German names are the
    /// same codes.
    /// </summary>
    public enum InvoiceType
    {
        Unknown = 0,
        CommercialInvoice = 380,
        CreditNote = 381,
        PartialConstructionInvoice = 875,
        FinalConstructionInvoice = 877,
        Rechnung = CommercialInvoice,
        StornoRechnung = CreditNote,
        Teilrechnung = PartialConstructionInvoice,
        Schlussrechnung = FinalConstructionInvoice
    }
}
