// Stands in for the Subsembly SEPA library: direct debits (pain.008).
using System;
using System.Xml.Linq;

namespace Subsembly.Sepa
{
    public class SepaDirectDebitPaymentInitiation : SepaMessage
    {
        internal override string RootElement => "CstmrDrctDbtInitn";

        public override SepaPaymentInformation NewPaymentInformation() => new SepaDirectDebitPaymentInformation();
    }

    public class SepaDirectDebitPaymentInformation : SepaPaymentInformation
    {
        public SepaParty Creditor { get; } = new SepaParty();
        public SepaIBAN CreditorAccountIBAN { get; set; }
        public SepaBIC CreditorAgentBIC { get; set; }
        public string CreditorSchemeIdentification { get; set; }
        /// <summary>FRST, RCUR, OOFF or FNAL.</summary>
        public string SequenceType { get; set; }
        /// <summary>CORE or B2B.</summary>
        public string LocalInstrumentCode { get; set; }
        public DateTime RequestedCollectionDate { get; set; }

        public override SepaTransactionInformation NewTransactionInformation() => new SepaDirectDebitTransactionInformation();

        internal override XElement ToXml(XNamespace ns, string paymentInformationId)
        {
            var element = new XElement(ns + "PmtInf", Header(ns, paymentInformationId, "DD"), Sums(ns),
                new XElement(ns + "PmtTpInf",
                    new XElement(ns + "SvcLvl", new XElement(ns + "Cd", "SEPA")),
                    new XElement(ns + "LclInstrm", new XElement(ns + "Cd", LocalInstrumentCode)),
                    new XElement(ns + "SeqTp", SequenceType)),
                new XElement(ns + "ReqdColltnDt", SepaMessage.Format(RequestedCollectionDate)),
                SepaMessage.Party(ns, "Cdtr", Creditor),
                SepaMessage.Account(ns, "CdtrAcct", CreditorAccountIBAN),
                SepaMessage.Agent(ns, "CdtrAgt", CreditorAgentBIC),
                new XElement(ns + "ChrgBr", "SLEV"),
                new XElement(ns + "CdtrSchmeId", new XElement(ns + "Id", new XElement(ns + "PrvtId", new XElement(ns + "Othr",
                    new XElement(ns + "Id", CreditorSchemeIdentification),
                    new XElement(ns + "SchmeNm", new XElement(ns + "Prtry", "SEPA")))))));
            foreach (var transaction in TransactionInformations)
                element.Add(transaction.ToXml(ns));
            return element;
        }
    }

    public class SepaDirectDebitTransactionInformation : SepaTransactionInformation
    {
        public SepaParty Debtor { get; } = new SepaParty();
        public SepaIBAN DebtorAccountIBAN { get; set; }
        public SepaBIC DebtorAgentBIC { get; set; }
        public string MandateIdentification { get; set; }
        public DateTime MandateDateOfSignature { get; set; }

        internal override XElement ToXml(XNamespace ns) =>
            new XElement(ns + "DrctDbtTxInf",
                PaymentId(ns),
                new XElement(ns + "InstdAmt", new XAttribute("Ccy", "EUR"), SepaMessage.Format(Amount)),
                new XElement(ns + "DrctDbtTx", new XElement(ns + "MndtRltdInf",
                    new XElement(ns + "MndtId", MandateIdentification),
                    new XElement(ns + "DtOfSgntr", SepaMessage.Format(MandateDateOfSignature)))),
                SepaMessage.Agent(ns, "DbtrAgt", DebtorAgentBIC),
                SepaMessage.Party(ns, "Dbtr", Debtor),
                SepaMessage.Account(ns, "DbtrAcct", DebtorAccountIBAN),
                Remittance(ns));
    }
}
