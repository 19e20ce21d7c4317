/*
 * Supplies a query with no parameters and no table select. It returns one row without a FROM
 * clause.
 */
namespace VELVORA.GEObüro.Kontoauszüge
{
	using System.Collections.Generic;

	using DAL;

	using Core.Contracts.Data;
	using GEObüro;

    public class KontoauszügeQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// The Datum column holds the current time converted to Central European time. Every other
        /// column is a typed zero or an empty string, so the result gives a column schema and one
        /// default row.
        /// </summary>
        public string Select => @"
SELECT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') AS Datum, Cast(0 as int) AS #Rechnung, Cast(0 as int) AS #Auftrag, Cast(0 as int) AS #Adresse, Cast(0 as money) AS Soll, Cast(0 as money) AS Ist , Cast('' as nvarchar(max)) AS Text , Cast(0 as int) AS #Konto#Gegenkonto, Cast(0 as int) AS #Eingangsrechnung, Cast(0 as int) AS UstSchlüssel;
";

        public string TableSelect => null;
	}
}
