/*
 * Reads and creates additional order data for the export. Setting AuftragID writes the id into the
 * shared query and reloads the repository, so it must be set before any getter is used. Every
 * getter reads the repository's current DataRow and returns null when no row exists. The getters
 * map a stored occasion code to text, read a configurable hint column, and build area and
 * attachment items from the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.DAL.Models.PortalSNModels;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using VELVORA.Core.Contracts;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    public class ZusätzlicheDatenController : IZusätzlichedatenController
    {
        private readonly ZusätzlicheDatenQuery zusätzlicheDatenQuery;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly ZusätzlicheAuftragsDatenRepository zusätzlicheDatenRepository;
        private readonly Parameter parameter;

        public ZusätzlicheDatenController(ZusätzlicheDatenQuery zusätzlicheDatenQuery,
            ZusätzlicheAuftragsDatenRepository zusätzlicheDatenRepository, Parameter parameter,
            Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.zusätzlicheDatenRepository = zusätzlicheDatenRepository;
            this.zusätzlicheDatenQuery = zusätzlicheDatenQuery;
            this.parameter = parameter;
        }

        public int AuftragID
        {
            get => zusätzlicheDatenQuery.auftragID;
            // Nothing is stored in this class: the getter reads the id back from the query, and
            // every set triggers a fresh load.
            set => LoadZusätzlicheDatenRepository(value);
        }

        private void LoadZusätzlicheDatenRepository(int auftragId)
        {
            zusätzlicheDatenQuery.auftragID = auftragId;
            zusätzlicheDatenRepository.Load();
        }

        public bool IsZusätzlicheDatenCreationRequired(bool dialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen)
        {
            // Without a defined database connection, creation is always reported as required.
            // Otherwise it is required only when columns are missing and the user has not turned
            // off the dialog.
            if (!parameter.IsDefinedDbConnection) return true;
            return !zusätzlicheDatenRepository.AllColumnsExist()
                   && !dialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
        }

        public void CreateZusätzlicheDaten()
        {
            zusätzlicheDatenRepository.CreateZusätzlicheAuftragsdaten();
            userCommunicator.Value.Info("Zusätzliche Daten", "Die zusätzlichen Daten wurden erfolgreich erstellt.");
        }

        private DataRow GetZusätzlicheDatenDataRow()
        {
            return zusätzlicheDatenRepository.GetDataRow();
        }

        /// <summary>
        /// Maps occasion codes 1 to 23 to their display texts. Any other code yields null in
        /// GetAuftragsAnlass.
        /// </summary>
        private static readonly Dictionary<int, string> auftragsAnlassMapping = new Dictionary<int, string>
        {
            { 1, "Aufnahme der Nutzung von Flurstücken" },
            { 2, "Berichtigung" },
            { 3, "Erneute Abmarkung" },
            { 4, "Flurstücksbildung" },
            { 5, "Gebäudeaufnahme" },
            { 6, "Grenzwiederherstellung" },
            { 7, "Langgestreckte Anlage" },
            { 8, "Nachholung der Abmarkung" },
            { 9, "Sicherung von Grenzmarken" },
            { 10, "Sonderung" },
            { 11, "Sonstiges" },
            { 12, "Aktualisierung Gebäude" },
            { 13, "Aktualisierung Nutzung" },
            { 14, "Berechnung Vermessungskoordinaten" },
            { 15, "Bestimmung von Passpunkten" },
            { 16, "Bodenordnungsverfahren" },
            { 17, "Landesgrenze" },
            { 18, "Revisionsvermessung" },
            { 19, "Rücknahme Verschmelzung" },
            { 20, "Umgemarkung" },
            { 21, "Verbesserung" },
            { 22, "Verschmelzung" },
            { 23, "Übernahme von Daten anderer Stellen" }
        };

        public string GetAuftragsAnlass()
        {
            DataRow row = GetZusätzlicheDatenDataRow();
            if (row == null)
                return null;
            // The column name is fixed here, unlike the hint column, which comes from Parameter.
            object anlass = row["#AuftragsAnlass#P_Auftrags_Anlass"];
            if (anlass == null || anlass == DBNull.Value)
                return null;
            // Only a boxed int matches. A column value stored as another numeric type, such as
            // long or decimal, yields null.
            if (anlass is int anlassInt)
            {
                if (auftragsAnlassMapping.TryGetValue(anlassInt, out string anlassString))
                    return anlassString;
            }
            return null;
        }

        private object TryGetAuftragshinweis()
        {
            // A blank configured column name returns null without loading the row.
            if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAuftragshinweis))
                return null;
            DataRow dataRow = GetZusätzlicheDatenDataRow();
            if (dataRow == null)
                return null;
            // The column named in Parameter is read as is. A DBNull value turns into an empty
            // string in GetAuftragshinweis, because DBNull.ToString returns an empty string.
            return dataRow[parameter.ZusätzlicheAuftragsDatenAuftragshinweis];
        }

        public string GetAuftragshinweis()
        {
            return TryGetAuftragshinweis()?.ToString();
        }

        private auftragsGebietTypeRowItem GetAuftragsGebietTypeRowItem()
        {
            // The row item is built from the row together with Parameter, which the area and
            // attachment items both receive.
            return ExecuteWithRow(dataRow => new auftragsGebietTypeRowItem(dataRow, parameter));
        }

        /// <summary>
        /// ExecuteWithRow returns null when there is no row, in which case no area is returned.
        /// </summary>
        public auftragsGebietType GetAuftragsGebiet()
        {
            var rowItem = GetAuftragsGebietTypeRowItem();
            if (rowItem == null)
                return null;
            return new auftragsGebietType
            {
                wkt = rowItem.wkt
            };
        }

        public anlagenType GetAnlagen()
        {
            // Follows the same pattern as the area: null when there is no row, otherwise only
            // katasterfehlerHinweis is copied.
            var rowItem = GetAnlagenTypeRowItem();
            if (rowItem == null)
                return null;
            return new anlagenType
            {
                katasterfehlerHinweis = rowItem.katasterfehlerHinweis
            };
        }

        private anlagenTypeRowItem GetAnlagenTypeRowItem()
        {
            return ExecuteWithRow(dataRow => new anlagenTypeRowItem(dataRow, parameter));
        }

        private bool IsRowNull(DataRow row)
        {
            return row == null;
        }

        /// <summary>
        /// A shared helper for the row-based getters, so the null-row check sits in one place and
        /// createFromRow never receives null.
        /// </summary>
        private T ExecuteWithRow<T>(Func<DataRow, T> createFromRow) where T : class
        {
            DataRow dataRow = GetZusätzlicheDatenDataRow();
            if (IsRowNull(dataRow))
                return null;
            return createFromRow(dataRow);
        }
    }
}
