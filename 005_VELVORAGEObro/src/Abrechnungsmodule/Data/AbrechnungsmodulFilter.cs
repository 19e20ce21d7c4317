/*
 * Builds SQL WHERE fragments that limit billing modules by ID. They are computed once in the
 * constructor from the licensed, unlocked modules read from the database.
 * GetKostenordnungsModulDaten walks those modules and fills the ID lists, plus the newest and
 * second-newest IKostenordnung version per two-letter short name. CreateFilter turns these
 * collections into five filter strings, and GetFilter combines them for a ModulFilter choice. The
 * strings never change after construction, so later module changes need a new instance.
 */
using System.Collections.Generic;

using VELVORA.GEObüro.Abrechnungsmodule.Base;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data {

  internal class AbrechnungsmodulFilter {

    #region public properties

    public string FilterAktuelleModule {
      get;
      private set;
    }

    public string FilterLetzte2Module {
      get;
      private set;
    }

    public string FilterAktiveModule {
      get;
      private set;
    }

    public string FilterAktiveModuleOhneKO {
      get;
      private set;
    }

    public string FilterAktiveModuleOhneStandard {
      get;
      private set;
    }

    #endregion


    #region ctor

    public AbrechnungsmodulFilter() {
      CreateFilter();
    }

    #endregion


    #region private methods

    /// <summary>
    /// The four collections are filled by GetKostenordnungsModulDaten and then read by the overload
    /// below, so the two calls must run in this order.
    /// </summary>
    private void CreateFilter() {
      var ids = new List<int>();
      var koList = new List<int>();
      var neusteKO = new Dictionary<string, System.Collections.Generic.KeyValuePair<string, int>>();
      var letzteKO = new Dictionary<string, int>();
      var standardmodulID = GetKostenordnungsModulDaten(ids, koList, neusteKO, letzteKO);
      CreateFilter(ids, koList, neusteKO, letzteKO, standardmodulID);
    }

    private string ConcatIds(int[] ids) {
      return string.Join(",", ids);
    }

    /// <summary>
    /// An empty list becomes -1, so the IN clause still has one element and stays valid SQL.
    /// </summary>
    private string ConcatIdsOrDefault(int[] ids) {
      if (ids.Length == 0)
        return "-1";

      return ConcatIds(ids);
    }

    private void CreateFilter(List<int> ids, List<int> koList, Dictionary<string, System.Collections.Generic.KeyValuePair<string, int>> neusteKO, Dictionary<string, int> letzteKO, int standardmodulID) {
      // Collects the module ID of the newest version for each short name. Example: versions AB2
      // (ID 7) and AB10 (ID 9) give "ID IN (9)" here and "ID IN (9) OR ID IN (7)" for
      // FilterLetzte2Module.
      var neusteKOId = new int[neusteKO.Count];
      int i = 0;
      foreach (System.Collections.Generic.KeyValuePair<string, int> kvKOModulLetzteVersion in neusteKO.Values) {
        neusteKOId[i] = kvKOModulLetzteVersion.Value;
        i++;
      }

      FilterAktuelleModule = string.Format("ID IN ({0})", ConcatIdsOrDefault(neusteKOId));

      neusteKOId = new int[letzteKO.Count];
      letzteKO.Values.CopyTo(neusteKOId, 0);
      FilterLetzte2Module = string.Format("{0} OR ID IN ({1})", FilterAktuelleModule, ConcatIdsOrDefault(neusteKOId));

      // When no StandardAbrechnungsmodul was found, standardmodulID is -1 and the last filter
      // reads "ID <> -1".
      FilterAktiveModule = string.Format("ID IN({0})", ConcatIdsOrDefault(ids.ToArray()));
      FilterAktiveModuleOhneKO = string.Format("{0} AND ID NOT IN ({1})", FilterAktiveModule, ConcatIdsOrDefault(koList.ToArray()));
      FilterAktiveModuleOhneStandard = string.Format("{0} AND ID <> {1}", FilterAktiveModule, standardmodulID);
    }

    #endregion

    #region public methods

    /// <summary>
    /// The result starts with " AND (" so it can be appended to an existing WHERE clause. It allows
    /// the current IKostenordnung versions (or the current and previous ones), plus any active
    /// module that is not IKostenordnung. Any other ModulFilter value gives an empty string.
    /// </summary>
    public string GetFilter(ModulFilter filter, string prefixTableName = null) {
      string res = string.Empty;
      if (!string.IsNullOrEmpty(FilterAktuelleModule)) {
        if (filter == ModulFilter.Aktuell)
          res = string.Format(" AND ({0} OR {1})", FilterAktuelleModule, FilterAktiveModuleOhneKO);
        else if (filter == ModulFilter.Letzte_2)
          res = string.Format(" AND ({0} OR {1})", FilterLetzte2Module, FilterAktiveModuleOhneKO);
      }
      // Replace rewrites every "ID" in the text, so the prefix "m" gives "m.ID IN (...)".
      if (!string.IsNullOrEmpty(prefixTableName))
        res = res.Replace("ID", string.Format("{0}.ID", prefixTableName));

      return res;
    }

    #endregion


    #region private methods

    /// <summary>
    /// Returns the ID of the last StandardAbrechnungsmodul seen, or -1 if there is none.
    /// letzteVersion keeps the version text of each letzteKO entry, so later modules can be
    /// compared against it.
    /// </summary>
    private int GetKostenordnungsModulDaten(List<int> ids, List<int> koList, Dictionary<string, System.Collections.Generic.KeyValuePair<string, int>> neusteKO, Dictionary<string, int> letzteKO) {
      int ret = -1;
      var letzteVersion = new Dictionary<string, string>();
      var module = Abrechnungsmodul.CreateDBAbrechnungsmodule();
      foreach (var modul in module) {
        if (modul.IsLizenziert && !modul.IsGesperrt) {
          if (modul is IKostenordnung) {
            koList.Add(modul.ID);
            // Kurzname must have at least two characters, otherwise Substring throws.
            string kurzNameMod = modul.Kurzname.Substring(0, 2);
            string kurzVersionMod = modul.Kurzname.Substring(2);
            System.Collections.Generic.KeyValuePair<string, int> kurzVersion;
            if (neusteKO.TryGetValue(kurzNameMod, out kurzVersion)) {
              // Numeric comparison of the suffix when both are numbers, so "10" sorts after "9";
              // the second newest version is kept in letzteKO, in whatever order they are read.
              if (CompareVersion(kurzVersionMod, kurzVersion.Key) > 0) {
                //es gibt eine neuere Version
                letzteKO[kurzNameMod] = kurzVersion.Value;
                letzteVersion[kurzNameMod] = kurzVersion.Key;
                neusteKO[kurzNameMod] = new System.Collections.Generic.KeyValuePair<string, int>(kurzVersionMod, modul.ID);
              }
              else if (CompareVersion(kurzVersionMod, kurzVersion.Key) < 0 && (!letzteVersion.TryGetValue(kurzNameMod, out string letzte) || CompareVersion(kurzVersionMod, letzte) > 0)) {
                letzteKO[kurzNameMod] = modul.ID;
                letzteVersion[kurzNameMod] = kurzVersionMod;
              }
            }
            else {
              neusteKO.Add(kurzNameMod, new System.Collections.Generic.KeyValuePair<string, int>(kurzVersionMod, modul.ID));
            }
          }
          if (modul is StandardAbrechnungsmodul)
            ret = modul.ID;

          var name = modul.Klassenname;
          ids.Add(modul.ID);
        }
      }
      return ret;
    }

    /// <summary>
    /// Compares numerically when both strings parse as int, otherwise with a culture-sensitive
    /// string comparison. So "10" is greater than "9", but "A10" is less than "A9".
    /// </summary>
    private static int CompareVersion(string a, string b) {
      int na, nb;
      if (int.TryParse(a, out na) && int.TryParse(b, out nb))
        return na.CompareTo(nb);
      return a.CompareTo(b);
    }

    #endregion

  }

}
