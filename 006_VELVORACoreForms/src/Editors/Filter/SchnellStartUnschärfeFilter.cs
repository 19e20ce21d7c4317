/*
 * Builds a DataView RowFilter expression from typed search words: each word must match the display
 * column or, unless it starts with "#" or is a lone "*", a hashtag in the hashtag column, and all
 * words are joined with AND. EndFiltering then clears the filter again.
 */
using System.Data;
using System.Linq;
using System.Text;
using NLog;

namespace VELVORA.Core.Forms.Editors.Filter
{
  public class SchnellStartUnschärfeFilter : IFindFilter
  {
    private readonly string displayColumnName;
    private readonly string hashTagColumnName;
    private static Logger Logger = LogManager.GetCurrentClassLogger();

    public string GetFindFilterColumns(string filterText)
    {
      return null;
    }

    public string GetInitFilterInput()
    {
      return null;
    }

    public SchnellStartUnschärfeFilter(string hashTagColumnName, string displayColumnName)
    {
      this.displayColumnName = displayColumnName;
      this.hashTagColumnName = hashTagColumnName;
    }

    public void BeginFiltering(object dataSource)
    {
    }

    public void EndFiltering(object dataSource)
    {
      ((DataView)dataSource).RowFilter = null;
    }

    public string GetFilterInput(string inputText, object dataSource)
    {
      LogWriter.Trace(Logger, this, inputText);
      var splitted = inputText.Split(" ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries).ToList();
      // When the whole input starts with "#", every word matches only at the start of the display
      // text; otherwise anywhere. Example "#ab cd" gives ([D] like 'ab%') AND ([D] like 'cd%' OR
      // [H] like '%#cd%').
      var searchMode = inputText.StartsWith("#") ? "" : "%";
      // A leading "*" or "#" is stripped before escaping, so "*cd" searches for "cd" in both
      // columns.
      var searchConditions = splitted.Select(item => "([" + displayColumnName + "] like '" + searchMode + EscapeLikeValue(IsPrefix(item) ? item.Substring(1) : item) + "%'" + GetHashTagCondition(item) + ")").ToList();
      var query = string.Join(" AND ", searchConditions);
      LogWriter.Trace(Logger, this, query);
      return query;
    }

    private bool IsPrefix(string item)
    {
      return item.StartsWith("*") || item.StartsWith("#");
    }

    private string GetHashTagCondition(string item)
    {
      if (item.StartsWith("#") || item == "*")
      {
        return string.Empty;
      }

      return " OR [" + hashTagColumnName + "] like '%#" + EscapeLikeValue(item.StartsWith("#") || item.StartsWith("*") ? item.Substring(1) : item) + "%'";
    }

    /// <summary>
    /// Makes a value literal inside a quoted LIKE pattern: wildcard and bracket characters are
    /// wrapped in brackets and single quotes doubled, so 50% becomes 50[%] and O'Neil becomes
    /// O''Neil.
    /// </summary>
    public static string EscapeLikeValue(string value)
    {
      var builder = new StringBuilder();
      foreach (var c in value)
      {
        if (c == '*' || c == '%' || c == '[' || c == ']')
        {
          builder.Append('[').Append(c).Append(']');
        }
        else if (c == '\'')
        {
          builder.Append("''");
        }
        else
        {
          builder.Append(c);
        }
      }

      return builder.ToString();
    }

    public bool CustomFilter(string inputText, object dataSource)
    {
      return false;
    }
  }
}
