/*
 * Exposes one log row read-only: its nullable Datum and #Benutzer columns and its Text, each read
 * by column name.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
	public class LogItem : DataRowItem, ILogItem
	{
        public DateTime? Datum      => GetValue<DateTime?>("Datum");
        public int? BenutzerId      => GetValue<int?>("#Benutzer");
        public string Text          => GetValue<string>("Text");
        
		public LogItem(DataRow row) : base(row)
        {
        }
    }
}
