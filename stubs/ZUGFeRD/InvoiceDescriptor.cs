// Stands in for the s2industries ZUGFeRD library: the invoice, built in memory, saved as and
// loaded from CII or UBL XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace s2industries.ZUGFeRD
{
    public class InvoiceDescriptor
    {
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public CurrencyCodes Currency { get; set; }
        /// <summary>Remittance information (BT-83).</summary>
        public string PaymentReference { get; set; }
        public InvoiceType Type { get; set; } = InvoiceType.CommercialInvoice;
        public Profile Profile { get; set; }
        public string BusinessProcess { get; set; }
        public string OrderNo { get; set; }
        public DateTime? OrderDate { get; set; }
        /// <summary>Buyer reference (BT-10), for XRechnung the Leitweg-ID.</summary>
        public string ReferenceOrderNo { get; set; }
        public SellerOrderReferencedDocument SellerOrderReferencedDocument { get; set; } = new SellerOrderReferencedDocument();
        public ContractReferencedDocument ContractReferencedDocument { get; set; }
        public SpecifiedProcuringProject SpecifiedProcuringProject { get; set; }
        public Party Seller { get; set; }
        public Contact SellerContact { get; set; }
        public ElectronicAddress SellerElectronicAddress { get; set; }
        public Party Buyer { get; set; }
        public Contact BuyerContact { get; set; }
        public ElectronicAddress BuyerElectronicAddress { get; set; }
        public Party ShipTo { get; set; }
        public DateTime? ActualDeliveryDate { get; set; }
        public DateTime? BillingPeriodStart { get; set; }
        public DateTime? BillingPeriodEnd { get; set; }
        public PaymentMeans PaymentMeans { get; set; }

        public decimal? LineTotalAmount { get; set; }
        public decimal? ChargeTotalAmount { get; set; }
        public decimal? AllowanceTotalAmount { get; set; }
        public decimal? TaxBasisAmount { get; set; }
        public decimal? TaxTotalAmount { get; set; }
        public decimal? GrandTotalAmount { get; set; }
        public decimal? TotalPrepaidAmount { get; set; }
        public decimal? DuePayableAmount { get; set; }
        public decimal? RoundingAmount { get; set; }

        internal List<Note> Notes { get; } = new List<Note>();
        internal List<TaxRegistration> SellerTaxRegistration { get; } = new List<TaxRegistration>();
        internal List<TaxRegistration> BuyerTaxRegistration { get; } = new List<TaxRegistration>();
        internal List<TradeLineItem> TradeLineItems { get; } = new List<TradeLineItem>();
        internal List<Tax> Taxes { get; } = new List<Tax>();
        internal List<PaymentTerms> PaymentTermsList { get; } = new List<PaymentTerms>();
        internal List<BankAccount> CreditorBankAccounts { get; } = new List<BankAccount>();
        internal List<InvoiceReferencedDocument> InvoiceReferencedDocuments { get; } = new List<InvoiceReferencedDocument>();
        internal List<AdditionalReferencedDocument> AdditionalReferencedDocuments { get; } = new List<AdditionalReferencedDocument>();

        public static InvoiceDescriptor CreateInvoice(string invoiceNo, DateTime invoiceDate, CurrencyCodes currency, string invoiceNoAsReference = "")
        {
            return new InvoiceDescriptor
            {
                InvoiceNo = invoiceNo,
                InvoiceDate = invoiceDate,
                Currency = currency,
                PaymentReference = invoiceNoAsReference
            };
        }

        /// <summary>
        /// Reads a CII (ZUGFeRD 1 or 2, Factur-X, XRechnung) or UBL invoice.
        /// </summary>
        public static InvoiceDescriptor Load(string filename)
        {
            XElement root = LoadRoot(filename);
            return InvoiceXml.IsUbl(root) ? UblReader.Read(root) : CiiReader.Read(root);
        }

        public static ZUGFeRDVersion GetVersion(string filename)
        {
            return InvoiceXml.GetVersion(LoadRoot(filename));
        }

        private static XElement LoadRoot(string filename)
        {
            using (var stream = File.OpenRead(filename))
                return XDocument.Load(stream).Root;
        }

        public void Save(string filename, ZUGFeRDVersion version, Profile profile, ZUGFeRDFormats format)
        {
            Profile = profile;
            XDocument document = format == ZUGFeRDFormats.UBL ? UblWriter.Write(this, version, profile) : CiiWriter.Write(this, version, profile);
            document.Save(filename);
        }

        public void AddNote(string note, SubjectCodes? subjectCode = null)
        {
            Notes.Add(new Note(note, subjectCode));
        }

        public List<Note> GetNotes()
        {
            return Notes;
        }

        public List<AdditionalReferencedDocument> GetAdditionalReferencedDocuments()
        {
            return AdditionalReferencedDocuments;
        }

        public void AddAdditionalReferencedDocument(string id, AdditionalReferencedDocumentTypeCode typeCode, DateTime? issueDateTime = null,
            string name = null, string referenceTypeCode = null, byte[] attachmentBinaryObject = null, string filename = null)
        {
            AdditionalReferencedDocuments.Add(new AdditionalReferencedDocument
            {
                ID = id, TypeCode = typeCode, IssueDateTime = issueDateTime, Name = name,
                ReferenceTypeCode = referenceTypeCode, AttachmentBinaryObject = attachmentBinaryObject, Filename = filename
            });
        }

        public void AddInvoiceReferencedDocument(string id, DateTime? issueDateTime = null)
        {
            InvoiceReferencedDocuments.Add(new InvoiceReferencedDocument { ID = id, IssueDateTime = issueDateTime });
        }

        public void SetSeller(string name, string postcode, string city, string street, CountryCodes country, string id = null,
            GlobalID globalID = null, LegalOrganization legalOrganization = null)
        {
            Seller = new Party
            {
                ID = id, Name = name, Postcode = postcode, City = city, Street = street, Country = country,
                GlobalID = globalID, SpecifiedLegalOrganization = legalOrganization
            };
        }

        public void SetSellerContact(string name = "", string orgunit = "", string emailAddress = "", string phoneno = "", string faxno = "")
        {
            SellerContact = new Contact { Name = name, OrgUnit = orgunit, EmailAddress = emailAddress, PhoneNo = phoneno, FaxNo = faxno };
        }

        public void AddSellerTaxRegistration(string no, TaxRegistrationSchemeID schemeID)
        {
            SellerTaxRegistration.Add(new TaxRegistration { No = no, SchemeID = schemeID });
        }

        /// <summary>
        /// The receiver is written as the second address line.
        /// </summary>
        public void SetBuyer(string name, string postcode, string city, string street, CountryCodes country, string id,
            GlobalID globalID = null, string receiver = "", LegalOrganization legalOrganization = null)
        {
            Buyer = new Party
            {
                ID = id, Name = name, Postcode = postcode, City = city, Street = street, Country = country,
                GlobalID = globalID, ContactName = receiver, SpecifiedLegalOrganization = legalOrganization
            };
        }

        public void SetBuyerContact(string name, string orgunit = "", string emailAddress = "", string phoneno = "", string faxno = "")
        {
            BuyerContact = new Contact { Name = name, OrgUnit = orgunit, EmailAddress = emailAddress, PhoneNo = phoneno, FaxNo = faxno };
        }

        public void AddBuyerTaxRegistration(string no, TaxRegistrationSchemeID schemeID)
        {
            BuyerTaxRegistration.Add(new TaxRegistration { No = no, SchemeID = schemeID });
        }

        public void AddTradePaymentTerms(string description, DateTime? dueDate = null)
        {
            PaymentTermsList.Add(new PaymentTerms { Description = description, DueDate = dueDate });
        }

        public List<PaymentTerms> GetTradePaymentTerms()
        {
            return PaymentTermsList;
        }

        public void SetTotals(decimal lineTotalAmount = 0, decimal chargeTotalAmount = 0, decimal allowanceTotalAmount = 0,
            decimal taxBasisAmount = 0, decimal taxTotalAmount = 0, decimal grandTotalAmount = 0,
            decimal totalPrepaidAmount = 0, decimal duePayableAmount = 0, decimal? roundingAmount = null)
        {
            LineTotalAmount = lineTotalAmount;
            ChargeTotalAmount = chargeTotalAmount;
            AllowanceTotalAmount = allowanceTotalAmount;
            TaxBasisAmount = taxBasisAmount;
            TaxTotalAmount = taxTotalAmount;
            GrandTotalAmount = grandTotalAmount;
            TotalPrepaidAmount = totalPrepaidAmount;
            DuePayableAmount = duePayableAmount;
            RoundingAmount = roundingAmount;
        }

        public void SetPaymentMeans(PaymentMeansTypeCodes paymentCode, string information = "")
        {
            PaymentMeans = new PaymentMeans { TypeCode = paymentCode, Information = information };
        }

        /// <summary>Bank code and bank name have no place in the invoice and are not kept.</summary>
        public void AddCreditorFinancialAccount(string iban, string bic, string id = null, string bankleitzahl = null, string bankName = null, string name = null)
        {
            // The library's BankAccount also keeps the bank code and the bank name. This stub
            // drops them, so they are lost between this call and any later read of
            // CreditorBankAccounts.
            CreditorBankAccounts.Add(new BankAccount { IBAN = iban, BIC = bic, ID = id, Name = name });
        }

        public void AddApplicableTradeTax(decimal basisAmount, decimal percent, decimal taxAmount, TaxTypes typeCode, TaxCategoryCodes categoryCode)
        {
            Taxes.Add(new Tax { BasisAmount = basisAmount, Percent = percent, TaxAmount = taxAmount, TypeCode = typeCode, CategoryCode = categoryCode });
        }

        /// <summary>
        /// The line total is set to net price times quantity (per unit quantity, if given).
        /// </summary>
        public TradeLineItem AddTradeLineItem(string lineID, string name, decimal? netUnitPrice, QuantityCodes unitCode,
            decimal billedQuantity = 0, TaxTypes taxType = TaxTypes.VAT, TaxCategoryCodes categoryCode = TaxCategoryCodes.S,
            decimal taxPercent = 0, string description = null, decimal? grossUnitPrice = null, decimal? unitQuantity = null)
        {
            var item = new TradeLineItem
            {
                Name = name, Description = description, NetUnitPrice = netUnitPrice, GrossUnitPrice = grossUnitPrice,
                UnitCode = unitCode, UnitQuantity = unitQuantity, BilledQuantity = billedQuantity,
                TaxType = taxType, TaxCategoryCode = categoryCode, TaxPercent = taxPercent
            };
            item.AssociatedDocument.LineID = lineID;
            item.LineTotalAmount = netUnitPrice * billedQuantity / (unitQuantity > 0 ? unitQuantity.Value : 1m);
            TradeLineItems.Add(item);
            return item;
        }

        public List<TradeLineItem> GetTradeLineItems()
        {
            return TradeLineItems;
        }
    }
}
