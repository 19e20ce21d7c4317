/*
 * Gives a plain text editor item for the configured field names, matched case-insensitively, and
 * null for any other field; the data type and multi-line flag are not used.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.Core.Forms.Editors
{
  public class RepositoryItemTimeProvider : IRepositoryItemTextEditProvider
  {
    private readonly List<string> fields;

    public RepositoryItemTimeProvider(List<string> fields)
    {
      this.fields = fields;
    }

    public RepositoryItemTextEdit TryCreateRepositoryItem(string fieldName, Type dataType, bool isMultiLine)
    {
      if (!fields.Contains(fieldName, StringComparer.OrdinalIgnoreCase))
      {
        return null;
      }

      return new RepositoryItemTextEdit();
    }
  }
}
