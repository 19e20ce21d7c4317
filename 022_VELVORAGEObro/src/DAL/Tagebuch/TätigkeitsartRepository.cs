/*
 * Answers questions about activity types (GBTätigkeitsart), some with direct SQL and others from a
 * cached Tätigkeitsarten table. IsInfo keeps a cached list of info-type IDs. It rebuilds that list
 * whenever the table is empty or the list is marked stale. The list is marked stale when the table
 * raises Loaded or when Invalidate is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
    public class TätigkeitsartRepository
    {
        private readonly IDbConnector connector;

        private Tätigkeitsarten tätigkeitsarten;
        /// <summary>
        /// False means infoTätigkeitsarten must be rebuilt before IsInfo can use it.
        /// </summary>
        private bool tätigkeitsartValid;

        private List<int> infoTätigkeitsarten = new List<int>();

        public TätigkeitsartRepository(IDbConnector connector)
        {
            this.connector = connector;
            tätigkeitsarten = new Tätigkeitsarten(this.connector);
            // Each reload of the table clears the cached info IDs and marks them stale.
            tätigkeitsarten.Loaded += Tätigkeitsarten_Loaded_SetRebuildInfoTätigkeitsartenList;
        }

        void Tätigkeitsarten_Loaded_SetRebuildInfoTätigkeitsartenList(object sender, EventArgs e)
        {
            infoTätigkeitsarten.Clear();
            tätigkeitsartValid = false;
        }

        public bool SperreIgnorrieren(int id)
        {
            var query = $@"
select SperreIgnorieren
from GBTätigkeitsart
where ID={id}";
            return connector.ExecuteScalar<bool>(query);
        }

        public List<int> GetHiddenTätigkeitsartenFor(int auftragId)
        {
            var idQuery = $@"
SELECT DISTINCT #Tätigkeitsart
FROM GBAuftragsartTätigkeitsart
JOIN GBAuftrag ON GBAuftrag.#Auftragsart=GBAuftragsartTätigkeitsart.#Auftragsart
WHERE GBAuftrag.ID={auftragId}";
            // Distinct activity type IDs linked to the order's type; an order without such links,
            // or an unknown ID, gives an empty list.
            return GetIDs(idQuery);
        }

        private List<int> GetIDs(string idQuery)
        {
            using (OleDbCommand cmd = connector.CreateCommand(idQuery))
            using (OleDbDataReader reader = cmd.ExecuteReader())
            {
                var id = new List<int>();
                while (reader.Read())
                {
                    id.Add((int)reader[0]);
                }
                return id;
            }
        }

        public List<int> GetAußenTätigkeitsartenIds()
        {
            LoadTätigkeitsarten();
            return tätigkeitsarten.GetTätigkeitsarten().Where(o => o.aussen).Select(o => o.Id).ToList();
        }

        public bool ExistAuftragsBezogen(int tätigkeitsartId)
        {
            string query = $@"
SELECT auftragsbezogen
FROM GBTätigkeitsart
WHERE ID = {tätigkeitsartId}";
            return connector.ExecuteScalar<bool>(query);
        }

        public bool ExistAußen(params int[] tätigkeitsartId)
        {
            // The IDs become an IN list, for example 3 and 7 give "3,7"; MAX over aussen cast to
            // int is true when any of them is an outside type.
            var id = string.Join(",", tätigkeitsartId);
            var query =
                $@"
SELECT CAST(MAX(CAST(aussen as INT)) AS BIT)
FROM GBTätigkeitsart
WHERE ID IN ({id})";
            return connector.ExecuteScalar<bool>(query);
        }

        public void Invalidate()
        {
            tätigkeitsartValid = false;
        }

        public bool IsInfo(int tätigkeitsartId)
        {
            // Rebuilds when the table is empty or missing, or when the list has been marked stale.
            if (!AreTätigkeitsartenLoaded() || !tätigkeitsartValid)
            {
                InitInfoTätigkeitsarten(infoTätigkeitsarten);
            }
            return IsInfoTätigkeitsart(tätigkeitsartId);
        }

        bool IsInfoTätigkeitsart(int tätigkeitsartId)
        {
            return infoTätigkeitsarten.Contains(tätigkeitsartId);
        }

        void InitInfoTätigkeitsarten(List<int> ids)
        {
            ids.Clear();
            // Loading comes before filling, so if the load raises Loaded, the handler's clear runs
            // before the list is filled again and then marked valid.
            LoadTätigkeitsarten();
            FillInfoTätigkeitsarten(ids);
            tätigkeitsartValid = true;
        }

        void FillInfoTätigkeitsarten(List<int> ids)
        {
            // Takes only rows whose info column equals 1.
            foreach (var row in tätigkeitsarten.DataTable.Select(GBTagezeile.InfoColumn + "=1"))
            {
                var id = (int)row["ID"];
                ids.Add(id);
            }
        }

        void LoadTätigkeitsarten()
        {
            tätigkeitsarten.Load();
        }

        private bool AreTätigkeitsartenLoaded()
        {
            return tätigkeitsarten.DataTable != null && tätigkeitsarten.DataTable.Rows.Count > 0;
        }
    }
}
