/*
 * Wraps a DataRow as an item holding a StatistikTabellen value, an ID and a short name, and
 * validates them through a shared error-info object. Tabelle is stored as the enum member's name
 * and parsed back on read. Setting Tabelle goes through the three-argument OnPropertyChanged,
 * which also sets Id to -1. The error info then reports Id as not defined until a positive Id is
 * chosen.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.DAL
{
	public class StatistikKurznameItem : DataRowItem, IStatistikKurznameItem
	{
		/// <summary>
		/// One instance is shared by all items. It keeps no state and reads everything from the row
		/// it is given.
		/// </summary>
		private static readonly StatistikKurznameItemErrorInfo statistikKurznameItemErrorInfo = new StatistikKurznameItemErrorInfo();

		public StatistikTabellen? Tabelle
		{
			get
			{
				var tabelle = GetValue<string>("Tabelle");
				if (tabelle == null)
					return null;

				// Enum.Parse throws if the stored text is not a member name of StatistikTabellen.
				return (StatistikTabellen)Enum.Parse(typeof(StatistikTabellen), tabelle);
			}

			set
			{
				if (Nullable.Equals(Tabelle, value))
					return;
				var beforeValue = Tabelle;
				SetValue("Tabelle", value?.ToString());
				var afterValue = Tabelle;
				OnPropertyChanged("Tabelle", beforeValue, afterValue);
			}
		}

		public int Id
		{
			get { return GetValue<int>("ID"); }
			set
			{
				if (Id == value)
					return;
				var beforeValue = Id;
				SetValue("ID", value);
				var afterValue = Id;
				OnPropertyChanged("Id", beforeValue, afterValue);
			}
		}

		public string StatistikKurzname
		{
			get { return GetValue<string>("StatistikKurzname"); }
			set
			{
				if (string.Equals(StatistikKurzname, value))
					return;
				var beforeValue = StatistikKurzname;
				SetValue("StatistikKurzname", value);
				var afterValue = StatistikKurzname;
				OnPropertyChanged("StatistikKurzname", beforeValue, afterValue);
			}
		}

		public StatistikKurznameItem(System.Data.DataRow row) : base(row)
		{
			DataErrorInfo = statistikKurznameItemErrorInfo;
		}

		/// <summary>
		/// If Tabelle is changed Id is set to -1 to reset any Views which reference Id's for this Table
		/// </summary>
		public void OnPropertyChanged(string propertyName, object before, object after)
		{
			OnPropertyChanged(propertyName);
			if (propertyName == "Tabelle")
				Id = -1;
		}
	}

	class StatistikKurznameItemErrorInfo : IDataRowItemErrorInfo
	{
		public string GetColumnError(IDataRow dataRow, string columnName)
		{
			var item = (StatistikKurznameItem)dataRow;
			switch (columnName)
			{
				case "Tabelle":
					if (!item.Tabelle.HasValue)
						return item.GetNotDefinedMessage("Tabelle");
					break;
				case "Id":
					// Both 0 and the -1 set after a table change count as not defined.
					if (item.Id <= 0)
						return item.GetNotDefinedMessage("Id");
					break;
				case "StatistikKurzname":
					if (string.IsNullOrEmpty(item.StatistikKurzname))
						return item.GetNotDefinedMessage("StatistikKurzname");
					break;
			}

			return null;
		}

		public string GetRowError(IDataRow dataRow)
		{
			var item = (StatistikKurznameItem)dataRow;
			// Row-level errors come straight from DataRow.RowError.
			return item.Row.RowError;
		}
	}
}
