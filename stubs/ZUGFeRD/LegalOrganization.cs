// Stands in for the s2industries ZUGFeRD library: the legal registration of a party.
namespace s2industries.ZUGFeRD
{
    public class LegalOrganization
    {
        public LegalOrganization(GlobalIDSchemeIdentifiers? schemeID, string id, string tradingBusinessName)
        {
            ID = new GlobalID(schemeID, id);
            TradingBusinessName = tradingBusinessName;
        }

        public GlobalID ID { get; set; }
        public string TradingBusinessName { get; set; }
    }
}
