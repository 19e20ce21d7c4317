namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// SQL for the additional data tables (GBAuftragUserdaten and the like), which hold one row per
/// row of their main table.
/// </summary>
public class ZusätzlicheDaten
{
	/// <summary>
	/// Adds the missing rows, one per main row without one, with the columns' default values.
	/// </summary>
	public static string CreateInsertDefaultValueCommandText(string userdatenTabelle, string haupttabelle, string fkSpalte)
	{
		return $@"
INSERT INTO [{userdatenTabelle}] ([{fkSpalte}])
SELECT ID FROM [{haupttabelle}]
WHERE ID NOT IN (SELECT [{fkSpalte}] FROM [{userdatenTabelle}] WHERE [{fkSpalte}] IS NOT NULL);
";
	}
}
