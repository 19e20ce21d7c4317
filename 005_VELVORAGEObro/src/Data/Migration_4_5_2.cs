/*
 * Adds two SQL migration items for this step to the ordered dictionary, each under a fixed GUID
 * string. One item adds columns to GBAuftragGemarkung, and the other copies a settings block
 * inside the XML stored in GBParameter.
 */
using System;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_4_5_2 : IMigration
	{
		#region Methods

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("9FEB74D6-4C36-4D19-B1DF-7BD73DE1BD54", AkdfEinstellungenNachHiz2);
			dictionary.Add("13088E67-6312-4162-9716-C61D58AAE737", AddGrundbuchblattToFlurstück);
		}

		/// <summary>
		/// COL_LENGTH returns non-NULL only for an existing column. Any existing Grundbuchblatt or
		/// Buchungsnr column is renamed to *Alt first, so the ADD cannot collide and the old data
		/// is kept.
		/// </summary>
		private MigrationItem AddGrundbuchblattToFlurstück(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Hinzufügen von Grundbuchblattspalten.",
				@"
IF COL_LENGTH('GBAuftragGemarkung', 'Grundbuchblatt') IS NOT NULL
BEGIN
	exec sp_rename 'GBAuftragGemarkung.Grundbuchblatt','GrundbuchblattAlt'
END

IF COL_LENGTH('GBAuftragGemarkung', 'Buchungsnr') IS NOT NULL
BEGIN
	exec sp_rename 'GBAuftragGemarkung.Buchungsnr','BuchungsnrAlt'
END

ALTER TABLE GBAuftragGemarkung
ADD Grundbuchblatt VARCHAR(50),
Buchungsnr VARCHAR(10);
");
		}

		/// <summary>
		/// 25 is the length of '&lt;/SFibuAkdfEinstellungen&gt;'. The SUBSTRING takes the whole
		/// Akdf element, REPLACE renames its tags, and STUFF with length 0 inserts the copy right
		/// after the Akdf end tag. Example:
		/// '&lt;X&gt;&lt;SFibuAkdfEinstellungen&gt;a&lt;/SFibuAkdfEinstellungen&gt;&lt;/X&gt;'
		/// gains '&lt;SFibuHiz2Einstellungen&gt;a&lt;/SFibuHiz2Einstellungen&gt;' before
		/// '&lt;/X&gt;'. The Akdf element stays in place, and only the first occurrence is handled.
		/// The end tag must be present.
		/// </summary>
		private MigrationItem AkdfEinstellungenNachHiz2(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Akdf-Einstellungen zu den Hiz2-Einstellungen übernehmen.",
				/* language=sql */
@"
				UPDATE GBParameter
				SET Wert = STUFF(Cast(Wert as nvarchar(max))
										, PATINDEX('%</SFibuAkdfEinstellungen>%',Wert)+25
										,0
										,REPLACE(
											SUBSTRING(Cast(Wert as nvarchar(max)), PATINDEX('%<SFibuAkdfEinstellungen>%',Wert), PATINDEX('%</SFibuAkdfEinstellungen>%',Wert)+25-PATINDEX('%<SFibuAkdfEinstellungen>%',Wert))
											, 'SFibuAkdfEinstellungen'
											, 'SFibuHiz2Einstellungen'))
				where Name = 'GBEinstellungen' AND Wert like '%<SFibuAkdfEinstellungen>%'
");
		}

		#endregion
	}
}
