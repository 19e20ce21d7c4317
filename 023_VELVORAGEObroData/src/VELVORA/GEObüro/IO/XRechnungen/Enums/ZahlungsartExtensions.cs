using System.ComponentModel;
using s2industries.ZUGFeRD;
using Zahlungsart = VELVORA.GEObüro.Contracts.Data.ERechnung.Zahlungsart;

namespace VELVORA.GEObüro.IO.XRechnungen.Enums
{
    public static class ZahlungsartExtensions
    {
        /// <summary>
        /// The text comes from whatever TypeConverter is registered for Zahlungsart.
        /// </summary>
        public static string GetDescription(this Zahlungsart zahlungsart) => TypeDescriptor.GetConverter(typeof(Zahlungsart)).ConvertToString(zahlungsart);

        /// <summary>
        /// Maps to ZUGFeRD payment means codes; any value not listed gives null, so callers must
        /// handle a missing code.
        /// </summary>
        public static PaymentMeansTypeCodes? ToTypeCode(this Zahlungsart zahlungsart) => zahlungsart switch
        {
            Zahlungsart.ClearinghausLastschrift => PaymentMeansTypeCodes.AutomatedClearingHouseDebit,
            Zahlungsart.Bar => PaymentMeansTypeCodes.InCash,
            Zahlungsart.Scheck => PaymentMeansTypeCodes.Cheque,
            Zahlungsart.Überweisung => PaymentMeansTypeCodes.CreditTransfer,
            Zahlungsart.Abbuchung => PaymentMeansTypeCodes.DebitTransfer,
            Zahlungsart.ZahlungAufBankkonto => PaymentMeansTypeCodes.PaymentToBankAccount,
            Zahlungsart.Bankkarte => PaymentMeansTypeCodes.BankCard,
            Zahlungsart.Lastschrift => PaymentMeansTypeCodes.DirectDebit,
            Zahlungsart.Dauerauftrag => PaymentMeansTypeCodes.StandingAgreement,
            Zahlungsart.SepaÜberweisung => PaymentMeansTypeCodes.SEPACreditTransfer,
            Zahlungsart.SepaLastschrift => PaymentMeansTypeCodes.SEPADirectDebit,
            Zahlungsart.VerrechnungZwischenPartnern => PaymentMeansTypeCodes.ClearingBetweenPartners,
            _ => null
        };
    };
}
