// Stands in for the s2industries ZUGFeRD library: its list of payment means.
namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Payment means of an invoice (UNTDID 4461); the value is the code written to the invoice.
    /// </summary>
    public enum PaymentMeansTypeCodes
    {
        AutomatedClearingHouseDebit = 3,
        InCash = 10,
        Cheque = 20,
        CreditTransfer = 30,
        DebitTransfer = 31,
        PaymentToBankAccount = 42,
        BankCard = 48,
        DirectDebit = 49,
        StandingAgreement = 57,
        SEPACreditTransfer = 58,
        SEPADirectDebit = 59,
        ClearingBetweenPartners = 97
    }
}
