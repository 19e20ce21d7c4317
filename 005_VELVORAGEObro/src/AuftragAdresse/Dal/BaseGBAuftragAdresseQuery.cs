/*
 * Builds SELECT statements over GBAuftragAdresse for a selection of ids. Each read of Select
 * creates a fresh SqlKata query over t.*, lets the subclass add its filters through AddWhere, and
 * raises QueryCreated so subscribers can change the query. It then compiles the query and stores
 * the bindings. Parameters therefore belong to the most recent Select read, so Select must be read
 * first.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
  public abstract class BaseGBAuftragAdresseQuery : ISelectQuery
  {
    private readonly Lazy<IIdSelections> idSelections;

    public string FkColumnName { get; }

    protected BaseGBAuftragAdresseQuery(string fkColumnName, Lazy<IIdSelections> idSelections)
    {
      this.idSelections = idSelections;
      FkColumnName = fkColumnName;
    }

    public SelectionType SelectionMode => idSelections.Value.SelectionMode;

    public int[] Ids => idSelections?.Value.Ids;

    public IEnumerable<object> Parameters { get; private set; }

    public string Select => GetSelectForGBAuftragAdresse();

    protected abstract void AddWhere(Query query);

    private string GetSelectForGBAuftragAdresse()
    {
      var query = new Query()
        .Select("t.*")
        .From("GBAuftragAdresse AS t");

      AddWhere(query);
      // Subscribers see the query after the subclass filters are added and before it is compiled,
      // so their changes reach both the SQL and the bindings.
      OnCreateQuery(query);
      var compiled = query.Compile(false);
      // Parameters is set as a side effect of building the SQL.
      Parameters = compiled.Bindings;
      return compiled.RawSql;
    }

    public event Action<Query> QueryCreated;
    private void OnCreateQuery(Query query)
    {
      QueryCreated?.Invoke(query);
    }

    public string TableSelect => "SELECT * FROM GBAuftragAdresse";
  }
}
