// Stands in for the s2industries ZUGFeRD library: reads an invoice written as OASIS UBL 2.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static s2industries.ZUGFeRD.InvoiceXml;

namespace s2industries.ZUGFeRD
{
    internal static class UblReader
    {
        public static InvoiceDescriptor Read(XElement root)
        {
            var d = new InvoiceDescriptor
            {
                Profile = ProfileOf(Value(root, "CustomizationID")),
                BusinessProcess = Value(root, "ProfileID"),
                InvoiceNo = Value(root, "ID"),
                InvoiceDate = ParseDate(Value(root, "IssueDate")),
                Type = ParseEnum<InvoiceType>(Value(root, "InvoiceTypeCode")) ?? InvoiceType.Unknown,
                Currency = ParseEnum<CurrencyCodes>(Value(root, "DocumentCurrencyCode")) ?? CurrencyCodes.EUR,
                ReferenceOrderNo = Value(root, "BuyerReference"),
                OrderNo = Value(root, "OrderReference", "ID"),
                ActualDeliveryDate = ParseDate(Value(root, "Delivery", "ActualDeliveryDate")),
                BillingPeriodStart = ParseDate(Value(root, "InvoicePeriod", "StartDate")),
                BillingPeriodEnd = ParseDate(Value(root, "InvoicePeriod", "EndDate")),
                PaymentReference = Value(root, "PaymentMeans", "PaymentID")
            };
            d.SellerOrderReferencedDocument.ID = Value(root, "OrderReference", "SalesOrderID");
            foreach (string note in root.Elements(Cbc + "Note").Select(n => n.Value))
            {
                string[] parts = note.Split('#');
                SubjectCodes? subject = note.StartsWith("#") && parts.Length > 2 ? ParseEnum<SubjectCodes>(parts[1]) : null;
                d.AddNote(subject == null ? note : note.Substring(parts[1].Length + 2), subject);
            }
            d.Seller = ReadParty(Element(root, "AccountingSupplierParty", "Party"));
            d.Buyer = ReadParty(Element(root, "AccountingCustomerParty", "Party"));
            XElement paymentMeansCode = Element(root, "PaymentMeans", "PaymentMeansCode");
            if (paymentMeansCode != null)
                d.PaymentMeans = new PaymentMeans { TypeCode = ParseEnum<PaymentMeansTypeCodes>(paymentMeansCode.Value), Information = (string)paymentMeansCode.Attribute("name") };
            string dueDate = Value(root, "DueDate");
            foreach (XElement terms in root.Elements(Cac + "PaymentTerms"))
                d.AddTradePaymentTerms(Value(terms, "Note"), ParseDate(dueDate));
            if (!d.PaymentTermsList.Any() && dueDate != null)
                d.AddTradePaymentTerms(null, ParseDate(dueDate));
            foreach (XElement sub in Element(root, "TaxTotal")?.Elements(Cac + "TaxSubtotal") ?? Enumerable.Empty<XElement>())
                d.AddApplicableTradeTax(ParseNumber(sub.Element(Cbc + "TaxableAmount")) ?? 0, ParseNumber(Element(sub, "TaxCategory", "Percent")) ?? 0,
                    ParseNumber(sub.Element(Cbc + "TaxAmount")) ?? 0, TaxTypes.VAT, ParseEnum<TaxCategoryCodes>(Value(sub, "TaxCategory", "ID")) ?? TaxCategoryCodes.S);
            XElement total = Element(root, "LegalMonetaryTotal");
            d.LineTotalAmount = ParseNumber(total?.Element(Cbc + "LineExtensionAmount"));
            d.TaxBasisAmount = ParseNumber(total?.Element(Cbc + "TaxExclusiveAmount"));
            d.GrandTotalAmount = ParseNumber(total?.Element(Cbc + "TaxInclusiveAmount"));
            d.AllowanceTotalAmount = ParseNumber(total?.Element(Cbc + "AllowanceTotalAmount"));
            d.ChargeTotalAmount = ParseNumber(total?.Element(Cbc + "ChargeTotalAmount"));
            d.TotalPrepaidAmount = ParseNumber(total?.Element(Cbc + "PrepaidAmount"));
            d.RoundingAmount = ParseNumber(total?.Element(Cbc + "PayableRoundingAmount"));
            d.DuePayableAmount = ParseNumber(total?.Element(Cbc + "PayableAmount"));
            d.TaxTotalAmount = ParseNumber(Element(root, "TaxTotal", "TaxAmount"));
            foreach (XElement a in root.Elements(Cac + "AdditionalDocumentReference"))
            {
                XElement binary = Element(a, "Attachment", "EmbeddedDocumentBinaryObject");
                d.AddAdditionalReferencedDocument(Value(a, "ID"), ParseEnum<AdditionalReferencedDocumentTypeCode>(Value(a, "DocumentTypeCode")) ?? AdditionalReferencedDocumentTypeCode.ReferenceDocument,
                    null, Value(a, "DocumentDescription"), null, binary == null ? null : Convert.FromBase64String(binary.Value), (string)binary?.Attribute("filename"));
            }
            foreach (XElement line in root.Elements(Cac + "InvoiceLine"))
            {
                XElement quantity = line.Element(Cbc + "InvoicedQuantity");
                TradeLineItem item = d.AddTradeLineItem(Value(line, "ID"), Value(line, "Item", "Name"), ParseNumber(Element(line, "Price", "PriceAmount")),
                    ParseEnum<QuantityCodes>((string)quantity?.Attribute("unitCode")) ?? QuantityCodes.C62, ParseNumber(quantity) ?? 0, TaxTypes.VAT,
                    ParseEnum<TaxCategoryCodes>(Value(line, "Item", "ClassifiedTaxCategory", "ID")) ?? TaxCategoryCodes.S,
                    ParseNumber(Element(line, "Item", "ClassifiedTaxCategory", "Percent")) ?? 0, Value(line, "Item", "Description"),
                    null, ParseNumber(Element(line, "Price", "BaseQuantity")));
                item.LineTotalAmount = ParseNumber(line.Element(Cbc + "LineExtensionAmount"));
                item.ActualDeliveryDate = ParseDate(Value(line, "Delivery", "ActualDeliveryDate"));
                item.AssociatedDocument.Notes.AddRange(line.Elements(Cbc + "Note").Select(n => new Note(n.Value)));
            }
            return d;
        }

        private static Party ReadParty(XElement party)
        {
            if (party == null)
                return null;
            XElement address = party.Element(Cac + "PostalAddress");
            return new Party
            {
                Name = Value(party, "PartyName", "Name") ?? Value(party, "PartyLegalEntity", "RegistrationName"),
                Street = Value(address, "StreetName"),
                ContactName = Value(address, "AdditionalStreetName"),
                AddressLine3 = Value(address, "AddressLine", "Line"),
                City = Value(address, "CityName"),
                Postcode = Value(address, "PostalZone"),
                Country = ParseEnum<CountryCodes>(Value(address, "Country", "IdentificationCode"))
            };
        }

        /// <summary>The element at the path below parent: the last name is a cbc:, the others cac: names.</summary>
        private static XElement Element(XElement parent, params string[] path)
        {
            XElement element = parent;
            for (int i = 0; i < path.Length && element != null; i++)
                element = element.Element(Cac + path[i]) ?? element.Element(Cbc + path[i]);
            return element;
        }

        private static string Value(XElement parent, params string[] path)
        {
            return Element(parent, path)?.Value;
        }
    }
}
