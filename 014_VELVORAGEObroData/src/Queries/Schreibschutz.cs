namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// SQL for the write protection of single cells (GBSchreibschutz: table, column, row ID).
/// </summary>
public class Schreibschutz
{
	public static string DELETE(string tabelle, string spalte, int zeile)
	{
		return $"DELETE FROM GBSchreibschutz WHERE Tabelle = '{User.Literal(tabelle)}' AND Spalte = '{User.Literal(spalte)}' AND Zeile = {zeile};";
	}
}
