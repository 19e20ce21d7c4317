/*
 * Holds processing-state filters in a DataTable, builds a pair of SQL strings from them, and saves
 * and loads them as a DataSet string.
 */
using System;
using System.Data;

namespace VELVORA.GEObüro.Suche.Controller
{
    public interface IBearbeitungsstandController
    {
        DataTable DataSource { get; }

        ValueTuple<string, string> GetSqlFromBearbeitungsstände(bool wildcardSuche);

        void LoadFromDataSetString(string xmlString);

        string SaveToDataSetString();
    }
}
