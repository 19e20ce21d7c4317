/*
 * Implements IPolicy with a fixed whitelist of editable column names; deleting and adding are
 * allowed unconditionally.
 */
using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Suche.Policies
{
  internal class BemerkungPolicy : IPolicy
  {
    public bool IsEditable(object value, string name, bool isNewRow)
    {
      // The match is ordinal and case-sensitive; value and isNewRow are ignored.
      return (new[] { "#VorgangsartFull", "Status", "Verknüpfung", "Bemerkung" }).Contains(name);
    }

    public bool IsDeletable(object value)
    {
      return true;
    }

    public bool AllowAdd()
    {
      return true;
    }
  }
}
