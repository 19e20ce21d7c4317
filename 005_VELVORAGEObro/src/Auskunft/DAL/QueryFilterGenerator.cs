/*
 * Adds row restrictions to a SqlKata query from the user's query settings, given the name of a
 * table that is part of the query. It maps that table to its order, address and company key
 * columns and qualifies them with the table name. It then appends up to six raw WHERE conditions,
 * which SqlKata combines with AND. A condition is skipped when the table has no such column or its
 * switch in QueryParameter is off, and each condition lets rows with a NULL key through. The
 * order-list, address-list and order-company conditions come from the parameter's filter objects.
 */
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Forms;
using SqlKata;
using System;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class QueryFilterGenerator
    {
        /// <summary>
        /// Holds the switches, the company selection and the filter objects; they are read on each
        /// call, so changes apply to the next query built.
        /// </summary>
        private readonly QueryDefinitionParameter parameter;

        public QueryFilterGenerator(QueryDefinitionParameter parameter)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// For example, "GBVorgang" gives "GBVorgang.#Auftrag", "GBVorgang.#Adresse" and no company
        /// column. The company selection filter is therefore skipped, while the order-company
        /// filter still runs on the order column.
        /// </summary>
        public void AddQueryFilters(Query query, string tableName)
        {
            (string auftragColumnName,
            string adresseColumnName,
            string firmaColumnName) = GetColumnsFor(tableName);

            AddQueryFilters(query, auftragColumnName, adresseColumnName, firmaColumnName);
        }

        private void AddQueryFilters(Query query, string auftragColumnName, string adresseColumnName, string firmaColumnName)
        {
            FilterOhneArchivierteAufträge(query, auftragColumnName);

            FilterOhneArchivierteAdressen(query, adresseColumnName);

            FilterAuftragsliste(query, auftragColumnName);

            FilterAdressliste(query, adresseColumnName);

            FilterFirmaSelection(query, firmaColumnName);

            FilterAuftragFirma(query, auftragColumnName);
        }

        private (string auftragColumnName, string adresseColumnName, string firmaColumnName) GetColumnsFor(string tableName)
        {
            string auftragColumnName = GetAuftragColumn(tableName);
            string adresseColumnName = GetAdresseColumn(tableName);
            string firmaColumnName = GetFirmaColumn(tableName);

            auftragColumnName = QualifyColumnName(auftragColumnName, tableName);
            adresseColumnName = QualifyColumnName(adresseColumnName, tableName);
            firmaColumnName = QualifyColumnName(firmaColumnName, tableName);

            return (auftragColumnName, adresseColumnName, firmaColumnName);
        }

        /// <summary>
        /// An unknown column stays null, so each filter's IsNullOrEmpty check skips it.
        /// </summary>
        private string QualifyColumnName(string columnName, string tableName)
        {
            if(string.IsNullOrEmpty(columnName))
                return columnName;

            return tableName + "." + columnName;
        }

        /// <summary>
        /// Company key per table; GBFirma uses its own ID. Every table not listed gets null, which
        /// switches off both company filters that would use this column.
        /// </summary>
        private string GetFirmaColumn(string tableName)
        {
            var firmaColumnName = tableName switch
            {
                "GBFirma" => "ID",
                "GBRechnung" => "#Firma",
                "GBAuftrag" => "#Firma",
                "GBMitarbeiter" => "#Firma",
                "GBAuftragsart" => "#Firma",
                _ => null,
            };
            return firmaColumnName;
        }

        /// <summary>
        /// Address key per table; GBAdresseUserdaten uses "_#Adresse" rather than "#Adresse".
        /// </summary>
        private string GetAdresseColumn(string tableName)
        {
            var columnName = tableName switch
            {
                "GBAdresse" => "ID",
                "GBAdresseKommunikation" => "#Adresse",
                "GBAdresseUserdaten" => "_#Adresse",
                "GBVorgang" => "#Adresse",
                "GBMitarbeiter" => "#Adresse",
                "GBFirma" => "#Adresse",
                "GBAuftragAdresse" => "#Adresse",
                _ => null
            };
            return columnName;
        }

        /// <summary>
        /// Order key per table; GBAuftrag is keyed by its own ID, and GBAuftragUserdaten uses
        /// "_#Auftrag".
        /// </summary>
        private string GetAuftragColumn(string tableName)
        {
            var columnName = tableName switch
            {
                "GBAuftrag" => "ID",
                "GBVorgang" => "#Auftrag",
                "GBTermin" => "#Auftrag",
                "GBAuftragAdresse" => "#Auftrag",
                "GBRechnung" => "#Auftrag",
                "GBAuftragGemarkung" => "#Auftrag",
                "GBBemerkung" => "#Auftrag",
                "GBAuftragUserdaten" => "_#Auftrag",
                _ => null
            };
            return columnName;
        }

        private void FilterOhneArchivierteAufträge(Query query, string auftragIdColumnName)
        {
            if (string.IsNullOrEmpty(auftragIdColumnName))
                return;

            if (!parameter.QueryParameter.FilterArchiviert)
                return;

            // Keeps rows that have no order or whose order has Archiviert = 0.
            query.WhereRaw("(" + auftragIdColumnName + " IS NULL OR " + auftragIdColumnName + " IN (SELECT ID FROM GBAuftrag WHERE Archiviert = 0))");
        }

        private void FilterOhneArchivierteAdressen(Query query, string adresseIdColumnName)
        {
            if (string.IsNullOrEmpty(adresseIdColumnName))
                return;

            if (!parameter.QueryParameter.FilterArchiviert)
                return;

            // An address counts as not archived when it has no archive date or one after the
            // current local time. That time is written into the SQL as a literal when the query is
            // built, so a query run later still compares against the build time.
            query.WhereRaw("(" +
                adresseIdColumnName + " IS NULL OR " +
                adresseIdColumnName + " IN (" +
                "SELECT ID FROM GBAdresse WHERE Datum_archiviert IS NULL OR " +
                "Datum_archiviert > '" + DateTime.Now.ToIso8601() + "'))");
        }

        private void FilterAuftragsliste(Query query, string auftragIdColumnName)
        {
            if (string.IsNullOrEmpty(auftragIdColumnName))
                return;

            if (!parameter.QueryParameter.FilterAuftragsliste)
                return;

            // The negated archive switch is passed along with the column; an empty result adds no
            // condition.
            var auftragFilterCondition = GetAuftragslisteFilterExpression(auftragIdColumnName);

            FilterAuftragsliste(query, auftragIdColumnName, auftragFilterCondition);
        }

        private void FilterAuftragsliste(Query query, string auftragIdColumnName, string auftragFilterCondition)
        {
            if (string.IsNullOrEmpty(auftragFilterCondition))
                return;

            // The outer parentheses keep the OR inside this condition when SqlKata joins it to the
            // others with AND.
            query.WhereRaw("(" + auftragIdColumnName + " IS NULL OR (" + auftragFilterCondition + "))");
        }

        private void FilterAdressliste(Query query, string adresseIdColumName)
        {
            if (string.IsNullOrEmpty(adresseIdColumName))
                return;

            if (!parameter.QueryParameter.FilterAdressliste)
                return;

            var adresseFilterCondition = GetAdresslisteFilterExpression(adresseIdColumName);

            FilterAdressliste(query, adresseIdColumName, adresseFilterCondition);
        }

        private void FilterAdressliste(Query query, string adresseIdColumName, string adresseFilterCondition)
        {
            if (string.IsNullOrEmpty(adresseFilterCondition))
                return;

            query.WhereRaw("(" + adresseIdColumName + " IS NULL OR (" + adresseFilterCondition + "))");
        }

        private void FilterFirmaSelection(Query query, string firmaIdColumnName)
        {
            if (string.IsNullOrEmpty(firmaIdColumnName))
                return;

            if (!parameter.QueryParameter.FilterFirma)
                return;

            // No company chosen, or the value -1, leaves the query unfiltered. Otherwise the id is
            // written into the SQL as a number, e.g. 3 gives "(GBAuftrag.#Firma IS NULL OR
            // GBAuftrag.#Firma = 3)".
            if (!parameter.FirmaSelection.FirmaId.HasValue || parameter.FirmaSelection.FirmaId.Value == -1)
                return;

            query.WhereRaw(
                $"({firmaIdColumnName} IS NULL OR {firmaIdColumnName} = {parameter.FirmaSelection.FirmaId.Value})");
        }

        /// <summary>
        /// This filter runs only when the company filter is switched on (every order right the
        /// user can hold, Auftrags_Rechte, is one with orders).
        /// </summary>
        private void FilterAuftragFirma(Query query, string auftragIdColumnName)
        {
            if (string.IsNullOrEmpty(auftragIdColumnName))
                return;

            if (!parameter.QueryParameter.FilterFirma)
                return;

            // The condition from the order filter object is wrapped so that rows without an order
            // pass; an empty condition adds nothing.
            var auftragFilterCondition = GetAuftragFirmaFilterExpression(auftragIdColumnName);

            FilterAuftragFirma(query, auftragIdColumnName, auftragFilterCondition);
        }

        private void FilterAuftragFirma(Query query, string auftragIdColumnName, string auftragFilterCondition)
        {
            if (string.IsNullOrEmpty(auftragFilterCondition))
                return;

            query.WhereRaw("(" + auftragIdColumnName + " IS NULL OR (" + auftragFilterCondition + "))");
        }

        private string GetAuftragFirmaFilterExpression(string auftragIdColumnName)
        {
            return parameter.AuftragFilter.GetAuftragFirmaFilterExpression(auftragIdColumnName, null);
        }

        private string GetAdresslisteFilterExpression(string adresseIdColumnName)
        {
            return parameter.AdressFilter.GetAdressFilterForAdressliste(adresseIdColumnName);
        }

        private string GetAuftragslisteFilterExpression(string auftragIdColumnName)
        {
            return parameter.AuftragFilter.GetListenFilterExpression(auftragIdColumnName, !parameter.QueryParameter.FilterArchiviert, null);
        }
    }
}
