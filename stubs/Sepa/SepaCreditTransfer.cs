// Stands in for the Subsembly SEPA library: credit transfers (pain.001).
using System;
using System.Xml.Linq;

namespace Subsembly.Sepa
{
    public class SepaCreditTransferPaymentInitiation : SepaMessage
    {
        internal override string RootElement => "CstmrCdtTrfInitn";

        public override SepaPaymentInformation NewPaymentInformation() => new SepaCreditTransferPaymentInformation();
    }

    public class SepaCreditTransferPaymentInformation : SepaPaymentInformation
    {
        public SepaParty Debtor { get; } = new SepaParty();
        public SepaIBAN DebtorAccountIBAN { get; set; }
        public SepaBIC DebtorAgentBIC { get; set; }
        public DateTime RequestedExecutionDate { get; set; }
        public SepaTriState BatchBooking { get; set; }

        public override SepaTransactionInformation NewTransactionInformation() => new SepaCreditTransferTransactionInformation();

        internal override XElement ToXml(XNamespace ns, string paymentInformationId)
        {
            var element = new XElement(ns + "PmtInf", Header(ns, paymentInformationId, "TRF"));
            if (BatchBooking != SepaTriState.None)
                element.Add(new XElement(ns + "BtchBookg", BatchBooking == SepaTriState.True ? "true" : "false"));
            element.Add(Sums(ns),
                new XElement(ns + "PmtTpInf", new XElement(ns + "SvcLvl", new XElement(ns + "Cd", "SEPA"))),
                new XElement(ns + "ReqdExctnDt", SepaMessage.Format(RequestedExecutionDate)),
                SepaMessage.Party(ns, "Dbtr", Debtor),
                SepaMessage.Account(ns, "DbtrAcct", DebtorAccountIBAN),
                SepaMessage.Agent(ns, "DbtrAgt", DebtorAgentBIC),
                new XElement(ns + "ChrgBr", "SLEV"));
            foreach (var transaction in TransactionInformations)
                element.Add(transaction.ToXml(ns));
            return element;
        }
    }

    public class SepaCreditTransferTransactionInformation : SepaTransactionInformation
    {
        public SepaParty Creditor { get; } = new SepaParty();
        public SepaIBAN CreditorAccountIBAN { get; set; }
        public SepaBIC CreditorAgentBIC { get; set; }

        internal override XElement ToXml(XNamespace ns) =>
            new XElement(ns + "CdtTrfTxInf",
                PaymentId(ns),
                new XElement(ns + "Amt", new XElement(ns + "InstdAmt", new XAttribute("Ccy", "EUR"), SepaMessage.Format(Amount))),
                SepaMessage.Agent(ns, "CdtrAgt", CreditorAgentBIC),
                SepaMessage.Party(ns, "Cdtr", Creditor),
                SepaMessage.Account(ns, "CdtrAcct", CreditorAccountIBAN),
                Remittance(ns));
    }
}
