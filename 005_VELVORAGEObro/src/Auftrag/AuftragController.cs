/*
 * Answers whether an Auftrag has an Auftragsart and copies that Auftragsart's name into the
 * Betreff, looking the name up through an Auftragsart built on the injected connector.
 */
using System;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Auftrag.Models;
using JetBrains.Annotations;

namespace VELVORA.GEObüro.Auftrag
{
    public class AuftragController
    {
        private readonly IDbConnector connector;

        [UsedImplicitly]
        public AuftragController(IDbConnector connector)
        {
            this.connector = connector;
        }

        public bool ExistAuftragsart(Models.Auftrag auftrag)
        {
            try
            {
                // A null Auftrag and a null AuftragsartId both give false, because a lifted
                // comparison with null is false. Only ids of 0 or above count.
                return auftrag != null && auftrag.AuftragsartId > -1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SetBetreffToAuftragsartName(Models.Auftrag auftrag)
        {
            auftrag.Betreff = GetAuftragsartNameOrEmpty(auftrag);
        }

        public string GetAuftragsartNameOrEmpty(Models.Auftrag auftrag)
        {
            // Returns an empty string without querying when there is no Auftrag or no Auftragsart.
            // A new Auftragsart is created for each lookup.
            if (auftrag?.AuftragsartId == null) return string.Empty;
            var auftragsart = new Auftragsart(connector);
            return auftragsart.GetNameBy(auftrag.AuftragsartId.Value);
        }
    }
}
