/*
 * Fills empty fields of transfer rows in place. Recipient, account and bank come from the linked
 * address. SEPA fields come from the account lookup table returned by `ISepaTableModel`. When the
 * account has a row there, B2B, signature and sequence type are copied or derived from it, and an
 * execution date is computed from the due date. That date is moved back over weekends and
 * configured holidays by the SEPA lead time. Accounts with no row there get B2B false and OOFF.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.GeldTransfer.IO;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
	public class SepaAutoCompleter
	{
		readonly GeldTransferHelper helper;
		readonly IGeldTransferInfo info;
		readonly ISepaTableModel sepaTableModel;

		public SepaAutoCompleter( IGeldTransferInfo info, ISepaTableModel sepaTableModel, GeldTransferHelper helper)
		{
			this.sepaTableModel = sepaTableModel;
			this.info = info;
			this.helper = helper;
		}
		
		public bool AutoComplete()
		{
			DataTable transferTable = info.GetTransferTable();
			DataTable sepaTable = sepaTableModel.GetSepaTable();
			bool somethingChanged = false;
			
			foreach (DataRow r in transferTable.Rows)
			{
				somethingChanged |= CompleteRows(r, sepaTable);
			}
			
			return somethingChanged;
		}

		bool CompleteRows(DataRow r, DataTable sepaTable)
		{
			bool somethingChanged = false;
			if (r["#Adresse"] is int)
			{
				// Despite their names, these flags are true when the field is empty and must be
				// filled.
				bool hatnamen = !helper.ExistEmpfänger(r);
				bool hatKonto = !helper.ExistKonto(r);
				bool hatBlz = !helper.ExistBlz(r);

				if (hatnamen || hatKonto || hatBlz)
				{
					// The return value only reports this address-based fill. Changes made by
					// `CompleteSepaFields` are not counted.
					somethingChanged = true;
					IKontoInfo info = this.info.GetKontoInfo((int)r["#Adresse"]);
					if (hatnamen)
					{
						r["Empfänger"] = info.Empfänger;
					}
					if (hatKonto)
					{
						r["Konto"] = info.Konto;
					}
					if (hatBlz)
					{
						r["BLZ"] = info.Blz;
					}
				}

				if (helper.IsIbanKontoFeld(r))
				{
					CompleteSepaFields(r, sepaTable);
				}
			}
			return somethingChanged;
		}

		void CompleteSepaFields(DataRow r, DataTable sepaTable)
		{
			string konto = r["Konto"].ToString();
			// Single quotes are doubled because the account number is embedded in a
			// `DataTable.Select` filter expression.
			DataRow[] rows = sepaTable.Select(string.Format("Konto='{0}'", konto.Replace("'", "''")));
			
			if (rows.Length > 0)
			{
				DataRow sepaRow = rows[0];
				
				if (!helper.ExistValue(r, "B2B"))
				{
					r["B2B"] = sepaRow["B2B"];
				}

				if (!helper.ExistValue(r, "SepaSignature"))
				{
					r["SepaSignature"] = sepaRow["SepaSignature"];
				}

				if (!helper.ExistValue(r, "SequenceType"))
				{
					bool existierendeÜberweisung = (bool)sepaRow["Folgend"];
					r["SequenceType"] = existierendeÜberweisung ? SepaSequenceType.RCUR.ToString() : SepaSequenceType.FRST.ToString();
					// The lookup row is marked as recurring so that later transfers to the same
					// account in this run get RCUR. For example, two new transfers to an account
					// with no open FRST get FRST and then RCUR.
					sepaRow["Folgend"] = true;
				}

				if (!helper.ExistValue(r, "AusführungsTermin") && helper.ExistValue(r, "Fällig"))
				{
					bool b2b = (bool)r["B2B"];
					string sequenceString = r["SequenceType"].ToString();
					var sepaSequenceType = (SepaSequenceType)Enum.Parse(typeof(SepaSequenceType), sequenceString, true);
					int tageFrist = new SepaFrist().GetTage(sepaSequenceType, b2b);
					DateTime fälligAm = (DateTime)r["fällig"];
					r["AusführungsTermin"] = GetAusführungsdatumFor(fälligAm, tageFrist);
				}
			}
			else
			{
				if (!helper.ExistValue(r, "B2B"))
				{
					r["B2B"] = false;
				}

				if (!helper.ExistValue(r, "SequenceType"))
				{
					r["SequenceType"] = SepaSequenceType.OOFF.ToString();
				}
			}
		}


		private DateTime GetAusführungsdatumFor(DateTime fällig, int tageFrist)
		{
			// The due date is first moved forward to a business day, then stepped back one
			// business day per lead-time day. With a Saturday due date, no holidays and a lead
			// time of 2, this goes to Monday, then Friday, then Thursday.
			DateTime result = GetValidDatum(fällig);

			for (int i = 1; i <= tageFrist; i++)
			{
				result = GetValidDatum(result.AddDays(-1), true);
			}
			return result;
		}
		
		DateTime GetValidDatum(DateTime datum, bool searchBackwards = false)
		{
			int direction = searchBackwards ? -1 : 1;
			bool valid = true;

			do
			{
				// Holidays are read from the global settings on each loop pass.
				var feiertage = GEObüroMain.GBEinstellungen.Feiertage;
				valid = !VELVORA.Core.Data.Feiertag.IsDatumFeiertag(feiertage, datum) && datum.DayOfWeek != DayOfWeek.Saturday && datum.DayOfWeek != DayOfWeek.Sunday;

				if (!valid)
				{
					datum = datum.AddDays(direction);
				}

			} while (!valid);

			return datum;
		}
	}
}
