// Stands in for the Subsembly SEPA library: the message kinds and their XML schemas.
using System;

namespace Subsembly.Sepa
{
    /// <summary>
    /// A kind of SEPA message: its schema namespace and the message it makes.
    /// </summary>
    public class SepaMessageInfo
    {
        private readonly Func<SepaMessage> newMessage;

        internal string XmlNamespace { get; }

        internal SepaMessageInfo(string xmlNamespace, Func<SepaMessage> newMessage)
        {
            XmlNamespace = xmlNamespace;
            this.newMessage = newMessage;
        }

        public static SepaMessageInfo Create(SepaMessageInfo wellKnown)
        {
            return new SepaMessageInfo(wellKnown.XmlNamespace, wellKnown.newMessage);
        }

        public SepaMessage NewMessage() => newMessage();
    }

    public static class SepaWellKnownMessageInfos
    {
        /// <summary>Credit transfer initiation, pain.001.002.03.</summary>
        public static readonly SepaMessageInfo Pain_001_002_XML =
            new SepaMessageInfo("urn:iso:std:iso:20022:tech:xsd:pain.001.002.03", () => new SepaCreditTransferPaymentInitiation());

        /// <summary>Direct debit initiation, pain.008.001.02.</summary>
        public static readonly SepaMessageInfo Pain008_001_002_CustomerDirectDebitInitiation_v2 =
            new SepaMessageInfo("urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", () => new SepaDirectDebitPaymentInitiation());
    }
}
