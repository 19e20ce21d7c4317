// Stands in for the s2industries ZUGFeRD library: reads an invoice written as UN/CEFACT Cross
// Industry Invoice (ZUGFeRD 2, Factur-X, XRechnung CII), and the header of a ZUGFeRD 1 document.
using System;
using System.Linq;
using System.Xml.Linq;
using static s2industries.ZUGFeRD.InvoiceXml;

namespace s2industries.ZUGFeRD
{
    internal static class CiiReader
    {
        public static InvoiceDescriptor Read(XElement root)
        {
            var d = new InvoiceDescriptor();
            // A ZUGFeRD 1 document yields only its profile and invoice number here, while the
            // library's own ZUGFeRD 1 reader also fills in the parties, lines and totals.
            if (root.Name.Namespace == Zugferd1)
            {
                // ZUGFeRD 1 has other namespaces and element names; its profile and number are read.
                d.Profile = ProfileOf(root.Descendants().FirstOrDefault(e => e.Name.LocalName == "GuidelineSpecifiedDocumentContextParameter")?.Elements().FirstOrDefault()?.Value);
                d.InvoiceNo = root.Elements().FirstOrDefault(e => e.Name.LocalName == "HeaderExchangedDocument")?.Elements().FirstOrDefault(e => e.Name.LocalName == "ID")?.Value;
                return d;
            }
            XElement context = root.Element(Rsm + "ExchangedDocumentContext");
            d.Profile = ProfileOf(Value(context, "GuidelineSpecifiedDocumentContextParameter", "ID"));
            d.BusinessProcess = Value(context, "BusinessProcessSpecifiedDocumentContextParameter", "ID");

            XElement header = root.Element(Rsm + "ExchangedDocument");
            d.InvoiceNo = Value(header, "ID");
            d.Type = ParseEnum<InvoiceType>(Value(header, "TypeCode")) ?? InvoiceType.Unknown;
            d.InvoiceDate = DateOf(header, "IssueDateTime");
            d.Notes.AddRange(Children(header, "IncludedNote").Select(ReadNote));

            XElement transaction = root.Element(Rsm + "SupplyChainTradeTransaction");
            d.TradeLineItems.AddRange(Children(transaction, "IncludedSupplyChainTradeLineItem").Select(ReadLine));

            XElement agreement = transaction?.Element(Ram + "ApplicableHeaderTradeAgreement");
            d.ReferenceOrderNo = Value(agreement, "BuyerReference");
            XElement seller = agreement?.Element(Ram + "SellerTradeParty");
            d.Seller = ReadParty(seller);
            d.SellerContact = ReadContact(seller);
            d.SellerElectronicAddress = ReadAddress(seller);
            d.SellerTaxRegistration.AddRange(ReadTaxRegistrations(seller));
            XElement buyer = agreement?.Element(Ram + "BuyerTradeParty");
            d.Buyer = ReadParty(buyer);
            d.BuyerContact = ReadContact(buyer);
            d.BuyerElectronicAddress = ReadAddress(buyer);
            d.BuyerTaxRegistration.AddRange(ReadTaxRegistrations(buyer));
            d.SellerOrderReferencedDocument.ID = Value(agreement, "SellerOrderReferencedDocument", "IssuerAssignedID");
            d.OrderNo = Value(agreement, "BuyerOrderReferencedDocument", "IssuerAssignedID");
            d.OrderDate = DateOf(agreement?.Element(Ram + "BuyerOrderReferencedDocument"), "FormattedIssueDateTime");
            string contract = Value(agreement, "ContractReferencedDocument", "IssuerAssignedID");
            if (contract != null)
                d.ContractReferencedDocument = new ContractReferencedDocument { ID = contract };
            d.AdditionalReferencedDocuments.AddRange(Children(agreement, "AdditionalReferencedDocument").Select(a =>
            {
                XElement attachment = a.Element(Ram + "AttachmentBinaryObject");
                return new AdditionalReferencedDocument
                {
                    ID = Value(a, "IssuerAssignedID"),
                    TypeCode = ParseEnum<AdditionalReferencedDocumentTypeCode>(Value(a, "TypeCode")),
                    Name = Value(a, "Name"),
                    ReferenceTypeCode = Value(a, "ReferenceTypeCode"),
                    IssueDateTime = DateOf(a, "FormattedIssueDateTime"),
                    AttachmentBinaryObject = attachment == null ? null : Convert.FromBase64String(attachment.Value),
                    Filename = (string)attachment?.Attribute("filename")
                };
            }));
            XElement project = agreement?.Element(Ram + "SpecifiedProcuringProject");
            if (project != null)
                d.SpecifiedProcuringProject = new SpecifiedProcuringProject { ID = Value(project, "ID"), Name = Value(project, "Name") };

            XElement delivery = transaction?.Element(Ram + "ApplicableHeaderTradeDelivery");
            // Only the seller, buyer and ship-to parties are read here; the library also reads
            // others, such as the invoicee, the payee and the seller's tax representative.
            d.ShipTo = ReadParty(delivery?.Element(Ram + "ShipToTradeParty"));
            d.ActualDeliveryDate = DateOf(delivery?.Element(Ram + "ActualDeliverySupplyChainEvent"), "OccurrenceDateTime");

            ReadSettlement(transaction?.Element(Ram + "ApplicableHeaderTradeSettlement"), d);
            return d;
        }

