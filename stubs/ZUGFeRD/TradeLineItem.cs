// Stands in for the s2industries ZUGFeRD library: an invoice line.
using System;

namespace s2industries.ZUGFeRD
{
    public class TradeLineItem
    {
        public AssociatedDocument AssociatedDocument { get; } = new AssociatedDocument();
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal? NetUnitPrice { get; set; }
        public decimal? GrossUnitPrice { get; set; }
        public decimal? UnitQuantity { get; set; }
        public decimal BilledQuantity { get; set; }
        public QuantityCodes UnitCode { get; set; }
        public decimal? LineTotalAmount { get; set; }
        public TaxTypes TaxType { get; set; }
        public TaxCategoryCodes TaxCategoryCode { get; set; }
        public decimal TaxPercent { get; set; }
        public DateTime? ActualDeliveryDate { get; set; }

        public void SetParentLineId(string parentLineId)
        {
            AssociatedDocument.ParentLineID = parentLineId;
        }

        public void SetLineStatus(LineStatusCodes lineStatusCode, LineStatusReasonCodes lineStatusReasonCode)
        {
            AssociatedDocument.LineStatusCode = lineStatusCode;
            AssociatedDocument.LineStatusReasonCode = lineStatusReasonCode;
        }
    }
}
