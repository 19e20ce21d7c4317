/*
 * Implements IPolicy with the widest whitelist, adding "Von" and "Bis" to the "Zeitbereich" set;
 * deletion and adding always pass.
 */
using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Suche.Policies
{
  internal class ZeitbereichVonBisPolicy : IPolicy
  {
    public bool IsEditable(object value, string name, bool isNewRow)
    {
      // The match is exact and case-sensitive, so "von" would not be editable.
      return (new[] { "#VorgangsartFull", "Status", "Verknüpfung", "Zeitbereich", "Von", "Bis" }).Contains(name);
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
