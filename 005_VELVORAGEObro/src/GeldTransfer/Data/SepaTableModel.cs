/*
 * Queries one row per distinct account, signature and B2B combination on addresses. B2B defaults
 * to 0. `Folgend` is 1 when the account has a FRST transfer with no later FNAL, where "later" is
 * judged by ID.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using System.Data;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
	class SepaTableModel : ISepaTableModel
	{
		readonly IDbConnector connector;

		public SepaTableModel(IDbConnector connector)
		{
			this.connector = connector;
		}

		public DataTable GetSepaTable()
		{
			// The auto-completer reads `Folgend` from this table and sets it in memory only;
			// nothing is written back here.
			string sql = @"
	SELECT DISTINCT GBAdresse.Kontonr Konto
			, ISNULL(GBAdresse.B2B,0) B2B
			, CAST(CASE WHEN ExistierendeÜberweisung.Konto IS NULL THEN 0 ELSE 1 END AS BIT) Folgend
			, SepaSignature

	FROM GBAdresse 

	LEFT JOIN (

		SELECT frst.Konto
		FROM GBÜberweisung frst	
		left join GBÜberweisung fnal on frst.konto=fnal.konto AND fnal.SequenceType='FNAL' AND fnal.ID>frst.ID
		WHERE frst.SequenceType='FRST' 
		AND fnal.ID IS NULL
		GROUP BY frst.Konto

	) ExistierendeÜberweisung ON GBAdresse.Kontonr=ExistierendeÜberweisung.Konto
";
			return connector.CreateTableAndFill(sql, null);
		}
	}
}
