/*
 * Builds a tab-aligned, multi-line tooltip for an Auftrag: number with optional Abschnitt, Art,
 * Gemarkung with Flur and Flurstück, Objekt, Lage and Betreff, followed by the client address
 * formatted by the injected function when one exists. Returns null when no Auftrag row is found.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace VELVORA.GEObüro.Data.Tooltip
{
	public class AuftragToolTipText : IToolTipText
	{
		private readonly IDbConnector connector;
		private readonly Func<int, string> adressFormat;

		public AuftragToolTipText(IDbConnector connector, Func<int, string> getAdressFormat)
		{
			this.adressFormat = getAdressFormat;
			this.connector = connector;
		}

		public string GetText(object id)
		{
			var builder = new StringBuilder();

			//auftrag
			var auftragSql =
@"
select top 1 gbauftrag.nummer, Abschnitt, gbauftragsart.name as art, objekt, lage, betreff, gbgemarkung.name gemarkung, ag.flur, ag.flurstück, aa.#Adresse as #Adresse 
from gbauftrag 
join gbauftragsart on #auftragsart=gbauftragsart.id 
left join gbauftraggemarkung as ag on ag.#auftrag=gbauftrag.id 
left join gbauftragadresse aa on aa.#auftrag = gbauftrag.ID and aa.#Adresstyp = 1 
left join gbgemarkung on #gemarkung=gbgemarkung.id 
where gbauftrag.id=" + id?.ToString();

			using (var table = new DataTable())
			using (var adapter = connector.CreateDataAdapter(auftragSql))
			{
				adapter.Fill(table);

				if (table.Rows.Count > 0)
				{
					var row = table.Rows[0];
					//Nummer
					builder.Append("Auftrag:\t");
					builder.Append(row["nummer"]);
					// The Abschnitt follows a plus sign: nummer 120 with Abschnitt 3 gives
					// "Auftrag:\t120+3".
					if (!row.IsNull("Abschnitt"))
					{
						builder.Append("+");
						builder.Append(row["Abschnitt"]);
					}
					builder.Append(Environment.NewLine);

					//Auftragsart
					builder.Append("Art:\t");
					builder.Append(row["art"]);
					builder.Append(Environment.NewLine);

					//GemFluFlst
					builder.Append("Gemk.:\t");
					// DBNull appends as empty text, so a missing value leaves only its label.
					builder.Append(row["gemarkung"]);
					builder.Append(" Flur: ");
					builder.Append(row["flur"]);
					builder.Append(" Flurstück: ");
					builder.Append(row["flurstück"]);
					builder.Append(Environment.NewLine);

					//Objekt
					builder.Append("Objekt:\t");
					builder.Append(row["objekt"]);
					builder.Append(Environment.NewLine);

					//Lage
					builder.Append("Lage:\t");
					builder.Append(row["lage"]);
					builder.Append(Environment.NewLine);

					//Betreff
					builder.Append("Betreff:\t");
					builder.Append(row["betreff"]);
					builder.Append(Environment.NewLine);

					//Auftraggebeadresse aus Adresse
					var adresse = row["#Adresse"];
					// Only an int counts; DBNull, meaning no address of type 1, skips the
					// Auftraggeber line. That line gets no trailing newline.
					if (adresse is int AdresseId)
					{
						builder.Append("Auftraggeber:\t");
						builder.Append(adressFormat(AdresseId));
					}

					//return
					return builder.ToString();
				}
			}
			return null;
		}
	}

}
