// Stands in for the s2industries ZUGFeRD library: writes an invoice as UN/CEFACT Cross Industry
// Invoice (D16B), the syntax of ZUGFeRD 2, Factur-X and XRechnung (CII).
using System;
using System.Linq;
using System.Xml.Linq;
using static s2industries.ZUGFeRD.InvoiceXml;

namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Elements follow the order of the CII schema; empty values are left out.
    /// </summary>
    internal static class CiiWriter
    {
        public static XDocument Write(InvoiceDescriptor d, ZUGFeRDVersion version, Profile profile)
        {
            string currency = d.Currency.ToString();
            // This stub builds the same D16B CrossIndustryInvoice tree for every version passed,
            // and the version reaches only the guideline ID. The library instead writes ZUGFeRD 1
            // through its own writer, in the older CrossIndustryDocument syntax with its own
            // namespaces.
            var root = new XElement(Rsm + "CrossIndustryInvoice",
                new XAttribute(XNamespace.Xmlns + "rsm", Rsm),
                new XAttribute(XNamespace.Xmlns + "ram", Ram),
                new XAttribute(XNamespace.Xmlns + "qdt", Qdt),
                new XAttribute(XNamespace.Xmlns + "udt", Udt),
                new XElement(Rsm + "ExchangedDocumentContext",
                    string.IsNullOrEmpty(d.BusinessProcess) ? null : new XElement(Ram + "BusinessProcessSpecifiedDocumentContextParameter", new XElement(Ram + "ID", d.BusinessProcess)),
                    new XElement(Ram + "GuidelineSpecifiedDocumentContextParameter", new XElement(Ram + "ID", GuidelineId(profile, version)))),
                new XElement(Rsm + "ExchangedDocument",
                    new XElement(Ram + "ID", d.InvoiceNo),
                    new XElement(Ram + "TypeCode", (int)d.Type),
                    DateElement(Ram + "IssueDateTime", d.InvoiceDate, Udt),
                    d.Notes.Select(NoteElement)),
                new XElement(Rsm + "SupplyChainTradeTransaction",
                    d.TradeLineItems.Select(LineElement),
                    Agreement(d),
                    new XElement(Ram + "ApplicableHeaderTradeDelivery",
                        PartyElement(Ram + "ShipToTradeParty", d.ShipTo, null, null, null),
                        d.ActualDeliveryDate == null ? null : new XElement(Ram + "ActualDeliverySupplyChainEvent", DateElement(Ram + "OccurrenceDateTime", d.ActualDeliveryDate, Udt))),
                    Settlement(d, currency)));
            return new XDocument(new XDeclaration("1.0", "utf-8", null), root);
        }

        private static XElement Agreement(InvoiceDescriptor d)
        {
            return new XElement(Ram + "ApplicableHeaderTradeAgreement",
                Text(Ram + "BuyerReference", d.ReferenceOrderNo),
                PartyElement(Ram + "SellerTradeParty", d.Seller, d.SellerContact, d.SellerElectronicAddress, d.SellerTaxRegistration),
                PartyElement(Ram + "BuyerTradeParty", d.Buyer, d.BuyerContact, d.BuyerElectronicAddress, d.BuyerTaxRegistration),
                string.IsNullOrEmpty(d.SellerOrderReferencedDocument?.ID) ? null
                    : new XElement(Ram + "SellerOrderReferencedDocument", new XElement(Ram + "IssuerAssignedID", d.SellerOrderReferencedDocument.ID)),
                string.IsNullOrEmpty(d.OrderNo) ? null
                    : new XElement(Ram + "BuyerOrderReferencedDocument", new XElement(Ram + "IssuerAssignedID", d.OrderNo), DateElement(Ram + "FormattedIssueDateTime", d.OrderDate, Qdt)),
                string.IsNullOrEmpty(d.ContractReferencedDocument?.ID) ? null
                    : new XElement(Ram + "ContractReferencedDocument", new XElement(Ram + "IssuerAssignedID", d.ContractReferencedDocument.ID)),
                d.AdditionalReferencedDocuments.Select(a => new XElement(Ram + "AdditionalReferencedDocument",
                    new XElement(Ram + "IssuerAssignedID", a.ID),
                    a.TypeCode == null ? null : new XElement(Ram + "TypeCode", (int)a.TypeCode),
                    Text(Ram + "Name", a.Name),
                    a.AttachmentBinaryObject == null ? null : new XElement(Ram + "AttachmentBinaryObject",
                        new XAttribute("mimeCode", MimeCode(a.Filename)), new XAttribute("filename", a.Filename ?? string.Empty),
                        Convert.ToBase64String(a.AttachmentBinaryObject)),
                    Text(Ram + "ReferenceTypeCode", a.ReferenceTypeCode),
                    DateElement(Ram + "FormattedIssueDateTime", a.IssueDateTime, Qdt))),
                d.SpecifiedProcuringProject == null ? null
                    : new XElement(Ram + "SpecifiedProcuringProject", new XElement(Ram + "ID", d.SpecifiedProcuringProject.ID ?? string.Empty), new XElement(Ram + "Name", d.SpecifiedProcuringProject.Name ?? string.Empty)));
        }

        private static XElement Settlement(InvoiceDescriptor d, string currency)
        {
            return new XElement(Ram + "ApplicableHeaderTradeSettlement",
                Text(Ram + "PaymentReference", d.PaymentReference),
                new XElement(Ram + "InvoiceCurrencyCode", currency),
                d.PaymentMeans == null && !d.CreditorBankAccounts.Any() ? null
                    : new XElement(Ram + "SpecifiedTradeSettlementPaymentMeans",
                        d.PaymentMeans?.TypeCode == null ? null : new XElement(Ram + "TypeCode", (int)d.PaymentMeans.TypeCode),
                        Text(Ram + "Information", d.PaymentMeans?.Information),
                        d.CreditorBankAccounts.Select(b => new XElement(Ram + "PayeePartyCreditorFinancialAccount",
                            Text(Ram + "IBANID", b.IBAN), Text(Ram + "AccountName", b.Name), Text(Ram + "ProprietaryID", b.ID))),
                        d.CreditorBankAccounts.Where(b => !string.IsNullOrEmpty(b.BIC)).Select(b => new XElement(Ram + "PayeeSpecifiedCreditorFinancialInstitution", new XElement(Ram + "BICID", b.BIC)))),
                d.Taxes.Select(t => new XElement(Ram + "ApplicableTradeTax",
                    new XElement(Ram + "CalculatedAmount", Amount(t.TaxAmount)),
                    new XElement(Ram + "TypeCode", t.TypeCode),
                    new XElement(Ram + "BasisAmount", Amount(t.BasisAmount)),
                    new XElement(Ram + "CategoryCode", t.CategoryCode),
                    new XElement(Ram + "RateApplicablePercent", Number(t.Percent)))),
                d.BillingPeriodStart == null && d.BillingPeriodEnd == null ? null
                    : new XElement(Ram + "BillingSpecifiedPeriod", DateElement(Ram + "StartDateTime", d.BillingPeriodStart, Udt), DateElement(Ram + "EndDateTime", d.BillingPeriodEnd, Udt)),
                d.PaymentTermsList.Select(p => new XElement(Ram + "SpecifiedTradePaymentTerms",
                    Text(Ram + "Description", p.Description), DateElement(Ram + "DueDateDateTime", p.DueDate, Udt))),
                new XElement(Ram + "SpecifiedTradeSettlementHeaderMonetarySummation",
                    AmountElement("LineTotalAmount", d.LineTotalAmount, null),
                    AmountElement("ChargeTotalAmount", d.ChargeTotalAmount, null),
                    AmountElement("AllowanceTotalAmount", d.AllowanceTotalAmount, null),
                    AmountElement("TaxBasisTotalAmount", d.TaxBasisAmount, null),
                    AmountElement("TaxTotalAmount", d.TaxTotalAmount, currency),
                    AmountElement("RoundingAmount", d.RoundingAmount, null),
                    AmountElement("GrandTotalAmount", d.GrandTotalAmount, null),
                    AmountElement("TotalPrepaidAmount", d.TotalPrepaidAmount, null),
                    AmountElement("DuePayableAmount", d.DuePayableAmount, null)),
                d.InvoiceReferencedDocuments.Select(r => new XElement(Ram + "InvoiceReferencedDocument",
                    new XElement(Ram + "IssuerAssignedID", r.ID), DateElement(Ram + "FormattedIssueDateTime", r.IssueDateTime, Qdt))));
        }

        private static XElement LineElement(TradeLineItem item)
        {
            AssociatedDocument doc = item.AssociatedDocument;
            string unit = item.UnitCode.ToString();
            return new XElement(Ram + "IncludedSupplyChainTradeLineItem",
                new XElement(Ram + "AssociatedDocumentLineDocument",
                    new XElement(Ram + "LineID", doc.LineID),
                    Text(Ram + "ParentLineID", doc.ParentLineID),
                    doc.LineStatusCode == null ? null : new XElement(Ram + "LineStatusCode", (int)doc.LineStatusCode),
                    doc.LineStatusReasonCode == null ? null : new XElement(Ram + "LineStatusReasonCode", doc.LineStatusReasonCode),
                    doc.Notes.Select(NoteElement)),
                new XElement(Ram + "SpecifiedTradeProduct", new XElement(Ram + "Name", item.Name ?? string.Empty), Text(Ram + "Description", item.Description)),
                new XElement(Ram + "SpecifiedLineTradeAgreement",
                    item.GrossUnitPrice == null ? null : new XElement(Ram + "GrossPriceProductTradePrice", new XElement(Ram + "ChargeAmount", Number(item.GrossUnitPrice.Value))),
                    new XElement(Ram + "NetPriceProductTradePrice",
                        new XElement(Ram + "ChargeAmount", Number(item.NetUnitPrice ?? 0)),
                        item.UnitQuantity == null ? null : new XElement(Ram + "BasisQuantity", new XAttribute("unitCode", unit), Number(item.UnitQuantity.Value)))),
                new XElement(Ram + "SpecifiedLineTradeDelivery", new XElement(Ram + "BilledQuantity", new XAttribute("unitCode", unit), Number(item.BilledQuantity)),
                    item.ActualDeliveryDate == null ? null : new XElement(Ram + "ActualDeliverySupplyChainEvent", DateElement(Ram + "OccurrenceDateTime", item.ActualDeliveryDate, Udt))),
                new XElement(Ram + "SpecifiedLineTradeSettlement",
                    new XElement(Ram + "ApplicableTradeTax",
                        new XElement(Ram + "TypeCode", item.TaxType),
                        new XElement(Ram + "CategoryCode", item.TaxCategoryCode),
                        new XElement(Ram + "RateApplicablePercent", Number(item.TaxPercent))),
                    new XElement(Ram + "SpecifiedTradeSettlementLineMonetarySummation", new XElement(Ram + "LineTotalAmount", Amount(item.LineTotalAmount ?? 0)))));
        }

        private static XElement PartyElement(XName name, Party party, Contact contact, ElectronicAddress address, System.Collections.Generic.List<TaxRegistration> taxRegistrations)
        {
            if (party == null)
                return null;
            LegalOrganization legal = party.SpecifiedLegalOrganization;
            return new XElement(name,
                Text(Ram + "ID", party.ID),
                string.IsNullOrEmpty(party.GlobalID?.ID) ? null : new XElement(Ram + "GlobalID", SchemeAttribute(party.GlobalID.SchemeID), party.GlobalID.ID),
                Text(Ram + "Name", party.Name),
                legal == null || string.IsNullOrEmpty(legal.ID?.ID) && string.IsNullOrEmpty(legal.TradingBusinessName) ? null
                    : new XElement(Ram + "SpecifiedLegalOrganization",
                        string.IsNullOrEmpty(legal.ID?.ID) ? null : new XElement(Ram + "ID", SchemeAttribute(legal.ID.SchemeID), legal.ID.ID),
                        Text(Ram + "TradingBusinessName", legal.TradingBusinessName)),
                contact == null ? null : new XElement(Ram + "DefinedTradeContact",
                    Text(Ram + "PersonName", contact.Name),
                    Text(Ram + "DepartmentName", contact.OrgUnit),
                    string.IsNullOrEmpty(contact.PhoneNo) ? null : new XElement(Ram + "TelephoneUniversalCommunication", new XElement(Ram + "CompleteNumber", contact.PhoneNo)),
                    string.IsNullOrEmpty(contact.FaxNo) ? null : new XElement(Ram + "FaxUniversalCommunication", new XElement(Ram + "CompleteNumber", contact.FaxNo)),
                    string.IsNullOrEmpty(contact.EmailAddress) ? null : new XElement(Ram + "EmailURIUniversalCommunication", new XElement(Ram + "URIID", contact.EmailAddress))),
                new XElement(Ram + "PostalTradeAddress",
                    Text(Ram + "PostcodeCode", party.Postcode),
                    Text(Ram + "LineOne", party.Street),
                    Text(Ram + "LineTwo", party.ContactName),
                    Text(Ram + "LineThree", party.AddressLine3),
                    Text(Ram + "CityName", party.City),
                    party.Country == null ? null : new XElement(Ram + "CountryID", party.Country)),
                string.IsNullOrEmpty(address?.Address) ? null
                    : new XElement(Ram + "URIUniversalCommunication", new XElement(Ram + "URIID", new XAttribute("schemeID", address.ElectronicAddressSchemeID), address.Address)),
                taxRegistrations?.Where(t => !string.IsNullOrEmpty(t.No)).Select(t => new XElement(Ram + "SpecifiedTaxRegistration", new XElement(Ram + "ID", new XAttribute("schemeID", t.SchemeID), t.No))));
        }

        private static XAttribute SchemeAttribute(GlobalIDSchemeIdentifiers? scheme)
        {
            return scheme == null ? null : new XAttribute("schemeID", scheme);
        }

        private static XElement NoteElement(Note note)
        {
            return new XElement(Ram + "IncludedNote", new XElement(Ram + "Content", note.Content ?? string.Empty),
                note.SubjectCode == null ? null : new XElement(Ram + "SubjectCode", note.SubjectCode));
        }

        private static XElement DateElement(XName name, DateTime? date, XNamespace dataType)
        {
            return date == null ? null : new XElement(name, new XElement(dataType + "DateTimeString", new XAttribute("format", "102"), Date102(date.Value)));
        }

        private static XElement AmountElement(string name, decimal? value, string currency)
        {
            return value == null ? null : new XElement(Ram + name, currency == null ? null : new XAttribute("currencyID", currency), Amount(value.Value));
        }
    }
}
