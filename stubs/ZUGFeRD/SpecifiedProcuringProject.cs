// Stands in for the s2industries ZUGFeRD library: the project an invoice belongs to.
namespace s2industries.ZUGFeRD
{
    public class SpecifiedProcuringProject
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
