/*
 * Builds a pain.008.001.02 direct-debit message with the Subsembly.Sepa library and writes it to
 * the given file. Items are grouped by B2B flag, sequence type and due date. Each group becomes
 * one payment information block carrying the creditor data, the CORE or B2B instrument and the
 * group's due date as the collection date. Each matching item becomes one transaction with its
 * debtor, amount, purpose and mandate data. No file is written when there are no items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static System.String;
using VELVORA.GEObüro.ML;

using Subsembly.Sepa;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
  class SepaLastschriftFile : ISepaFile
  {
    readonly string bic;
    readonly string fileName;
    readonly string gläubigerId;
    readonly string iban;
    readonly string kontoInhaber;

    public SepaLastschriftFile(string fileName, string kontoInhaber, string gläubigerId, string iban, string bic)
    {
      // The constructor rejects a missing creditor ID, so a SepaLastschriftFile always carries
      // one.
      if (IsNullOrEmpty(gläubigerId))
        throw new ArgumentException(ml.ml_string(5587, "GläubigerID wurde nicht definiert."));

      this.gläubigerId = gläubigerId;
      this.fileName = fileName;
      this.bic = bic;
      this.iban = iban;
      this.kontoInhaber = kontoInhaber;
    }

    public void CreateBy(IEnumerable<ISepaItem> items)
    {
      SepaMessageInfo sepaMessageInfo =
        SepaMessageInfo.Create(SepaWellKnownMessageInfos.Pain008_001_002_CustomerDirectDebitInitiation_v2);

      var sepaPaymentInitiation =
        (SepaDirectDebitPaymentInitiation) sepaMessageInfo.NewMessage();

      sepaPaymentInitiation.InitiatingParty.Name = kontoInhaber;


      // Because SepaExport already filters each file by B2B and sequence type, this grouping in
      // practice splits one file's items by due date.
      foreach (var itemGroup in items.GroupBy(sepaItem => new {sepaItem.B2B, sepaItem.SequenceType, sepaItem.Fällig}))
      {
        var paymentInformation =
          (SepaDirectDebitPaymentInformation) sepaPaymentInitiation.NewPaymentInformation();

        sepaPaymentInitiation.PaymentInformations.Add(paymentInformation);

        paymentInformation.Creditor.Name = kontoInhaber;
        paymentInformation.CreditorAccountIBAN = new SepaIBAN(SepaIBAN.Capture(iban));
        paymentInformation.CreditorAgentBIC = new SepaBIC(SepaBIC.Capture(bic));
        paymentInformation.CreditorSchemeIdentification = gläubigerId;
        paymentInformation.SequenceType = itemGroup.Key.SequenceType;
        // B2B must have a value here. Nullable.Value throws on a null flag.
        paymentInformation.LocalInstrumentCode = itemGroup.Key.B2B.Value ? "B2B" : "CORE";
        paymentInformation.RequestedCollectionDate = itemGroup.Key.Fällig;

        // Items are selected again by comparing them with the group key. The string sequence type
        // is compared with ordinal ==, not case-insensitively as in SepaExport.
        foreach (ISepaItem item in items.Where(item => item.SequenceType == itemGroup.Key.SequenceType
                                                       && item.Fällig == itemGroup.Key.Fällig
                                                       && item.B2B == itemGroup.Key.B2B))
        {
          var transactionInformation = (SepaDirectDebitTransactionInformation)
            paymentInformation.NewTransactionInformation();

          transactionInformation.Amount = item.Betrag;
          transactionInformation.Debtor.Name = item.Name;
          transactionInformation.DebtorAccountIBAN = new SepaIBAN(SepaIBAN.Capture(item.IBAN));
          transactionInformation.DebtorAgentBIC = new SepaBIC(SepaBIC.Capture(item.BIC));

          // The purpose text is passed through SepaUtil.EnforceCharset before it is stored.
          transactionInformation.RemittanceInformation =
            SepaUtil.EnforceCharset(item.Verwendungszweck, '.');

          transactionInformation.MandateIdentification = item.MandatsReferenznummer;
          // Every item needs a mandate signature date. A null SepaSignature makes Value throw.
          transactionInformation.MandateDateOfSignature = item.SepaSignature.Value;

          // The mandate reference is also used as the end-to-end ID.
          transactionInformation.EndToEndId = item.MandatsReferenznummer;

          paymentInformation.TransactionInformations.Add(transactionInformation);
        }
      }

      // Without items there is no group and therefore no file.
      if (sepaPaymentInitiation.PaymentInformations.Count > 0)
      {
        var sepaDocument = new SepaDocument(sepaMessageInfo, sepaPaymentInitiation);
        sepaDocument.WriteDocument(fileName);
      }
    }
  }
}
