/*
 * Builds a command that turns the selected rows into address ids and hands them to an
 * IAdressAufkleberGenerator. CreateCommand creates an instance that holds the generator and wraps
 * two of its methods. Executing collects the ids and generates the labels, while CanExecute
 * requires both the optional external gate and at least one id. Ids are read from the first
 * address column found: from a DataTable through its rows, or from any other IEnumerable through a
 * property. Other data sources give no ids, and the menu text adds the name in the static Vorlage
 * when one is set.
 */
using System.Windows.Input;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Commands;
using System;
using System.Data;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using System.Collections;
using System.Linq;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AdressAufkleberErstellen
    {
    	private IAdressAufkleberGenerator aufkleberGenerator;

        /// <summary>
        /// Candidate names of the address id column; the IEnumerable path matches them
        /// case-insensitively.
        /// </summary>
        private string[] adressSpalten = new[] { "_Adresse#Name", "_Adresse#Auftraggeber", "_Adresse", "#Adresse" };

        public AdressAufkleberErstellen(IAdressAufkleberGenerator aufkleberGenerator)
        {
            this.aufkleberGenerator = aufkleberGenerator;
        }

        public static string Text
        {
            get
            {
                // Example: Vorlage "Standard" gives "Adressaufkleber (Standard)", while a null or
                // empty Vorlage gives "Adressaufkleber".
                return "Adressaufkleber" + GetVorlagenName();
            }
        }

        /// <summary>
        /// Static, so a single value is shared by all instances and read by Text.
        /// </summary>
        public static string Vorlage
        {
            get;
            set;
        }

        private static string GetVorlagenName()
        {
            if (string.IsNullOrEmpty(Vorlage))
                return string.Empty;
            return " (" + Vorlage + ")";
        }

        public static System.Drawing.Bitmap Icon
        {
            get
            {
                return VELVORA.Ressource.Icons16.Templates_16x16;
            }
        }

        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, IAdressAufkleberGenerator aufkleberGenerator, Func<bool> canExecute)
        {
            var command = new AdressAufkleberErstellen(aufkleberGenerator);

            // A null canExecute counts as true. CanCreate runs the full id collection each time
            // CanExecute is queried.
            return new DefaultCommand(o=> command.CreateAufkleber(o, selection),  o => (canExecute?.Invoke() ?? true) && command.CanCreate(o, selection));
        }

        private void CreateAufkleber(object dataSource, Func<object, ISelectableRows> selection)
        {
            var ids = GetAdressIds(dataSource, selection);
            if (ids != null)
                aufkleberGenerator.Generate(ids);
        }

        private bool CanCreate(object dataSource, Func<object, ISelectableRows> selection)
        {
            return GetAdressIds(dataSource, selection).Length > 0;
        }

        private int[] GetAdressIds(object dataSource, Func<object, ISelectableRows> selection)
        {
            List<int> adresseIds;
            // A DataTable takes the column path, other IEnumerables take the property path, and
            // anything else yields an empty list.
            var table = dataSource as DataTable;
            if (table != null)
                adresseIds = GetListByDataTable(table, selection);
            else
            {
                var list = dataSource as IEnumerable;
                if (list != null)
                    adresseIds = GetListByIEnumerable(list, selection);
                else
                    adresseIds = new List<int>();
            }

            return adresseIds.ToArray();
        }

        private List<int> GetListByIEnumerable(IEnumerable dataSource, Func<object, ISelectableRows> selection)
        {
            var result = new List<int>();
            var pi = DataSourceManager.GetFieldProperty(dataSource, name => adressSpalten.Contains(name, StringComparer.CurrentCultureIgnoreCase));
            if (pi != null)
            {
                var rows = selection.Invoke(dataSource).GetSelectedRows();
                if (rows.Length > 0)
                    foreach (var row in rows)
                    {
                        // Non-int values are skipped, and unlike the DataTable path, duplicates
                        // are kept.
                        var value = pi.GetValue(row) as int?;
                        if (value.HasValue)
                            result.Add(value.Value);
                    }
            }

            return result;
        }

        private List<int> GetListByDataTable(DataTable dataTable, Func<object, ISelectableRows> selection)
        {
            var result = new List<int>();
            // Only the first column that FindColumns returns is read.
            var searchColumn = DataSourceManager.FindColumns(dataTable, adressSpalten).FirstOrDefault();
            if (searchColumn != null)
            {
                var rows = selection.Invoke(dataTable).GetSelectedRows();
                if (rows.Length > 0)
                    foreach (var row in rows)
                    {
                        // Each selected row is converted to a DataRow first; DBNull or other
                        // non-int cells are skipped.
                        var value = GEObüro.Data.RowSelection.GetDataRow(row)[searchColumn];
                        if (value is int)
                        {
                            var intValue = (int)value;
                            // Duplicates are dropped, so rows with ids 4, 4 and 9 give [4, 9].
                            if (!result.Contains(intValue))
                                result.Add(intValue);
                        }
                    }

            }

            return result;
        }
    }
}
