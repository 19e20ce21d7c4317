/*
 * Repository that loads every GBErlöskonto row during construction. It can create a new account
 * row prefilled from an Erlösart. NewErlöskonto only builds a detached row, and AddErlöskonto must
 * be called to put that row into the table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;

namespace VELVORA.GEObüro.Data.Models
{
	class Erlöskonten : DataRowItemRepository<Erlöskonto, Erlöskonto>
	{
		const string select =
@"
			SELECT * 
			FROM GBErlöskonto";

		public Erlöskonten(IDbConnector connector)
			: base(connector, select)
		{
			Load();
		}

		public Erlöskonto NewErlöskonto(Erlösart erlösart)
		{
			var konto = new Erlöskonto(dataTable.NewRow());
			konto.Guid = Guid.NewGuid();
			konto.BuchungsartId = GetBuchungsartFrom(erlösart);
			// Falls back to a localized placeholder name when the Erlösart has no Text.
			konto.Name = erlösart.Text ?? GEObüro.ML.ml.ml_string(12488, "<kein Name>");
			konto.KontoId = erlösart.KontoId;
			return konto;
		}

		private int GetBuchungsartFrom(Erlösart erlösart)
		{
			// Maps the booking type by prefix: "AUSGABE" gives 2, while anything not starting with
			// "AUS" (case-sensitive) gives 1.
			if (erlösart.Buchungstyp.StartsWith("AUS"))
				return 2;

			return 1;
		}

		public void AddErlöskonto(Erlöskonto erlöskonto)
		{
			dataTable.Rows.Add(erlöskonto.Row);
		}
	}
}
