/*
 * Loads every GBErlöskonto row when constructed and builds new Erlöskonto rows from an Erlösart.
 * NewErlöskonto only creates a row that is not yet in the table; the row joins the table once it
 * is passed to AddErlöskonto.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using System;

namespace VELVORA.GEObüro.Data.Models
{
    class Erlöskonten : DataRowItemRepository<Erlöskonto, Erlöskonto>
    {
        const string select = @"
			SELECT * 
			FROM GBErlöskonto";

        public Erlöskonten(IDbConnector connector) :
            base(connector, select)
        {
            Load();
        }

        public Erlöskonto NewErlöskonto(Erlösart erlösart)
        {
            // Each new row gets a fresh Guid. Name falls back to ml.ml_string when the Erlösart
            // has no Text. KontoId is copied unchanged, including null.
            return new Erlöskonto(dataTable.NewRow())
            {
                Guid = Guid.NewGuid(),
                BuchungsartId = GetBuchungsartFrom(erlösart),
                Name = erlösart.Text ?? ml.ml_string(12488, "<kein Name>"),
                KontoId = erlösart.KontoId
            };
        }

        private int GetBuchungsartFrom(Erlösart erlösart)
        {
            // A Buchungstyp that starts with "AUS" maps to 2 and any other maps to 1. The check is
            // case-sensitive, so "aus…" gives 1.
            if (erlösart.Buchungstyp.StartsWith("AUS")) return 2;

            return 1;
        }

        public void AddErlöskonto(Erlöskonto erlöskonto)
        {
            dataTable.Rows.Add(erlöskonto.Row);
        }
    }
}
