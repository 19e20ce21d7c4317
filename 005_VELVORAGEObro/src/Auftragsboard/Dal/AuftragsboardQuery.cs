/*
 * Builds the SQL for the order board. It selects open Vorgänge of types flagged for the overview,
 * joined to their order, order type, project, assigned user and a full storage-location path. The
 * query is then narrowed by an optional saved search, the user's Vorgang rights, the chosen view
 * and an order filter. Select rebuilds and compiles the query on every read and sets Parameters as
 * a side effect, so Parameters match the most recently read Select only. The order filter is
 * appended as raw text after compilation.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using SqlKata;

namespace VELVORA.GEObüro.Auftragsboard.Dal
{
	public class AuftragsboardQuery : ISelectQuery, VELVORA.Core.Contracts.Data.IIdSupporting
	{
		private readonly IFirmaSelection firma;
		private readonly IAuftragFilter auftragsfilter;
		private readonly Vorgangs_Rechte vorgangs_Rechte;
		private readonly IGEObüroParameter geobüroParameter;
		/// <summary>
		/// Null means no search restriction. A filter set through SetSuchAbfrageFilter takes effect
		/// on the next read of Select.
		/// </summary>
		private SuchAbfrage suchAbfrageFilter;

		public AuftragsboardQuery(IFirmaSelection firma, IAuftragFilter auftragsfilter, Vorgangs_Rechte vorgangs_Rechte, IGEObüroParameter geobüroParameter)
		{
			this.geobüroParameter = geobüroParameter;
			this.vorgangs_Rechte = vorgangs_Rechte;
			this.auftragsfilter = auftragsfilter;
			this.firma = firma;
		}

		public object Id { get; set; }

		/// <summary>
		/// Replaced on each read of Select with the bindings of that compilation.
		/// </summary>
		public IEnumerable<object> Parameters { get; private set; }

		public string Select
		{
			get
			{
				var query = CreateQuery();
				AddAuftragSuchAbfrageTo(query);

				// Begrenzung wenn der Mitarbeiter nur Vorgänge seiner Firma sehen darf
				ByVorgangsRechte(
					onAlleFirmen: () => AddWhereForFilterMitarbeiterÜberFirmenAuswahl(query),
					onOwnFirma: () => AddWhereForMitarbeiterInOwnFirma(query),
					onSameAbteilung: () => AddWhereForMitarbeiterInSameAbteilung(query), 
					onOnlyOwnVorgänge: () => AddWhereOwnVorgänge(query));

				// Sicht auf die Vorgänge
				VELVORA.GEObüro.Data.AuftragsübersichtAnsichtConverter.AddWhere(query, this);
				var select = CreateSelectFrom(query);
				// This raw " AND ..." text relies on the compiled SQL ending in its WHERE clause.
				// That holds because CreateQuery always adds conditions and no ORDER BY.
				select = AddAuftragsfilter(select);
				return select;
			}
		}

		private void AddAuftragSuchAbfrageTo(Query query)
		{
			if (suchAbfrageFilter == null)
			{
				return;
			}

			var auftragsFilterSQLStatement = suchAbfrageFilter.GetSQLStatement();
			// The last "order by GBAuftrag.Nummer" is cut off because SQL Server rejects ORDER BY
			// in a derived table without TOP. For example, "SELECT ... order by GBAuftrag.Nummer;"
			// is reduced to "SELECT ... ".
			int indexOrderBy = auftragsFilterSQLStatement.LastIndexOf("order by GBAuftrag.Nummer", StringComparison.OrdinalIgnoreCase);
			if (indexOrderBy > -1)
			{
				auftragsFilterSQLStatement = auftragsFilterSQLStatement.Substring(0, indexOrderBy);
			}
			// A trailing semicolon would also break the statement once it is wrapped as a
			// subquery.
			var sqlStatement = auftragsFilterSQLStatement.TrimEnd(';');
			// The search statement must return a #Auftrag column, because only those order ids are
			// kept.
			var suchAbfrageWhere = $"SELECT #Auftrag FROM ({sqlStatement}) suche";

			query.WhereRaw("GBAuftrag.ID IN (" + suchAbfrageWhere + ")");
		}

		private string CreateSelectFrom(Query query)
		{
			var sqlResult = query.Compile(true);
			Parameters = sqlResult.Bindings;
			return sqlResult.RawSql;
		}

		private string AddAuftragsfilter(string select)
		{
			if (auftragsfilter == null)
			{
				return select;
			}

			var val = auftragsfilter.GetAuftragFilterExpression("GBAuftrag.ID", true, false);
			// A null or empty expression leaves the statement unchanged.
			if (!string.IsNullOrEmpty(val))
			{
				select += " AND " + val;
			}

			return select;
		}

		private void ByVorgangsRechte(Action onAlleFirmen, Action onOwnFirma, Action onSameAbteilung, Action onOnlyOwnVorgänge)
		{
			switch (vorgangs_Rechte)
			{
				case Vorgangs_Rechte.alle:
					onAlleFirmen();
					break;
				case Vorgangs_Rechte.nur_eigene_Firma:
					onOwnFirma();
					break;
				case Vorgangs_Rechte.nur_eigene_Abteilung:
					onSameAbteilung();
					break;
				case Vorgangs_Rechte.nur_eigene_Vorgänge:
					onOnlyOwnVorgänge();
					break;
				// Any other rights value adds no restriction.
				default:
					break;
			}
		}

		private void AddWhereForMitarbeiterInSameAbteilung(Query query)
		{
			// The department list is -1 plus the department of the current employee, combined with
			// a distinct UNION.
			var abteilungenQuery = new Query()
				.SelectRaw("-1 [#Abteilung]")
				.Union(q => q.Select("#Abteilung").From("GBMitarbeiter").Where("ID", geobüroParameter.MitarbeiterID), false);

			var bearbeiterQuery = new Query().Select("#Benutzer").From("GBMitarbeiter")
				.WhereIn("#Abteilung", abteilungenQuery);

			// Vorgänge of users in those departments match. Vorgänge assigned to the current user
			// match through the OR even if the department lookup finds nothing.
			query.Where(q => q.WhereIn("#Benutzer#Bearbeiter", bearbeiterQuery).OrWhere("#Benutzer#Bearbeiter", geobüroParameter.UserID));
		}

		private void AddWhereOwnVorgänge(Query query)
		{
			query.Where(q => q.Where("#Benutzer#Bearbeiter", geobüroParameter.UserID));
		}

		private void AddWhereForMitarbeiterInOwnFirma(Query query)
		{
			// Unlike the department case, there is no OR for the current user's own Vorgänge here.
			var firmenIDQuery = new Query().Select("#Firma").From("GBMitarbeiter").Where("ID", geobüroParameter.MitarbeiterID);
			var benutzerQuery = new Query().Select("#Benutzer").From("GBMitarbeiter")
				.WhereIn("#Firma", firmenIDQuery);

			query.Where(q => q.WhereIn("#Benutzer#Bearbeiter", benutzerQuery));
		}

		private void AddWhereForFilterMitarbeiterÜberFirmenAuswahl(Query query)
		{
			// A null FirmaId or -1 means that company selection adds no restriction.
			if (!firma.FirmaId.HasValue)
			{
				return;
			}

			if (firma.FirmaId == -1)
			{
				return;
			}

			var benutzerQuery = new Query().Select("#Benutzer").From("GBMitarbeiter").Where("#Firma", firma.FirmaId);
			query.Where(q => q.WhereIn("#Benutzer#Bearbeiter", benutzerQuery));
		}

		public string TableSelect => "SELECT * from GBVorgang";

		/// <summary>
		/// The Lagerort CTE is recursive. Top-level locations keep their name, and each child
		/// becomes "Parent/Child", for example "Halle" and "Halle/Regal". Only Vorgänge without an
		/// Ende are kept. The inner joins drop Vorgänge without an order, order type or Vorgang
		/// type. An order is hidden entirely when any of its Vorgänge has a type that hides orders
		/// from the overview.
		/// </summary>
		private Query CreateQuery()
			=> new Query().WithRaw("Lagerort", @"
select cast (gblagerort.ID as int) AS ID, CAST (gblagerort.Name as VARCHAR(max)) Name
from gblagerort
WHERE gblagerort.#Lagerort#übergeordnet IS NULL

UNION ALL

select cast(a.ID as int), cast(Lagerort.Name + '/' + a.Name as varchar(max)) as Name
FROM GBLagerort a
join Lagerort ON Lagerort.ID=a.#Lagerort#übergeordnet
")
				.Select("GBVorgang.*")
				.Select("GBVorgang.Bemerkung AS Beschreibung")
				.SelectRaw("'GBVorgang' AS TableName")
				.Select("GBVorgang.ID AS TableId")
				.Select("GBVorgang.Frist AS Fällig_am")
				.SelectRaw("NULL AS Parameter")
				.SelectRaw("getdate() AS EditDatum")
				.SelectRaw("0 AS #VorgangsStatus")
				.SelectRaw("Coalesce(GBVorgangsart.SortierungAuftragsübersicht,0) Sortierung")
				.Select("GBVorgangsart.Name as Vorgangsart")
				.Select("GBVorgangsart.Farbe as VorgangsartFarbe")
				.Select("GBProjekt.Name AS Projekt")
				.Select("GBAuftragsart.Name AS Auftragsart")
				.Select("GBAuftragsart.Farbe AS AuftragsartFarbe")
				.Select("Lagerort.Name AS Lagerort")
				.Select("GBBenutzer.Farbe as BenutzerFarbe")
				.From("GBVorgang")
				.Join("GBVorgangsart", "GBVorgangsart.ID", "GBVorgang.#Vorgangsart")
				.Join("GBAuftrag", "GBAuftrag.ID", "GBVorgang.#Auftrag")
				.Join("GBAuftragsart", "GBAuftrag.#Auftragsart", "GBAuftragsart.ID")
				.LeftJoin("Lagerort", "GBAuftrag.#Lagerort", "Lagerort.ID")
				.LeftJoin("GBProjekt", "GBAuftrag.#Projekt", "GBProjekt.ID")
				.LeftJoin("GBBenutzer", "GBBenutzer.ID", "GBVorgang.#Benutzer#Bearbeiter")
				.Where("GBVorgangsart.Auftragsübersicht", true)
				.WhereNotIn("GBAuftrag.ID", new Query()
					.Select("GBVorgang.#Auftrag")
					.From("GBVorgang")
					.Join("GBVorgangsart", "GBVorgangsart.ID", "GBVorgang.#Vorgangsart")
					.Where("GBVorgangsart.Vorgang_blendet_Auftrag_in_Auftragsübersicht_aus", true)
					.WhereNotNull("GBVorgang.#Auftrag"))
				.WhereNull("GBVorgang.Ende");


		/// <summary>
		/// Only stored here; the next read of Select applies it.
		/// </summary>
		public void SetSuchAbfrageFilter(SuchAbfrage suchAbfrageFilter)
		{
			this.suchAbfrageFilter = suchAbfrageFilter;
		}
	}
}
