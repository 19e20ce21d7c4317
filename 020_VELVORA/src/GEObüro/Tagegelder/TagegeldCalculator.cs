/*
 * Splits the hours of a day's outside-activity rows into tax-free and taxable hours and prices
 * them with the hourly rates from the parameter object. Calculate reads the rows of the table's
 * default view, and the private helper orders them and sorts their hours into the two sums. The
 * two amounts stay in Steuerfrei and Steuerpflichtig until the next Calculate or Reset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Contracts.Tagebuch;
using PropertyChanged;

namespace VELVORA.GEObüro.Tagegelder
{
    [AddINotifyPropertyChangedInterface]
	public class TagegeldCalculator
	{
		public const int StundenSteuerfreiGrenze = 12;

		readonly ITagegeldAutomatikParameter parameter;

		public decimal Steuerpflichtig { get; private set; }

		public decimal Steuerfrei { get; private set; }

		public TagegeldCalculator(ITagegeldAutomatikParameter parameter)
		{
			this.parameter = parameter;
		}

		public void Reset()
		{
			Steuerpflichtig = decimal.Zero;
			Steuerfrei = decimal.Zero;
		}

		public void Calculate(DataTable tagezeileTable, List<int> außenTätigkeitsartenIds)
		{
			Reset();
			var tageszeilen = new List<DataRowView>();
			foreach (DataRowView row in tagezeileTable.DefaultView)
			{
				tageszeilen.Add(row);
			}
			GetTagegeldStundenFromRows(tageszeilen, außenTätigkeitsartenIds, out float stundenSteuerfrei, out float stundenSteuerpflichtig);
			// Tax-free hours are rounded up to a whole hour before pricing, e.g. 4.25 h becomes 5
			// h; taxable hours are priced unrounded.
			Steuerfrei = Math.Ceiling(Convert.ToDecimal(stundenSteuerfrei)) * parameter.TagegeldJeStdSteuerfrei.Value;
			Steuerpflichtig = Convert.ToDecimal(stundenSteuerpflichtig) * parameter.TagegeldJeStdSteuerpflichtig.Value;
		}

		void GetTagegeldStundenFromRows(List<DataRowView> rows, List<int> außenTätigkeitsartenIds, out float stundenSteuerfrei, out float stundenSteuerplichtig)
		{
			stundenSteuerfrei = 0;
			stundenSteuerplichtig = 0;

			if (rows.Count == 0)
				return;

			int maxID = rows.Select(r => (int)r["ID"]).Max();
			// Rows sort by start time, with missing times first, and ties sort by ID. Negative IDs
			// are mapped past the largest one so they follow stored rows, e.g. with maxID 10, ID
			// -2 becomes 12.
			rows = (from row in rows
					let id = (int)row["ID"]
					let oid = id < 0 ? -id + maxID : id
					let datum = row["Start_Uhrzeit"] as DateTime? ?? DateTime.MinValue
					orderby datum, oid
					select row).ToList();
			float außerortsIncomplete = 0;
			bool außerordentlichSteuerfrei = false;
			foreach (DataRowView row in rows)
			{
				if (row["#Tätigkeitsart"] is int _id && außenTätigkeitsartenIds.Contains(_id) && row["außerorts"] is bool _außerorts)
				{
					bool außerorts = (bool)row["außerorts"];
					float dauer = (row["_Ist#Dauer"] as float?).GetValueOrDefault();

					if (außerorts && stundenSteuerfrei < StundenSteuerfreiGrenze)
					{
						if (!außerordentlichSteuerfrei)
						{
							// Out-of-town stretches count as taxable until their summed duration
							// exceeds 3 h; then the earlier hours move from taxable to tax-free,
							// e.g. 2 h then 2 h gives 0 taxable and 4 tax-free.
							if ((außerortsIncomplete + dauer) <= 3)
							{
								außerortsIncomplete += dauer;
							}
							else
							{
								stundenSteuerfrei += außerortsIncomplete;
								stundenSteuerplichtig -= außerortsIncomplete;
								außerortsIncomplete = 0;
								außerordentlichSteuerfrei = true;
							}
						}
					}
					else
					{
						außerordentlichSteuerfrei = false;//reset, wirkt erst beim nächsten auftreten
					}

					if (außerordentlichSteuerfrei)
					{
						stundenSteuerfrei += dauer;
					}
					else
					{
						stundenSteuerplichtig += dauer;
					}
				}
				else
				{
					außerortsIncomplete = 0;
					außerordentlichSteuerfrei = false;//reset
				}
			}

			// Tax-free hours above 12 spill into the taxable sum.
			if (stundenSteuerfrei > StundenSteuerfreiGrenze)//if nach for gegen ilogische Anpassungen geschützt
			{
				stundenSteuerplichtig += stundenSteuerfrei - StundenSteuerfreiGrenze;
				stundenSteuerfrei = StundenSteuerfreiGrenze;
			}
		}
	}
}
