// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; a document template.
namespace Microsoft.Office.Interop.Word
{
    public interface Template
    {
        bool Saved { get; set; }
    }
}
