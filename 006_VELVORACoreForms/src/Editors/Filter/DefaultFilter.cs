/*
 * Passes search text through unchanged and saves a DataView's row filter so EndFiltering can
 * restore it.
 */
using System.Data;

namespace VELVORA.Core.Forms.Editors.Filter
{
  public class DefaultFilter : IFindFilter
  {
    private string rowFilterToBegin;

    public string GetFilterInput(string inputText, object dataSource)
    {
      return inputText;
    }

    public string GetInitFilterInput()
    {
      return null;
    }

    public void BeginFiltering(object dataSource)
    {
      var ds = dataSource as DataView;

      // Only the first call since the last EndFiltering stores the filter, so repeated begins keep
      // the filter that was active before any filtering started.
      if (ds != null && rowFilterToBegin == null)
      {
        rowFilterToBegin = ds.RowFilter;
      }
    }

    public void EndFiltering(object dataSource)
    {
      var ds = dataSource as DataView;

      if (ds != null)
      {
        ds.RowFilter = rowFilterToBegin;
      }

      // Reset so the next BeginFiltering saves the current filter afresh, even when the source was
      // not a DataView.
      rowFilterToBegin = null;
    }

    public string GetFindFilterColumns(string filterText)
    {
      return null;
    }

    public bool CustomFilter(string inputText, object dataSource)
    {
      return false;
    }
  }
}