        private static void ReadSettlement(XElement settlement, InvoiceDescriptor d)
        {
            d.PaymentReference = Value(settlement, "PaymentReference");
            d.Currency = ParseEnum<CurrencyCodes>(Value(settlement, "InvoiceCurrencyCode")) ?? CurrencyCodes.EUR;
            XElement means = settlement?.Element(Ram + "SpecifiedTradeSettlementPaymentMeans");
            // Only the payee's accounts are taken here; the library also reads the payer's debit
            // accounts (PayerPartyDebtorFinancialAccount) into its debitor list.
            if (means != null)
            {
                d.PaymentMeans = new PaymentMeans { TypeCode = ParseEnum<PaymentMeansTypeCodes>(Value(means, "TypeCode")), Information = Value(means, "Information") };
                string bic = Value(means, "PayeeSpecifiedCreditorFinancialInstitution", "BICID");
                d.CreditorBankAccounts.AddRange(Children(means, "PayeePartyCreditorFinancialAccount").Select(a =>
                    new BankAccount { IBAN = Value(a, "IBANID"), Name = Value(a, "AccountName"), ID = Value(a, "ProprietaryID"), BIC = bic }));
            }
            d.Taxes.AddRange(Children(settlement, "ApplicableTradeTax").Select(t => new Tax
            {
                TaxAmount = ParseNumber(t.Element(Ram + "CalculatedAmount")) ?? 0,
                BasisAmount = ParseNumber(t.Element(Ram + "BasisAmount")) ?? 0,
                Percent = ParseNumber(t.Element(Ram + "RateApplicablePercent")) ?? 0,
                TypeCode = ParseEnum<TaxTypes>(Value(t, "TypeCode")) ?? TaxTypes.VAT,
                CategoryCode = ParseEnum<TaxCategoryCodes>(Value(t, "CategoryCode")) ?? TaxCategoryCodes.S
            }));
            XElement period = settlement?.Element(Ram + "BillingSpecifiedPeriod");
            d.BillingPeriodStart = DateOf(period, "StartDateTime");
            d.BillingPeriodEnd = DateOf(period, "EndDateTime");
            d.PaymentTermsList.AddRange(Children(settlement, "SpecifiedTradePaymentTerms").Select(p =>
                new PaymentTerms { Description = Value(p, "Description"), DueDate = DateOf(p, "DueDateDateTime") }));
            // The settlement's own allowances and charges (SpecifiedTradeAllowanceCharge) are not
            // read, unlike in the library, which lists them; only the totals below carry them.
            XElement sums = settlement?.Element(Ram + "SpecifiedTradeSettlementHeaderMonetarySummation");
            d.LineTotalAmount = ParseNumber(sums?.Element(Ram + "LineTotalAmount"));
            d.ChargeTotalAmount = ParseNumber(sums?.Element(Ram + "ChargeTotalAmount"));
            d.AllowanceTotalAmount = ParseNumber(sums?.Element(Ram + "AllowanceTotalAmount"));
            d.TaxBasisAmount = ParseNumber(sums?.Element(Ram + "TaxBasisTotalAmount"));
            d.TaxTotalAmount = ParseNumber(sums?.Element(Ram + "TaxTotalAmount"));
            d.RoundingAmount = ParseNumber(sums?.Element(Ram + "RoundingAmount"));
            d.GrandTotalAmount = ParseNumber(sums?.Element(Ram + "GrandTotalAmount"));
            d.TotalPrepaidAmount = ParseNumber(sums?.Element(Ram + "TotalPrepaidAmount"));
            d.DuePayableAmount = ParseNumber(sums?.Element(Ram + "DuePayableAmount"));
            d.InvoiceReferencedDocuments.AddRange(Children(settlement, "InvoiceReferencedDocument").Select(r =>
                new InvoiceReferencedDocument { ID = Value(r, "IssuerAssignedID"), IssueDateTime = DateOf(r, "FormattedIssueDateTime") }));
        }

