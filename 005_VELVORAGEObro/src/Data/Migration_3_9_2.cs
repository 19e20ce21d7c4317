/*
 * Registers one step that creates GBArtikelstammLinks, a table that links one GBArtikelstamm row
 * to another.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using ML = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Data;

/// <summary>
/// Migration file for GEObüro version 3.9.2
/// </summary>
public class Migration_3_9_2 : IMigration
{
	public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
	{
		dictionary.Add("06656FAA-3521-424a-8FDD-2CB4DD20F547", CreateArtikelstammLinkTable);
	}

	private MigrationItem CreateArtikelstammLinkTable(Guid guid)
	{
		// Both columns reference GBArtikelstamm(ID). The composite primary key makes both non-null
		// and allows each pair only once.
		string[] version =
		[
			@"
CREATE TABLE dbo.GBArtikelstammLinks
(#Artikelstamm int foreign key references GBArtikelstamm (ID)
,#Artikelstamm#Unter int foreign key references GBArtikelstamm (ID)
,constraint PK_GBArtikelLinks PRIMARY KEY (#Artikelstamm, #Artikelstamm#Unter) 
);"
		];

		return new SQLMigrationItem(guid, ML.ml.ml_string(5048, "Erstellen der Artikelstammverknüpfungstabelle."), version);
	}
}
