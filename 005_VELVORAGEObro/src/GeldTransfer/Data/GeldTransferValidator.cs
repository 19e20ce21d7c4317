/*
 * Checks transfer rows and writes all failures into `DataRow.RowError`, one message per line. Each
 * check appends its own message. `Validate` always runs the basic checks on recipient, account,
 * bank, amount and purpose. It adds the debit-specific SEPA checks only when the account field
 * holds a value the converter does not treat as a classic account number. `ValidateRows` runs this
 * over the transfer table supplied by `IGeldTransferInfo`.
 */
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.IO;
using VELVORA.GEObüro.ML;
using Subsembly.Sepa;
using System;
using System.Data;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
	class GeldTransferValidator
	{
		readonly GeldTransferHelper helper;
		readonly IGeldTransferInfo info;


		public GeldTransferValidator( IGeldTransferInfo info)
		{
			helper = new GeldTransferHelper();
			this.info = info;
		}

		void ValidateEmpfänger(DataRow r)
		{
			if (!helper.ExistEmpfänger(r))
			{
				r.RowError += ml.ml_string(3352,"Der Empfänger darf nicht leer sein.\n");
			}
		}

		void ValidateKonto(DataRow r)
		{
			string konto = r["Konto"].ToString();
			// Up to 10 characters is treated as a classic account number and must parse as Int64,
			// so an empty value also fails. Anything longer is checked as an IBAN.
			if (konto.Length <= 10)
			{
				try
				{
					Convert.ToInt64(konto);
				}
				catch
				{
					r.RowError += ml.ml_string(3351, "Die Kontonummer muss aus maximal 10 Ziffern bestehen.\n");
				}
			}
			else if (!SepaIBAN.IsValid(konto))
			{
				r.RowError += ml.ml_string(4865, "Die IBAN ist ungültig.\n");
			}
		}

		void ValidateBank(DataRow r)
		{
			// The length of the account field decides how the bank field is read: as a numeric
			// bank code of at most 8 digits, or as a BIC.
			int kontoLen = r["Konto"].ToString().Length;
			string bank = r["BLZ"].ToString();

			if (kontoLen <= 10)
			{
				try
				{
					Convert.ToInt64(bank);

					if (bank.Length > 8) throw new Exception();
				}
				catch
				{
					r.RowError += ml.ml_string(3350, "Die Bankleitzahl muss aus maximal 8 Ziffern bestehen.\n");
				}
			}
			else if (!SepaBIC.IsValid(bank))
			{
				r.RowError += ml.ml_string(4866, "Die BIC ist ungültig.\n");
			}
		}

		void ValidateBetrag(DataRow r)
		{
			try
			{
				if (!(Convert.ToDecimal(r["Betrag"]) > decimal.Zero)) throw new Exception();
			}
			catch
			{
				r.RowError += ml.ml_string(3349, "Der Betrag muss ein Dezimalwert > 0.00 € sein.\n");
			}
		}

		void ValidateVerwendungszweck(DataRow r)
		{
			// DBNull is not a string, so an unset purpose fails here, while an empty string
			// passes.
			if (!(r["Verwendungszweck"] is string))
			{
				r.RowError += ml.ml_string(3348, "Der Verwendungszweck muss definiert sein.\n");
			}
		}
		
		void ValidateSepaSignature(DataRow r)
		{
			if (info.TransferArt == GeldTransferArten.Lastschrift && !(r["SepaSignature"] is DateTime))
			{
				r.RowError += ml.ml_string(4867, "Die SEPA-Lastschrift Zustimmung fehlt.\n");
			}
		}

		void ValidateSequenceType(DataRow r)
		{
			if (info.TransferArt == GeldTransferArten.Lastschrift && !helper.ExistValue(r, "SequenceType"))
			{
				r.RowError += ml.ml_string(4868, "SequenceType wurde nicht angegeben.\n");
			}
		}


		void ValidateB2B(DataRow r)
		{
			if (info.TransferArt == GeldTransferArten.Lastschrift && !(r["B2B"] is bool))
			{
				r.RowError += ml.ml_string(4869, "Das B2B-Feld wurde nicht definiert.\n");
			}
		}


		void ValidateAusführungsTermin(DataRow r)
		{
			if (info.TransferArt == GeldTransferArten.Lastschrift)
			{
				if (!helper.ExistValue(r, "AusführungsTermin"))
				{
					r.RowError += ml.ml_string(4870, "Ausführungstermin wurde nicht angegeben.\n");
				}
				else
				{ 
					// The deadline can only be computed once B2B and SequenceType are set;
					// otherwise those checks have already reported the problem.
					if (r["B2B"] is bool && helper.ExistValue(r, "SequenceType"))
					{
						SepaSequenceType sepaSequenceType = (SepaSequenceType)Enum.Parse(typeof(SepaSequenceType), r["SequenceType"].ToString(), true);
						bool b2b = (bool)r["b2b"];
						int tageFrist = new SepaFrist().GetTage(sepaSequenceType, b2b);
						if (!(r["Fällig"] is DateTime))
						{
							r.RowError += "Fälligkeitsdatum wurde nicht angegeben.\n";
							return;
						}
						// This is the latest execution date accepted. For example, if the due date
						// is the 20th and the type is FRST without B2B, the lead time is 6 days,
						// which gives the 14th. An execution date of the 15th then raises the
						// error.
						DateTime minimaleAusführungsdatum = ((DateTime)r["Fällig"]).AddDays(-tageFrist);
						DateTime ausführungsTermin = (DateTime)r["ausführungsTermin"];

						if (minimaleAusführungsdatum < ausführungsTermin)
						{
							r.RowError += string.Format(ml.ml_string(4871, "Der Ausführungstermin von {0} Tagen wurde überschritten.\n"), tageFrist);
						}
					}
				}
			}
		}

		public bool Validate(DataRow r)
		{
			bool error;
			// RowError is reset first because every check appends to it, and old messages would
			// otherwise pile up.
			r.RowError = "";
			ValidateEmpfänger(r);
			ValidateKonto(r);
			ValidateBank(r);
			ValidateBetrag(r);
			ValidateVerwendungszweck(r);
			error = !string.IsNullOrEmpty(r.RowError);

			// RowError is evaluated again after the SEPA checks because they append to the same
			// text.
			if (helper.ExistKonto(r) && helper.IsIbanKontoFeld(r))
			{
				ValidateSequenceType(r);
				ValidateB2B(r);
				ValidateAusführungsTermin(r);
				ValidateSepaSignature(r);
				error = !string.IsNullOrEmpty(r.RowError);
			}
			return !error;
		}

		public bool ValidateRows()
		{
			bool hasErrors = false;
			foreach (DataRow r in info.GetTransferTable().Rows)
			{
				// Added and Deleted rows are skipped. Only Modified and Unchanged rows are
				// validated.
				if ( 
					r.RowState == DataRowState.Modified ||
					r.RowState == DataRowState.Unchanged
				)
				{
					hasErrors |= !Validate(r);
				}
			}
			// The return value is true when at least one row failed, not when all rows passed.
			return hasErrors;
		}
	}
}
