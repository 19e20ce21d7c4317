/*
 * Looks up the name of an order type by its numeric ID with one scalar query through the injected
 * connector.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.IO;


namespace VELVORA.GEObüro.Auftrag.Models
{
  public class Auftragsart
  {
    private readonly IDbConnector connector;

    public Auftragsart(IDbConnector connector)
    {
      this.connector = connector;
    }

    public string GetNameBy(int id)
    {
      // The ID is an int, so it is inserted into the SQL text as a number.
      string sql = $"SELECT Name FROM GBAuftragsart WHERE ID={id}";
      return connector.ExecuteScalar<string>(sql);
    }
  }
}
