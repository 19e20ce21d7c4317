/*
 * Implements IPolicy allowing edits only to three fixed column names; rows may always be deleted
 * and added.
 */
using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Suche.Policies
{
  internal class InitialPolicy : IPolicy
  {
    public bool IsEditable(object value, string name, bool isNewRow)
    {
      // A null or unlisted name yields false.
      return (new[] { "#VorgangsartFull", "Status", "Verknüpfung" }).Contains(name);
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
