// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the units the cursor moves by.
namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits
    {
        wdStory = 6
    }
}
