/*
 * Describes what a loader query reads: table, id column, other columns, joins, filter and order.
 * Where returns the fixed filter when one was given, and otherwise evaluates the dynamic filter
 * delegate on every read.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.Core.Data {
	public class DefaultLoaderQuery : ILoaderQuery {
		private readonly OrderedDictionary<string, string> spaltenOhneIDDictionary;
		private string @where;
		private Func<string> dynamicWhere;

		public string TabellenName { get; }
		public string IDName { get; }
		public string SpaltenOhneID => GetSpaltenOhneID();
		public OrderedDictionary<string, string> SpaltenOhneIDDictionary => spaltenOhneIDDictionary;
		public string Joins { get; }

		public string Where {
			get => @where ?? dynamicWhere?.Invoke();
			private set => @where = value;
		}

		public string Order { get; }

		/// <summary>
		/// Defaults are an id column ID, a single Name column with a null value, no joins, and an
		/// empty filter and order.
		/// </summary>
		public DefaultLoaderQuery(string tabellenName) : this(tabellenName, "ID", new OrderedDictionary<string, string> { { "Name", null } }, "") {

		}

		public DefaultLoaderQuery(string tabellenName, string idName, OrderedDictionary<string, string> spaltenOhneID, string joins) : this(tabellenName, idName, spaltenOhneID, joins, "", "") {

		}

		/// <summary>
		/// The (string)null cast picks the string-where constructor. That leaves the fixed filter
		/// null, so Where falls through to dynamicWhere.
		/// </summary>
		public DefaultLoaderQuery(string tabellenName, string idName, OrderedDictionary<string, string> spaltenOhneID, string joins, Func<string> dynamicWhere, string order = "") : this(tabellenName, idName, spaltenOhneID, joins, (string)null, order) {
			this.dynamicWhere = dynamicWhere;
		}

		public DefaultLoaderQuery(string tabellenName, string idName, OrderedDictionary<string, string> spaltenOhneID, string joins, 
			string where, string order = "") {
			TabellenName = tabellenName;
			IDName = idName;
			spaltenOhneIDDictionary = spaltenOhneID;
			Joins = joins;
			Where = where;
			Order = order;
		}

		/// <summary>
		/// Rebuilt from the stored dictionary reference on every read of SpaltenOhneID, so later
		/// changes to that dictionary show up here.
		/// </summary>
		private string GetSpaltenOhneID() {
			return ColumnSqlGenerator.GetColumnSql(spaltenOhneIDDictionary);
		}
	}
}
