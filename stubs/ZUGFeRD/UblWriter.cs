// Stands in for the s2industries ZUGFeRD library: writes an invoice as OASIS UBL 2.1 (the UBL
// syntax of EN 16931 and XRechnung).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static s2industries.ZUGFeRD.InvoiceXml;

namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// The root carries the prefix "ubl". A note's subject is written before its text as
    /// "#AAI#text"; line parents and line status have no place in UBL and are left out.
    /// </summary>
    internal static class UblWriter
    {
        public static XDocument Write(InvoiceDescriptor d, ZUGFeRDVersion version, Profile profile)
        {
            string currency = d.Currency.ToString();
            var root = new XElement(UblInvoice + "Invoice",
                new XAttribute(XNamespace.Xmlns + "ubl", UblInvoice),
                new XAttribute(XNamespace.Xmlns + "cac", Cac),
                new XAttribute(XNamespace.Xmlns + "cbc", Cbc),
                new XElement(Cbc + "CustomizationID", GuidelineId(profile, version)),
                Text(Cbc + "ProfileID", d.BusinessProcess),
                new XElement(Cbc + "ID", d.InvoiceNo),
                DateElement(Cbc + "IssueDate", d.InvoiceDate),
                DateElement(Cbc + "DueDate", d.PaymentTermsList.FirstOrDefault(p => p.DueDate != null)?.DueDate),
                new XElement(Cbc + "InvoiceTypeCode", (int)d.Type),
                d.Notes.Select(n => new XElement(Cbc + "Note", (n.SubjectCode == null ? "" : "#" + n.SubjectCode + "#") + n.Content)),
                new XElement(Cbc + "DocumentCurrencyCode", currency),
                Text(Cbc + "BuyerReference", d.ReferenceOrderNo),
                d.BillingPeriodStart == null && d.BillingPeriodEnd == null ? null
                    : new XElement(Cac + "InvoicePeriod", DateElement(Cbc + "StartDate", d.BillingPeriodStart), DateElement(Cbc + "EndDate", d.BillingPeriodEnd)),
                string.IsNullOrEmpty(d.OrderNo) && string.IsNullOrEmpty(d.SellerOrderReferencedDocument?.ID) ? null
                    : new XElement(Cac + "OrderReference", new XElement(Cbc + "ID", d.OrderNo ?? "NA"), Text(Cbc + "SalesOrderID", d.SellerOrderReferencedDocument?.ID)),
                d.InvoiceReferencedDocuments.Select(r => new XElement(Cac + "BillingReference",
                    new XElement(Cac + "InvoiceDocumentReference", new XElement(Cbc + "ID", r.ID), DateElement(Cbc + "IssueDate", r.IssueDateTime)))),
                string.IsNullOrEmpty(d.ContractReferencedDocument?.ID) ? null
                    : new XElement(Cac + "ContractDocumentReference", new XElement(Cbc + "ID", d.ContractReferencedDocument.ID)),
                d.AdditionalReferencedDocuments.Select(a => new XElement(Cac + "AdditionalDocumentReference",
                    new XElement(Cbc + "ID", a.ID),
                    a.TypeCode == null ? null : new XElement(Cbc + "DocumentTypeCode", (int)a.TypeCode),
                    Text(Cbc + "DocumentDescription", a.Name),
                    a.AttachmentBinaryObject == null ? null : new XElement(Cac + "Attachment", new XElement(Cbc + "EmbeddedDocumentBinaryObject",
                        new XAttribute("mimeCode", MimeCode(a.Filename)), new XAttribute("filename", a.Filename ?? string.Empty),
                        Convert.ToBase64String(a.AttachmentBinaryObject))))),
                string.IsNullOrEmpty(d.SpecifiedProcuringProject?.ID) ? null
                    : new XElement(Cac + "ProjectReference", new XElement(Cbc + "ID", d.SpecifiedProcuringProject.ID)),
                new XElement(Cac + "AccountingSupplierParty", PartyElement(d.Seller, d.SellerContact, d.SellerElectronicAddress, d.SellerTaxRegistration)),
                new XElement(Cac + "AccountingCustomerParty", PartyElement(d.Buyer, d.BuyerContact, d.BuyerElectronicAddress, d.BuyerTaxRegistration)),
                d.ShipTo == null && d.ActualDeliveryDate == null ? null : new XElement(Cac + "Delivery",
                    DateElement(Cbc + "ActualDeliveryDate", d.ActualDeliveryDate),
                    d.ShipTo == null ? null : new XElement(Cac + "DeliveryLocation", Text(Cbc + "ID", d.ShipTo.GlobalID?.ID), AddressElement(Cac + "Address", d.ShipTo)),
                    string.IsNullOrEmpty(d.ShipTo?.Name) ? null : new XElement(Cac + "DeliveryParty", new XElement(Cac + "PartyName", new XElement(Cbc + "Name", d.ShipTo.Name)))),
                d.PaymentMeans == null ? null : new XElement(Cac + "PaymentMeans",
                    new XElement(Cbc + "PaymentMeansCode", string.IsNullOrEmpty(d.PaymentMeans.Information) ? null : new XAttribute("name", d.PaymentMeans.Information), (int?)d.PaymentMeans.TypeCode),
                    Text(Cbc + "PaymentID", d.PaymentReference),
                    d.CreditorBankAccounts.Select(b => new XElement(Cac + "PayeeFinancialAccount", new XElement(Cbc + "ID", b.IBAN ?? b.ID), Text(Cbc + "Name", b.Name),
                        string.IsNullOrEmpty(b.BIC) ? null : new XElement(Cac + "FinancialInstitutionBranch", new XElement(Cbc + "ID", b.BIC))))),
                d.PaymentTermsList.Where(p => !string.IsNullOrEmpty(p.Description)).Select(p => new XElement(Cac + "PaymentTerms", new XElement(Cbc + "Note", p.Description))),
                new XElement(Cac + "TaxTotal", AmountElement(Cbc + "TaxAmount", d.TaxTotalAmount ?? 0, currency),
                    d.Taxes.Select(t => new XElement(Cac + "TaxSubtotal",
                        AmountElement(Cbc + "TaxableAmount", t.BasisAmount, currency),
                        AmountElement(Cbc + "TaxAmount", t.TaxAmount, currency),
                        TaxCategory(Cac + "TaxCategory", t.CategoryCode, t.Percent, t.TypeCode)))),
                new XElement(Cac + "LegalMonetaryTotal",
                    AmountElement(Cbc + "LineExtensionAmount", d.LineTotalAmount, currency),
                    AmountElement(Cbc + "TaxExclusiveAmount", d.TaxBasisAmount, currency),
                    AmountElement(Cbc + "TaxInclusiveAmount", d.GrandTotalAmount, currency),
                    AmountElement(Cbc + "AllowanceTotalAmount", d.AllowanceTotalAmount, currency),
                    AmountElement(Cbc + "ChargeTotalAmount", d.ChargeTotalAmount, currency),
                    AmountElement(Cbc + "PrepaidAmount", d.TotalPrepaidAmount, currency),
                    AmountElement(Cbc + "PayableRoundingAmount", d.RoundingAmount, currency),
                    AmountElement(Cbc + "PayableAmount", d.DuePayableAmount, currency)),
                d.TradeLineItems.Select(item => new XElement(Cac + "InvoiceLine",
                    new XElement(Cbc + "ID", item.AssociatedDocument.LineID),
                    item.AssociatedDocument.Notes.Select(n => new XElement(Cbc + "Note", n.Content)),
                    new XElement(Cbc + "InvoicedQuantity", new XAttribute("unitCode", item.UnitCode), Number(item.BilledQuantity)),
                    AmountElement(Cbc + "LineExtensionAmount", item.LineTotalAmount ?? 0, currency),
                    new XElement(Cac + "Item", Text(Cbc + "Description", item.Description), new XElement(Cbc + "Name", item.Name ?? string.Empty),
                        TaxCategory(Cac + "ClassifiedTaxCategory", item.TaxCategoryCode, item.TaxPercent, item.TaxType)),
                    new XElement(Cac + "Price", new XElement(Cbc + "PriceAmount", new XAttribute("currencyID", currency), Number(item.NetUnitPrice ?? 0)),
                        item.UnitQuantity == null ? null : new XElement(Cbc + "BaseQuantity", new XAttribute("unitCode", item.UnitCode), Number(item.UnitQuantity.Value))))));
            return new XDocument(new XDeclaration("1.0", "utf-8", null), root);
        }

        private static XElement PartyElement(Party party, Contact contact, ElectronicAddress address, List<TaxRegistration> taxRegistrations)
        {
            if (party == null)
                return null;
            return new XElement(Cac + "Party",
                string.IsNullOrEmpty(address?.Address) ? null : new XElement(Cbc + "EndpointID", new XAttribute("schemeID", address.ElectronicAddressSchemeID), address.Address),
                string.IsNullOrEmpty(party.ID) ? null : new XElement(Cac + "PartyIdentification", new XElement(Cbc + "ID", party.ID)),
                string.IsNullOrEmpty(party.GlobalID?.ID) ? null : new XElement(Cac + "PartyIdentification",
                    new XElement(Cbc + "ID", party.GlobalID.SchemeID == null ? null : new XAttribute("schemeID", party.GlobalID.SchemeID), party.GlobalID.ID)),
                string.IsNullOrEmpty(party.Name) ? null : new XElement(Cac + "PartyName", new XElement(Cbc + "Name", party.Name)),
                AddressElement(Cac + "PostalAddress", party),
                taxRegistrations.Where(t => !string.IsNullOrEmpty(t.No)).Select(t => new XElement(Cac + "PartyTaxScheme",
                    new XElement(Cbc + "CompanyID", t.No), new XElement(Cac + "TaxScheme", new XElement(Cbc + "ID", t.SchemeID == TaxRegistrationSchemeID.VA ? "VAT" : t.SchemeID.ToString())))),
                new XElement(Cac + "PartyLegalEntity",
                    new XElement(Cbc + "RegistrationName", party.SpecifiedLegalOrganization?.TradingBusinessName ?? party.Name ?? string.Empty),
                    Text(Cbc + "CompanyID", party.SpecifiedLegalOrganization?.ID?.ID)),
                contact == null ? null : new XElement(Cac + "Contact", Text(Cbc + "Name", contact.Name), Text(Cbc + "Telephone", contact.PhoneNo), Text(Cbc + "ElectronicMail", contact.EmailAddress)));
        }

        private static XElement AddressElement(XName name, Party party)
        {
            return new XElement(name,
                Text(Cbc + "StreetName", party.Street),
                Text(Cbc + "AdditionalStreetName", party.ContactName),
                Text(Cbc + "CityName", party.City),
                Text(Cbc + "PostalZone", party.Postcode),
                string.IsNullOrEmpty(party.AddressLine3) ? null : new XElement(Cac + "AddressLine", new XElement(Cbc + "Line", party.AddressLine3)),
                party.Country == null ? null : new XElement(Cac + "Country", new XElement(Cbc + "IdentificationCode", party.Country)));
        }

        private static XElement TaxCategory(XName name, TaxCategoryCodes category, decimal percent, TaxTypes type)
        {
            return new XElement(name, new XElement(Cbc + "ID", category), new XElement(Cbc + "Percent", Number(percent)),
                new XElement(Cac + "TaxScheme", new XElement(Cbc + "ID", type)));
        }

        private static XElement DateElement(XName name, DateTime? date)
        {
            return date == null ? null : new XElement(name, date.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
        }

        private static XElement AmountElement(XName name, decimal? value, string currency)
        {
            return value == null ? null : new XElement(name, new XAttribute("currencyID", currency), Amount(value.Value));
        }
    }
}
