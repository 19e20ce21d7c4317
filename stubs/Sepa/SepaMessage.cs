// Stands in for the Subsembly SEPA library: the parts that credit transfers and direct debits share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Subsembly.Sepa
{
    public enum SepaTriState
    {
        None,
        False,
        True
    }

    public class SepaParty
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A payment initiation: the group header and its payment information blocks.
    /// </summary>
    public abstract class SepaMessage
    {
        public SepaParty InitiatingParty { get; } = new SepaParty();
        public List<SepaPaymentInformation> PaymentInformations { get; } = new List<SepaPaymentInformation>();

        public abstract SepaPaymentInformation NewPaymentInformation();

        internal abstract string RootElement { get; }

        internal XElement ToXml(XNamespace ns)
        {
            string msgId = "MSG" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            var transactions = PaymentInformations.SelectMany(p => p.TransactionInformations).ToList();
            var root = new XElement(ns + RootElement,
                new XElement(ns + "GrpHdr",
                    new XElement(ns + "MsgId", msgId),
                    new XElement(ns + "CreDtTm", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement(ns + "NbOfTxs", transactions.Count),
                    new XElement(ns + "CtrlSum", Format(transactions.Sum(t => t.Amount))),
                    new XElement(ns + "InitgPty", new XElement(ns + "Nm", InitiatingParty.Name))));
            for (int i = 0; i < PaymentInformations.Count; i++)
                root.Add(PaymentInformations[i].ToXml(ns, msgId + "-" + (i + 1)));
            return root;
        }

        internal static string Format(decimal amount) => amount.ToString("0.00", CultureInfo.InvariantCulture);

        internal static string Format(DateTime date) => date.ToString("yyyy-MM-dd");

        internal static XElement Account(XNamespace ns, string name, SepaIBAN iban) =>
            new XElement(ns + name, new XElement(ns + "Id", new XElement(ns + "IBAN", iban.IBAN)));

        internal static XElement Agent(XNamespace ns, string name, SepaBIC bic) =>
            new XElement(ns + name, new XElement(ns + "FinInstnId", new XElement(ns + "BIC", bic.BIC)));

        internal static XElement Party(XNamespace ns, string name, SepaParty party) =>
            new XElement(ns + name, new XElement(ns + "Nm", party.Name));
    }

    /// <summary>
    /// One block of transactions with a common account and date.
    /// </summary>
    public abstract class SepaPaymentInformation
    {
        public List<SepaTransactionInformation> TransactionInformations { get; } = new List<SepaTransactionInformation>();

        public abstract SepaTransactionInformation NewTransactionInformation();

        internal abstract XElement ToXml(XNamespace ns, string paymentInformationId);

        internal XElement[] Header(XNamespace ns, string paymentInformationId, string method) => new[]
        {
            new XElement(ns + "PmtInfId", paymentInformationId),
            new XElement(ns + "PmtMtd", method)
        };

        internal XElement[] Sums(XNamespace ns) => new[]
        {
            new XElement(ns + "NbOfTxs", TransactionInformations.Count),
            new XElement(ns + "CtrlSum", SepaMessage.Format(TransactionInformations.Sum(t => t.Amount)))
        };
    }

    public abstract class SepaTransactionInformation
    {
        public decimal Amount { get; set; }
        public string EndToEndId { get; set; } = "NOTPROVIDED";
        public string RemittanceInformation { get; set; }

        internal abstract XElement ToXml(XNamespace ns);

        internal XElement PaymentId(XNamespace ns) =>
            new XElement(ns + "PmtId", new XElement(ns + "EndToEndId", EndToEndId));

        internal XElement Remittance(XNamespace ns) =>
            string.IsNullOrEmpty(RemittanceInformation) ? null : new XElement(ns + "RmtInf", new XElement(ns + "Ustrd", RemittanceInformation));
    }
}