        private static TradeLineItem ReadLine(XElement line)
        {
            XElement document = line.Element(Ram + "AssociatedDocumentLineDocument");
            XElement agreement = line.Element(Ram + "SpecifiedLineTradeAgreement");
            XElement billed = line.Element(Ram + "SpecifiedLineTradeDelivery")?.Element(Ram + "BilledQuantity");
            XElement settlement = line.Element(Ram + "SpecifiedLineTradeSettlement");
            XElement tax = settlement?.Element(Ram + "ApplicableTradeTax");
            // The product's identifiers (SellerAssignedID, GlobalID) and the line's allowances or
            // charges are skipped here, while the library reads them into the line item.
            var item = new TradeLineItem
            {
                Name = Value(line, "SpecifiedTradeProduct", "Name"),
                Description = Value(line, "SpecifiedTradeProduct", "Description"),
                GrossUnitPrice = ParseNumber(agreement?.Element(Ram + "GrossPriceProductTradePrice")?.Element(Ram + "ChargeAmount")),
                NetUnitPrice = ParseNumber(agreement?.Element(Ram + "NetPriceProductTradePrice")?.Element(Ram + "ChargeAmount")),
                UnitQuantity = ParseNumber(agreement?.Element(Ram + "NetPriceProductTradePrice")?.Element(Ram + "BasisQuantity")),
                BilledQuantity = ParseNumber(billed) ?? 0,
                UnitCode = ParseEnum<QuantityCodes>((string)billed?.Attribute("unitCode")) ?? QuantityCodes.C62,
                TaxType = ParseEnum<TaxTypes>(Value(tax, "TypeCode")) ?? TaxTypes.VAT,
                TaxCategoryCode = ParseEnum<TaxCategoryCodes>(Value(tax, "CategoryCode")) ?? TaxCategoryCodes.S,
                TaxPercent = ParseNumber(tax?.Element(Ram + "RateApplicablePercent")) ?? 0,
                LineTotalAmount = ParseNumber(settlement?.Element(Ram + "SpecifiedTradeSettlementLineMonetarySummation")?.Element(Ram + "LineTotalAmount")),
                ActualDeliveryDate = DateOf(line.Element(Ram + "SpecifiedLineTradeDelivery")?.Element(Ram + "ActualDeliverySupplyChainEvent"), "OccurrenceDateTime")
            };
            item.AssociatedDocument.LineID = Value(document, "LineID");
            item.AssociatedDocument.ParentLineID = Value(document, "ParentLineID");
            item.AssociatedDocument.LineStatusCode = ParseEnum<LineStatusCodes>(Value(document, "LineStatusCode"));
            item.AssociatedDocument.LineStatusReasonCode = ParseEnum<LineStatusReasonCodes>(Value(document, "LineStatusReasonCode"));
            item.AssociatedDocument.Notes.AddRange(Children(document, "IncludedNote").Select(ReadNote));
            return item;
        }

