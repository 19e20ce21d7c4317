/*
 * Builds a multi-line tooltip for an order from a single joined row: number, kind, parcel data,
 * object, location, subject and, if present, the client's formatted address.
 */
using System;
using System.Data;
using System.Text;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Tooltip
{
    public class AuftragToolTipText : IToolTipText
    {
        private readonly IDbConnector connector;
        private readonly Func<int, string> adressFormat;

        public AuftragToolTipText(IDbConnector connector, Func<int, string> getAdressFormat)
        {
            adressFormat = getAdressFormat;
            this.connector = connector;
        }

        public string GetText(object id)
        {
            var sb = new StringBuilder();

            // The left joins to parcels and client addresses can yield several rows, so top 1
            // takes just one. Only addresses of type 1 are joined.
            var statement = @"
select top 1 gbauftrag.nummer, Abschnitt, gbauftragsart.name as art, objekt, lage, betreff, gbgemarkung.name gemarkung, ag.flur, ag.flurstück, aa.#Adresse as #Adresse " + @"
from gbauftrag " + @"
join gbauftragsart on #auftragsart=gbauftragsart.id " + @"
left join gbauftraggemarkung as ag on ag.#auftrag=gbauftrag.id " + @"
left join gbauftragadresse aa on aa.#auftrag = gbauftrag.ID and aa.#Adresstyp = 1 " + @"
left join gbgemarkung on #gemarkung=gbgemarkung.id " + @"
where gbauftrag.id=" + id;
            using (var table = new DataTable())
            {
                using (var adapter = connector.CreateDataAdapter(statement))
                {
                    adapter.Fill(table);
                }
                if (table.Rows.Count > 0)
                {
                    var row = table.Rows[0];
                    sb.Append("Auftrag:\t");
                    sb.Append(row["nummer"]);
                    // A section is appended after a plus. For example, number 123 with Abschnitt 2
                    // gives "Auftrag:\t123+2".
                    if (!row.IsNull("Abschnitt"))
                    {
                        sb.Append("+");
                        sb.Append(row["Abschnitt"]);
                    }
                    sb.Append(Environment.NewLine);
                    sb.Append("Art:\t");
                    sb.Append(row["art"]);
                    sb.Append(Environment.NewLine);

                    sb.Append("Gemk.:\t");
                    // DBNull values from unmatched left joins append as empty text, so the label
                    // still appears.
                    sb.Append(row["gemarkung"]);
                    sb.Append(" Flur: ");
                    sb.Append(row["flur"]);
                    sb.Append(" Flurstück: ");
                    sb.Append(row["flurstück"]);
                    sb.Append(Environment.NewLine);
                    sb.Append("Objekt:\t");
                    sb.Append(row["objekt"]);
                    sb.Append(Environment.NewLine);
                    sb.Append("Lage:\t");
                    sb.Append(row["lage"]);
                    sb.Append(Environment.NewLine);
                    sb.Append("Betreff:\t");
                    sb.Append(row["betreff"]);
                    sb.Append(Environment.NewLine);

                    // #Adresse is DBNull when no type-1 address exists, and then the Auftraggeber
                    // line is omitted. The id is passed to the supplied formatter.
                    object v = row["#Adresse"];
                    if (v is int asInt)
                    {
                        sb.Append("Auftraggeber:\t");
                        sb.Append(adressFormat.Invoke(asInt));
                    }

                    return sb.ToString();
                }
            }
            // An unknown order id returns null.
            return null;
        }
    }
}
