// Stands in for the s2industries ZUGFeRD library: a global identifier with its scheme.
namespace s2industries.ZUGFeRD
{
    public class GlobalID
    {
        public GlobalID() { }

        public GlobalID(GlobalIDSchemeIdentifiers? schemeID, string id)
        {
            SchemeID = schemeID;
            ID = id;
        }

        public GlobalIDSchemeIdentifiers? SchemeID { get; set; }
        public string ID { get; set; }
    }
}
