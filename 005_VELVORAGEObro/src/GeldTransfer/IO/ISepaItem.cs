/*
 * One SEPA payment, with mandate reference, name, IBAN, BIC, amount, due date and purpose. It also
 * holds a signature date, the sequence type as a plain string and an optional B2B flag.
 */
using System;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
    public interface ISepaItem
    {
        string MandatsReferenznummer { get; }
        string Name { get; }
        string IBAN { get; }
        string BIC { get; }
        decimal Betrag { get; }
        DateTime Fällig { get; }
        string Verwendungszweck { get; }
        DateTime? SepaSignature { get; }
        string SequenceType { get; }
        bool? B2B { get; }
    }
}
