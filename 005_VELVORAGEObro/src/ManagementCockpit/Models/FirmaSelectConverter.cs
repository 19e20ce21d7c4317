/*
 * Restricts cockpit queries to the selected company by adding joins. GetSelect hands the SQL to an
 * AliasFinder built with the prefix firma_. On each AliasFound event, GetJoinFor builds a join for
 * that table and alias, and the handler inserts it into e.Sql at e.EndIndex. Every resulting query
 * is written to the trace log.
 */
using System;
using VELVORA.Core;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using NLog;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class FirmaSelectConverter : ISelectConverter
    {
        readonly IFirmaSelection firmaSelection;

        public FirmaSelectConverter(IFirmaSelection firmaSelection)
        {
            this.firmaSelection = firmaSelection;
        }

        public string GetSelect(string select)
        {
            // With no company selected, or with id -1, the select is returned unchanged.
            if (firmaSelection.FirmaId.HasValue && firmaSelection.FirmaId.Value != -1)
            {
                var finder = new AliasFinder("firma_");
                finder.AliasFound += (object sender, AliasEventArgs e) =>
                {
                    string join = GetJoinFor(e.TableName, e.Alias, firmaSelection.FirmaId.Value);
                    if (!string.IsNullOrEmpty(join))
                    {
                        e.Sql = e.Sql.Insert(e.EndIndex, $" {join} ");
                    }
                };
                select = finder.Process(select);
            }
            LogWriter.Trace(Logger, this, "#" + GetType().Name + " Abfrage: ***************************\n" + select);
            return select;
        }

        string GetJoinFor(string tableName, string alias, int firmaId)
        {
            var joinStatement = default(string);
            var joinTable = default(string);
            var joinFirmaColumn = default(string);
            var tableIDColumn = "ID";
            var table = default(string);

            // Table names match case-insensitively. An unlisted table leaves every variable null
            // and yields no join, so that alias stays unfiltered.
            switch (tableName.ToLower())
            {
                case "gbbenutzer":
                    joinTable = "GBMitarbeiter";
                    tableIDColumn = "#benutzer";
                    joinFirmaColumn = "ID";
                    break;

                case "gbtagezeile":
                    joinTable = "GBMitarbeiter";
                    joinFirmaColumn = "#Mitarbeiter";
                    break;

                case "gbnebenkosten":
                    joinStatement = $@"
join GBAuftrag [{alias}_GBAuftrag] ON [{alias}].#auftrag=[{alias}_GBAuftrag].ID AND [{alias}_GBAuftrag].#Firma={firmaId}
";
                    break;

                case "gbrechnung":
                case "gbmitarbeiter":
                case "gbauftragsart":
                case "gbbuchung":
                case "gbauftrag":
                    // Example for firma 5 and alias firma_GBAuftrag: JOIN (SELECT 5 ID,5 #Firma)
                    // [firma_GBAuftrag_GBFirma] ON
                    // [firma_GBAuftrag_GBFirma].ID=[firma_GBAuftrag].[#Firma] AND
                    // [firma_GBAuftrag_GBFirma].#Firma=5. As an inner join, it keeps only the rows
                    // of company 5.
                    table = $"(SELECT {firmaId} ID,{firmaId} #Firma)";
                    joinTable = "GBFirma";
                    joinFirmaColumn = "#Firma";
                    break;
            }
            if (table == null)
            {
                table = joinTable;
            }
            // GBNebenkosten sets joinStatement directly and leaves joinTable null, so the generic
            // join below does not overwrite it.
            if (joinTable != null)
            {
                joinStatement = $"JOIN {table} [{alias}_{joinTable}] ON [{alias}_{joinTable}].{tableIDColumn}=[{alias}].[{joinFirmaColumn}] AND [{alias}_{joinTable}].#Firma={firmaId}";
            }
            return joinStatement;
        }

        static Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
