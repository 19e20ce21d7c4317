/*
 * Implements IPolicy with the base three editable names plus "Zeitbereich"; deleting and adding
 * are always allowed.
 */
using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Suche.Policies
{
  public class ZeitbereichPolicy : IPolicy
  {
    public bool IsEditable(object value, string name, bool isNewRow)
    {
      // The array is rebuilt on each call, and matching ignores value and isNewRow.
      return (new[] { "#VorgangsartFull", "Status", "Verknüpfung", "Zeitbereich" }).Contains(name);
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
