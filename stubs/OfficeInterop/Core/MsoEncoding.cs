// Stands in for Microsoft.Office.Core (the Office interop): plain; the text encodings Office writes.
namespace Microsoft.Office.Core
{
    public enum MsoEncoding
    {
        msoEncodingUTF8
    }
}
