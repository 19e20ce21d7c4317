/*
 * Supplies the SELECT that lists e-mail contacts for one GBDruckliste ID, which string.Format
 * inserts from Id. Three unioned branches feed it. The first takes the list's own addresses that
 * are not otherwise tied to the job; the second takes addresses attached to the job, and the third
 * addresses linked through the job's Gemarkung entries. The outer GROUP BY merges rows that differ
 * only in #Auftrag and keeps MAX(#Auftrag), which skips the NULL from the first branch.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL
{
	public class MailAddressQuery : IMailAddressQuery
	{
		/// <summary>
		/// The text must contain no braces other than {0}, or string.Format would misread them. In
		/// the join conditions AND binds tighter than OR, so the job's own rows always match, and
		/// its main job's rows only when Abschnitt is set. DruckAuswahl is 1 when a GBDruckliste
		/// row with this ID carries the address; the first branch always sets 1.
		/// </summary>
		const string select = @"
SELECT MAX(#Auftrag) #Auftrag, #Adresse, Mail, Hinweis, #Druckliste, #Adresstyp, DruckAuswahl, #Druckliste as ID
FROM (
select 
		 null as [#Auftrag]
		 , GBDruckliste.#Adresse
		 , Ak.Wert as Mail
		 , Ak.Name as Hinweis 
		 , GBDruckliste.ID as [#Druckliste]
		 , null as #Adresstyp
		 , CAST(1 as bit) as DruckAuswahl

	from GBDruckliste WITH (NOLOCK)
	inner join GBAdresseKommunikation AK WITH (NOLOCK) on GBDruckliste.#Adresse = AK.#Adresse		
	where Wert <> '' and Typ = 3 AND GBDruckliste.ID={0}
		and not exists (
			select GBAuftragAdresse.#Adresstyp 
			from GBAuftragAdresse WITH (NOLOCK)
			where GBAuftragAdresse.#Auftrag = GBDruckliste.#Auftrag 
				and GBAuftragAdresse.#Adresse = GBDruckliste.#Adresse

			union

			select GBLinkGemarkungAdresse.#Adresstyp
			from GBAuftrag WITH (NOLOCK)
			join GBAuftragGemarkung AA WITH (NOLOCK) ON AA.#Auftrag = GBAuftrag.ID OR AA.#Auftrag = GBAuftrag.#Auftrag#Hauptauftrag AND GBAuftrag.Abschnitt is not null
			join GBLinkGemarkungAdresse WITH (NOLOCK) on AA.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung 
			WHERE GBAuftrag.ID=GBDruckliste.#Auftrag 
					AND GBLinkGemarkungAdresse.#Adresse = GBDruckliste.#Adresse
		)

union

	select DISTINCT
			 AA.#Auftrag
			 , AK.#Adresse
			 , Ak.Wert
			 , Ak.Name as Hinweis 
			 , GBDruckliste.ID as [#Druckliste]
			 , #Adresstyp
			 , cast(
					case when exists (
						select ID 
						from GBDruckliste 
						where GBDruckliste.ID = {0}
							and GBDruckliste.#Adresse = AA.#Adresse
					) then 1 else 0 end as bit
			)
	from GBDruckliste WITH (NOLOCK)
	join GBAuftrag WITH (NOLOCK) ON GBAuftrag.ID= GBDruckliste.#Auftrag
	join GBAuftragAdresse AA WITH (NOLOCK) ON AA.#Auftrag = GBAuftrag.#Auftrag#Hauptauftrag AND GBAuftrag.ABschnitt is NOT NULL OR AA.#Auftrag=GBAuftrag.id
	join GBAdresseKommunikation AK WITH (NOLOCK) ON AK.#Adresse=AA.#adresse
	WHERE GBDruckliste.ID = {0} AND Wert <> '' and Typ = 3	

union

SELECT DISTINCT	 AA.#Auftrag
			, AK.#Adresse
			, Ak.Wert
			, Ak.Name as Hinweis 
			, GBDruckliste.ID as [#Druckliste]
			, GBLinkGemarkungAdresse.#Adresstyp
			, cast(
					case when exists (
						select ID 
						from GBDruckliste 
						where GBDruckliste.ID = {0}
							and GBDruckliste.#Adresse = AK.#Adresse
					) then 1 else 0 end as bit
			)

from GBDruckliste WITH (NOLOCK)
join GBAuftrag WITH (NOLOCK) ON GBAuftrag.ID=GBDruckliste.#Auftrag 
join GBAuftragGemarkung AA WITH (NOLOCK) ON AA.#Auftrag = GBAuftrag.ID OR AA.#Auftrag = GBAuftrag.#Auftrag#Hauptauftrag AND GBAuftrag.Abschnitt is not null
join GBLinkGemarkungAdresse WITH (NOLOCK) on AA.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung 
join GBAdresseKommunikation AK WITH (NOLOCK) ON AK.#Adresse = GBLinkGemarkungAdresse.#Adresse
where GBDruckliste.ID={0} AND AK.Typ=3 AND Wert <> ''

) z
group by #Adresse, Mail, Hinweis, #Druckliste, #Adresstyp, DruckAuswahl
order by #Druckliste, #Auftrag, #Adresse";

		public object Id { get; set; }
		/// <summary>
		/// A null Id is formatted as -1, so the statement still parses and filters on
		/// GBDruckliste.ID = -1.
		/// </summary>
		public string Select => string.Format(select, this.Id ?? -1);
		public string TableSelect => null;
		public IEnumerable<object> Parameters => null;
    }
}
