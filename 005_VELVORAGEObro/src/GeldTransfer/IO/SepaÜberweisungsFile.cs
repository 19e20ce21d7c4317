/*
 * Writes a SEPA credit transfer file in the pain.001.002 format through the Subsembly library. The
 * debtor name, IBAN and BIC passed to the constructor appear as the initiating party and in every
 * payment block. `CreateBy` creates one payment block per distinct due date, used as the requested
 * execution date, and adds each item with that date as a transaction. The document is then written
 * to the file name given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Subsembly.Sepa;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.IO;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
	class SepaÜberweisungsFile : ISepaFile
	{
		readonly string bic;
		readonly string fileName;
		readonly string iban;
		readonly string kontoInhaber;

		public SepaÜberweisungsFile(string fileName, string kontoInhaber, string iban, string bic)
		{
			this.fileName = fileName;
			this.bic = bic;
			this.iban = iban;
			this.kontoInhaber = kontoInhaber;
		}

		public void CreateBy(IEnumerable<ISepaItem> items)
		{
			SepaMessageInfo messageInfo = SepaMessageInfo.Create(SepaWellKnownMessageInfos.Pain_001_002_XML);
			SepaCreditTransferPaymentInitiation creditTransferPaymentInitiation = (SepaCreditTransferPaymentInitiation)messageInfo.NewMessage();
			creditTransferPaymentInitiation.InitiatingParty.Name = kontoInhaber;
			
			SepaIBAN debitorIBAN = new SepaIBAN(iban);
			SepaBIC debitorBIC = new SepaBIC(bic);

			// `GroupBy` keeps the order in which dates first appear. For example, items dated the
			// 1st, 3rd and 1st produce two blocks, the 1st with two transactions and the 3rd with
			// one.
			IEnumerable<DateTime> fälligkeitsdaten = items.GroupBy(sepaItem => sepaItem.Fällig).Select(group => group.Key);

			foreach(DateTime fälligkeit in fälligkeitsdaten)
			{ 
				SepaCreditTransferPaymentInformation paymentInformation = (SepaCreditTransferPaymentInformation)creditTransferPaymentInitiation.NewPaymentInformation();
				paymentInformation.Debtor.Name = kontoInhaber;
				paymentInformation.DebtorAccountIBAN = debitorIBAN;
				paymentInformation.DebtorAgentBIC = debitorBIC;
				paymentInformation.RequestedExecutionDate = fälligkeit;
				paymentInformation.BatchBooking = SepaTriState.None;
				creditTransferPaymentInitiation.PaymentInformations.Add(paymentInformation);

				// `items` is enumerated again for each date, so it must yield the same items every
				// time.
				foreach (ISepaItem item in items.Where(item => item.Fällig == fälligkeit))
				{
					SepaCreditTransferTransactionInformation transactionInformation = (SepaCreditTransferTransactionInformation)paymentInformation.NewTransactionInformation();
					transactionInformation.Creditor.Name = item.Name;
					transactionInformation.CreditorAccountIBAN = new SepaIBAN(item.IBAN);
					transactionInformation.CreditorAgentBIC = new SepaBIC(item.BIC);
					// Characters outside the SEPA character set are replaced with a dot.
					transactionInformation.RemittanceInformation = SepaUtil.EnforceCharset(item.Verwendungszweck, '.');
					transactionInformation.Amount = item.Betrag;

					paymentInformation.TransactionInformations.Add(transactionInformation);
				}
			}

			// The message is written only after all blocks are built, so a failure while building
			// leaves no file.
			SepaDocument document = new SepaDocument(messageInfo, (SepaMessage)creditTransferPaymentInitiation);
			document.WriteDocument(fileName);
		}
	}
}
