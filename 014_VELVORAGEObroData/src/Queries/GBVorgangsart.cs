namespace VELVORA.GEObüro.Data.Queries;

/// <summary>
/// SQL for the process types the program itself needs at fixed IDs from 10000 on, above the
/// IDs the users' own process types get.
/// </summary>
public class GBVorgangsart
{
	/// <summary>
	/// Frees the ID: a process type already stored under it is copied to a new ID, the processes
	/// and follow-up references are moved to the copy, and the old row is deleted.
	/// </summary>
	public static string Move(int id)
	{
		return $@"
IF EXISTS (SELECT 1 FROM GBVorgangsart WHERE ID = {id})
BEGIN
	SELECT * INTO #GBVorgangsartMove FROM GBVorgangsart WHERE ID = {id};
	ALTER TABLE #GBVorgangsartMove DROP COLUMN ID;
	INSERT INTO GBVorgangsart SELECT * FROM #GBVorgangsartMove;
	DECLARE @newId int = CAST(SCOPE_IDENTITY() AS int);
	DROP TABLE #GBVorgangsartMove;
	UPDATE GBVorgangsart SET [#Vorgangsart#Folgevorgang] = @newId WHERE [#Vorgangsart#Folgevorgang] = {id};
	UPDATE GBVorgang SET [#Vorgangsart] = @newId WHERE [#Vorgangsart] = {id};
	DELETE FROM GBSchreibschutz WHERE Tabelle = 'GBVorgangsart' AND Zeile = {id};
	DELETE FROM GBVorgangsart WHERE ID = {id};
END;
";
	}

	/// <summary>
	/// Inserts the process type under the fixed ID, with its name write-protected.
	/// </summary>
	public static string Insert(int id, string kurzname, string name)
	{
		return $@"
SET IDENTITY_INSERT GBVorgangsart ON;
INSERT INTO GBVorgangsart (ID, Kurzname, Name, Dokumentablage, gesperrt)
VALUES ({id}, '{User.Literal(kurzname)}', '{User.Literal(name)}', 1, 0);
SET IDENTITY_INSERT GBVorgangsart OFF;
INSERT INTO GBSchreibschutz (Tabelle, Spalte, Zeile) VALUES ('GBVorgangsart', 'Name', {id});
";
	}

	/// <summary>
	/// Sets the identity back to the highest ID below the fixed ones, so new process types keep
	/// their numbering below 10000.
	/// </summary>
	public static string Reseed()
	{
		return @"
DECLARE @idmax int = (SELECT ISNULL(MAX(ID), 0) FROM GBVorgangsart WHERE ID < 10000);
DBCC CHECKIDENT ('dbo.GBVorgangsart', RESEED, @idmax);
";
	}
}
