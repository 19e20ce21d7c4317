// Stands in for the s2industries ZUGFeRD library: a bank account of the payee.
namespace s2industries.ZUGFeRD
{
    public class BankAccount
    {
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