        private static Party ReadParty(XElement party)
        {
            if (party == null)
                return null;
            XElement global = party.Element(Ram + "GlobalID");
            XElement legal = party.Element(Ram + "SpecifiedLegalOrganization");
            XElement address = party.Element(Ram + "PostalTradeAddress");
            return new Party
            {
                ID = Value(party, "ID"),
                GlobalID = global == null ? null : new GlobalID(ParseEnum<GlobalIDSchemeIdentifiers>((string)global.Attribute("schemeID")), global.Value),
                Name = Value(party, "Name"),
                SpecifiedLegalOrganization = legal == null ? null
                    : new LegalOrganization(ParseEnum<GlobalIDSchemeIdentifiers>((string)legal.Element(Ram + "ID")?.Attribute("schemeID")), Value(legal, "ID"), Value(legal, "TradingBusinessName")),
                Postcode = Value(address, "PostcodeCode"),
                Street = Value(address, "LineOne"),
                ContactName = Value(address, "LineTwo"),
                AddressLine3 = Value(address, "LineThree"),
                City = Value(address, "CityName"),
                Country = ParseEnum<CountryCodes>(Value(address, "CountryID"))
            };
        }

        private static Contact ReadContact(XElement party)
        {
            XElement contact = party?.Element(Ram + "DefinedTradeContact");
            return contact == null ? null : new Contact
            {
                Name = Value(contact, "PersonName"),
                OrgUnit = Value(contact, "DepartmentName"),
                PhoneNo = Value(contact, "TelephoneUniversalCommunication", "CompleteNumber"),
                FaxNo = Value(contact, "FaxUniversalCommunication", "CompleteNumber"),
                EmailAddress = Value(contact, "EmailURIUniversalCommunication", "URIID")
            };
        }

        private static ElectronicAddress ReadAddress(XElement party)
        {
            XElement uri = party?.Element(Ram + "URIUniversalCommunication")?.Element(Ram + "URIID");
            return uri == null ? null : new ElectronicAddress
            {
                Address = uri.Value,
                ElectronicAddressSchemeID = ParseEnum<ElectronicAddressSchemeIdentifiers>((string)uri.Attribute("schemeID")) ?? ElectronicAddressSchemeIdentifiers.EM
            };
        }

        private static System.Collections.Generic.IEnumerable<TaxRegistration> ReadTaxRegistrations(XElement party)
        {
            return Children(party, "SpecifiedTaxRegistration").Select(t => t.Element(Ram + "ID"))
                .Where(id => id != null)
                .Select(id => new TaxRegistration { No = id.Value, SchemeID = ParseEnum<TaxRegistrationSchemeID>((string)id.Attribute("schemeID")) ?? TaxRegistrationSchemeID.VA });
        }

        private static Note ReadNote(XElement note)
        {
            return new Note(Value(note, "Content"), ParseEnum<SubjectCodes>(Value(note, "SubjectCode")));
        }

        private static DateTime? DateOf(XElement parent, string name)
        {
            return ParseDate(parent?.Element(Ram + name)?.Elements().FirstOrDefault()?.Value);
        }

        private static System.Collections.Generic.IEnumerable<XElement> Children(XElement parent, string name)
        {
            return parent?.Elements(Ram + name) ?? Enumerable.Empty<XElement>();
        }

        /// <summary>The text of the element at the path of ram: names below parent, or null.</summary>
        private static string Value(XElement parent, params string[] path)
        {
            XElement element = parent;
            foreach (string name in path)
                element = element?.Element(Ram + name);
            return element?.Value;
        }
    }
}
