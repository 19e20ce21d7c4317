/*
 * Builds the SQL that loads cost lines for the currently selected order IDs. The lines are joined
 * with the invoice data item table, sorted by date and extended by the order query builder. The
 * SqlKata query is compiled on each read of Select, and its bindings are stored in Parameters.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten.Dal
{
  public class AuftragNebenkostenQuery : ISelectQuery
  {
    private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
    private readonly Lazy<IIdSelections> idSelections;

    public AuftragNebenkostenQuery(AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections)
    {
      this.idSelections = idSelections;
      this.auftragQueryBuilder = auftragQueryBuilder;
    }

    /// <summary>
    /// Read from the lazy ID selection on every access, so each new Select reflects the current
    /// selection.
    /// </summary>
    public int[] Ids => idSelections.Value.Ids;

    public IEnumerable<object>? Parameters { get; private set; }

    /// <summary>
    /// Every read rebuilds the query and replaces Parameters, so read Parameters after Select;
    /// until then it is null.
    /// </summary>
    public string Select => GetSelect();

    private string GetSelect()
    {
      Query query = new Query()
        .Select("t.*", "#Rechnungsdaten", "#Artikelstamm")
        .From("GBNebenkosten AS t")
        .LeftJoin("GBRechnungsdatenArtikelstamm", "GBRechnungsdatenArtikelstamm.ID", "_RechnungsdatenArtikelstamm")
        .WhereIn("#Auftrag", Ids)
        .OrderBy("Datum");

      auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query, "t");
      auftragQueryBuilder?.AddWhereRecursive(query);

      // RawSql keeps the placeholders; their values travel separately in Bindings.
      SqlResult result = query.Compile();
      Parameters = result.Bindings;
      string sql = result.RawSql;

      return sql;
    }

    /// <summary>
    /// Unfiltered select over the whole cost table.
    /// </summary>
    public string TableSelect => $"SELECT * FROM GBNebenkosten";
  }
}
