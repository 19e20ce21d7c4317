/*
 * Builds SQL WHERE fragments over billing module IDs when constructed, and returns one of them for
 * a chosen module filter setting. The constructor calls CreateFilter. That method first has
 * GetKostenordnungsModulDaten fill four collections from the licensed, unlocked modules, then
 * composes the five filter strings from them. GetFilter combines those strings for the Aktuell or
 * Letzte_2 setting and can qualify every ID with a table name.
 */
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Rights;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.Rechenzentrum;
using VELVORA.GEObüro.Cube;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.ORM;
using VELVORA.GEObüro.Exceptions;
using VELVORA.GEObüro.Excelxporter;
using VELVORA.GEObüro.Extensions;
using VELVORA.GEObüro.IO.Entities;
using VELVORA.GEObüro.IO.Entities.Abrechnung;
using VELVORA.GEObüro.IO.Entities.Abrechnung.Entsorgung;
using VELVORA.GEObüro.Labels.BL;
using VELVORA.GEObüro.Labels.Collections;
using VELVORA.GEObüro.Labels.Common;
using VELVORA.GEObüro.Labels.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Rights;
using VELVORA.GEObüro.Terminkalender.BL;
using VELVORA.GEObüro.Umsatzliste;
using VELVORA.KommandoParser;
using NLog;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	class AbrechnungsmodulFilter
	{
		public string FilterAktuelleModule { get; private set; }
		public string FilterLetzte2Module { get; private set; }
		public string FilterAktiveModule { get; private set; }
		public string FilterAktiveModuleOhneKO { get; private set; }
		public string FilterAktiveModuleOhneStandard { get; private set; }

		public AbrechnungsmodulFilter()
		{
			CreateFilter();
		}

		private void CreateFilter()
		{
			// ids collects every active module; koList holds only the IKostenordnung modules.
			// neusteKO maps the first two characters of a Kurzname to the newest (remainder, ID)
			// pair, and letzteKO maps that prefix to the next-newest ID.
			List<int> ids = new List<int>();
			List<int> koList = new List<int>();
			Dictionary<string, KeyValuePair<string, int>> neusteKO = new Dictionary<string, KeyValuePair<string, int>>();
			Dictionary<string, int> letzteKO = new Dictionary<string, int>();

			var standardmodulID = GetKostenordnungsModulDaten(ids, koList, neusteKO, letzteKO);
			CreateFilter(ids, koList, neusteKO, letzteKO, standardmodulID);
		}

		private string ConcatIds(int[] ids)
		{
			return string.Join(",", ids);
		}
		/// <summary>
		/// Substitutes "-1" for an empty array so the generated text never contains an empty "IN
		/// ()" list.
		/// </summary>
		private string ConcatIdsOrDefault(int[] ids)
		{
			if (ids.Length == 0)
				return "-1";

			return ConcatIds(ids);
		}

		private void CreateFilter(List<int> ids, List<int> koList, Dictionary<string, KeyValuePair<string, int>> neusteKO, Dictionary<string, int> letzteKO, int standardmodulID)
		{
			// Takes the ID of the newest module of each prefix, for example 9 for "KO2021" when
			// "KO2013" has ID 5.
			int[] aktuelleKO = new int[neusteKO.Count];
			int i = 0;
			foreach (var kv in neusteKO.Values)
			{
				aktuelleKO[i] = kv.Value;
				i++;
			}
			FilterAktuelleModule = $"ID IN ({ConcatIdsOrDefault(aktuelleKO)})";

			aktuelleKO = new int[letzteKO.Count];
			letzteKO.Values.CopyTo(aktuelleKO, 0);

			// Continuing the example, this gives "ID IN (9) OR ID IN (5)". A prefix that has only
			// one module adds nothing to the second list.
			FilterLetzte2Module = $"{FilterAktuelleModule} OR ID IN ({ConcatIdsOrDefault(aktuelleKO)})";

			// With no active modules this becomes "ID IN(-1, -1)".
			FilterAktiveModule = $"ID IN({ConcatIdsOrDefault(ids.ToArray())}, -1)";
			FilterAktiveModuleOhneKO = $"{FilterAktiveModule} AND ID NOT IN ({ConcatIdsOrDefault(koList.ToArray())})";
			// standardmodulID is -1 when no StandardAbrechnungsmodul was active.
			FilterAktiveModuleOhneStandard = $"{FilterAktiveModule} AND ID <> {standardmodulID}";
		}

		/// <summary>
		/// Returns text starting with " AND (" so it can be appended to an existing WHERE clause.
		/// Any filter value other than Aktuell or Letzte_2 returns an empty string.
		/// </summary>
		public string GetFilter(GEObüroEinstellungen.ModulFilter filter, string prefixTableName = null)
		{
			var noWhere = string.Empty;
			if (!string.IsNullOrEmpty(FilterAktuelleModule))
			{
				if (filter == GEObüroEinstellungen.ModulFilter.Aktuell)
				{
					noWhere = $@" AND ({FilterAktuelleModule} OR {FilterAktiveModuleOhneKO})";
				}
				else if (filter == GEObüroEinstellungen.ModulFilter.Letzte_2)
				{
					noWhere = $@" AND ({FilterLetzte2Module} OR {FilterAktiveModuleOhneKO})";
				}
			}

			if (!string.IsNullOrEmpty(prefixTableName))
				noWhere = noWhere.Replace("ID", $"{prefixTableName}.ID");
			return noWhere;
		}

		/// <summary>
		/// Looks only at modules that are licensed and not locked. Returns the ID of the last such
		/// StandardAbrechnungsmodul read, or -1 if there is none.
		/// </summary>
		private int GetKostenordnungsModulDaten(List<int> ids, List<int> koList, Dictionary<string, KeyValuePair<string, int>> neusteKO, Dictionary<string, int> letzteKO)
		{
			int standardmodulID = -1;
			Dictionary<string, string> letzteNummer = new Dictionary<string, string>();
			var kostenordnungsmodule = Abrechnungsmodul.CreateDBAbrechnungsmodule();
			foreach (Abrechnungsmodul m in kostenordnungsmodule)
			{
				if (m.IsLizenziert && !m.IsGesperrt)
				{
					if (m is IKostenordnung)
					{
						koList.Add(m.ID);
						// A Kurzname shorter than two characters makes Substring throw
						// ArgumentOutOfRangeException.
						var tmp = m.Kurzname.Substring(0, 2);
						var nummer = m.Kurzname.Substring(2);

						if (neusteKO.TryGetValue(tmp, out KeyValuePair<string, int> val))
						{
							// Versions are compared as text. A module replaces the current newest
							// only if its remainder sorts after it, and the replaced one becomes
							// the "last" entry. An older one read later becomes the "last" entry
							// if it sorts after the recorded one.
							if (nummer.CompareTo(val.Key) > 0)
							{
								letzteKO[tmp] = val.Value;
								letzteNummer[tmp] = val.Key;
								neusteKO[tmp] = new KeyValuePair<string, int>(nummer, m.ID);
							}
							else if (nummer.CompareTo(val.Key) < 0 && (!letzteNummer.TryGetValue(tmp, out string letzte) || nummer.CompareTo(letzte) > 0))
							{
								letzteKO[tmp] = m.ID;
								letzteNummer[tmp] = nummer;
							}
						}
						else
							neusteKO.Add(tmp, new KeyValuePair<string, int>(nummer, m.ID));
					}

					if (m is StandardAbrechnungsmodul)
						standardmodulID = m.ID;

					var name = m.Klassenname;
					ids.Add(m.ID);
				}
			}

			return standardmodulID;
		}
	}
}
