/*
 * Picks the policy for a grid value. Collections of files, and single files with a storage
 * location, get the Lagerort policy. Everything else gets the undefined policy. In the code shown,
 * both policies give identical answers.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Aktenfinder.Models;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Aktenfinder.Policies
{
  public class LagerortPolicyManager : IPolicyManager
  {
    public IPolicy GetPolicyBy(object value)
    {
      // The collection check comes first, so a sequence of files is never tested as a single file.
      if (value is IEnumerable<IAkte>)
        return lagerortPolicy;
      if (value is IAkte a && a.LagerortId.HasValue)
        return lagerortPolicy;
      return undefiniertPolicy;
    }

    private readonly IPolicy lagerortPolicy = new LagerortPolicy();
    private readonly IPolicy undefiniertPolicy = new UndefiniertPolicy();
  }
}
