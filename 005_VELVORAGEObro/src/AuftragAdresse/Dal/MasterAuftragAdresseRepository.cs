/*
 * Repository for the master table that adds in-memory text columns after loading and counts how
 * often an address is referenced by operations and parcel links of the selected orders.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Linq;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    public class MasterAuftragAdresseRepository : DataTableRepository
    {
        public static string AuftragAdresseTableName { get; } = "AuftragAdresse";

        public const string AdresstypenColumnName = "Adresstypen";

        public const string AdresstypenGeerbtColumnName = "GeerbteAdresstypen";

        public const string AdresstypenGesamtColumnName = "GesamteAdresstypen";

        public const string AdressInfoColumnName = "Infos";

        public const string AdresseVertreterColumnName = "#Adresse#Vertreter";

        public const string BemerkungenColumnName = "Bemerkungen";

        private readonly Lazy<IIdSelections> idSelections;

        public MasterAuftragAdresseRepository(IDbConnector connector,
                                              [KeyFilter(ViewTypes.AuftragAdresse)] ISelectQuery query,
                                              Lazy<IIdSelections> idSelections)
                                                  : base(connector, query)
        {
            this.idSelections = idSelections;

            // Load without schema is set here, before any load can run.
            this.LoadWithSchema = false;
        }

        /// <summary>
        /// True for any of the three address-type columns: entered, inherited and combined.
        /// </summary>
        public static bool IsAdresstypenSpalte(string fieldName)
        {
            if (fieldName == AdresstypenColumnName
                || fieldName == AdresstypenGeerbtColumnName
                || fieldName == AdresstypenGesamtColumnName)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Columns are added after the base load; AddColumn checks for an existing column first,
        /// because DataColumnCollection.Add throws on a duplicate name when the table is loaded
        /// again.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            AddColumn(AdresstypenGeerbtColumnName);
            AddColumn(AdresstypenGesamtColumnName);
            AddColumn(AdresstypenColumnName);
            AddColumn(AdressInfoColumnName);
            AddColumn(BemerkungenColumnName);
        }

        /// <summary>
        /// Sums two separate counts, both limited to the currently selected order ids.
        /// </summary>
        public int GetRefCountForAdresse(object adresseId)
        {
            var auftragIds = GetAuftragIds();

            return GetCountFromVorgänge(adresseId, auftragIds) + GetCountFromAuftragGemarkung(adresseId, auftragIds);
        }

        /// <summary>
        /// Comma-joined selected ids, inserted as the list of the IN clause below.
        /// </summary>
        private string GetAuftragIds()
        {
            return string.Join(",", idSelections.Value.Ids);
        }

        private int GetCountFromAuftragGemarkung(object adresseId, string auftragIds)
        {
            // The address id is converted to int before being placed into the SQL text.
            var sql = $@"
SELECT COUNT(*)
FROM GBAuftragGemarkung
WHERE #Auftrag IN ({auftragIds}) AND #Adresse={Convert.ToInt32(adresseId)}
";
            return connector.ExecuteScalar<int>(sql);
        }

        private int GetCountFromVorgänge(object adresseId, string auftragIds)
        {
            // Built with the query builder, which takes the ids from the selection directly rather
            // than from the joined string.
            var query = new Query()
                .SelectRaw("Count(ID)")
                .From("GBVorgang")
                .WhereIn("#Auftrag", idSelections.Value.Ids)
                .Where("#Adresse", adresseId);

            var anzahlVorgängeMitAdresse = connector.ExecuteScalar<int>(query);

            return anzahlVorgängeMitAdresse;
        }

        /// <summary>
        /// Adds an untyped column by name, which DataColumnCollection creates with string type.
        /// </summary>
        private void AddColumn(string name)
        {
            if (!DataTable.Columns.Contains(name))
            {
                DataTable.Columns.Add(name);
            }
        }
    }
}
