/*
 * Loads the bank details of an office address from the database and derives the German bank code
 * and account number from the stored account field when it holds a valid IBAN. `Load` must run
 * before the properties are read; a missing address row raises an exception.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using Subsembly.Sepa;
using System;

namespace VELVORA.GEObüro.GeldTransfer.Data 
{
	class BüroKontoDaten : IBüroKontoDaten
	{
		readonly IDbConnector connector;

		public string Iban { get; private set; }
		public string Bic { get; private set; }
		public string KontoNr { get; private set; }
		public string Blz { get; private set; }

		public BüroKontoDaten(IDbConnector connector)
		{
			this.connector = connector;
		}

		public void Load(int büroAdressId)
		{
			string q = string.Format(@"SELECT KontoNr, GBBLZ.BIC, GBBLZ.ID BLZ
FROM GBAdresse
JOIN GBBlz ON GBAdresse.#Blz=GBBlz.ID
WHERE GBAdresse.ID={0}", büroAdressId);

			using (var reader = connector.CreateCommand(q).ExecuteReader())
			{
				if (reader.Read())
				{
					// The single stored account column fills both `Iban` and `KontoNr` until the
					// IBAN check below decides which one it really is.
					Iban = reader[0].ToString();
					KontoNr = Iban;
					Bic = reader[1].ToString();
					Blz = reader[2].ToString();
				}
				else
				{
					throw new Exception(string.Format(ml.ml_string(4533, "Keine Kontodaten zur Adresse mit der ID={0} vorhanden"), büroAdressId));
				}
			}
			//BLZ und Kontonummer ermitteln.
			if (SepaIBAN.IsValid(Iban))
			{
				Blz = SepaIBAN.GetGermanBankCode(Iban);
				KontoNr = SepaIBAN.GetGermanAcctNo(Iban);
			}
			else
			{
				// If the value is not a valid IBAN, `KontoNr` and `Blz` keep the database values
				// and `Iban` is cleared.
				Iban = null;
			}
		}
	}
}
