/*
 * Builds context-menu entries for an address's contact data: phone, fax, mobile, e-mail and web.
 * CreateCommandFromTable reads the values straight from the focused row, either from DataRow
 * columns or from object properties through reflection. CreateCommand instead reads the focused
 * "#Adresse" id and loads the stored communication records asynchronously. Both paths clear the
 * menu items first and then pass each non-empty value to AddCommand, which hands caption, icon,
 * command and value to the caller's addCommand delegate. The three dictionaries built in the
 * constructor are shared by every path: columnNameTyp maps names to a Kommunikationstyp, and
 * commandDict and imageDict map that type to a command factory and an icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Phone;
using VELVORA.Core.Data;
using VELVORA.Core.Reflection;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL.Adresse;
using VELVORA.GEObüro.Domain;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AdressKontaktdatenAufrufen
    {
        /// <summary>
        /// Receives, for each generated entry, the caption, the icon, the command to run and a
        /// delegate that returns the raw contact value.
        /// </summary>
        private readonly Action<string, Bitmap, ICommand, Func<object, object>> addCommand;
        /// <summary>
        /// AddCommand looks up every entry here, so each Kommunikationstyp it receives must be one
        /// of the five keys, or the lookup throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Kommunikationstyp, Func<string, ICommand>> commandDict;
        private Dictionary<Kommunikationstyp, Bitmap> imageDict;
        /// <summary>
        /// Keys are the column or property names searched in a row. The same name with a leading
        /// underscore and a trailing "Hinweis" is read as the optional hint, e.g. "Fax" and
        /// "_FaxHinweis".
        /// </summary>
        private Dictionary<string, Kommunikationstyp> columnNameTyp;
        /// <summary>
        /// Passed to TelefonAnrufen for both Telefon and Handy entries.
        /// </summary>
        private readonly ICallerParameter callerParameter;

        public static string Text => "Kontaktdaten";

        public static Bitmap Icon => Icons16.Contact_16x16;

        public static ICommand CreateCommandFromTable(
            Func<object, ISelectableRows> selection,
            Action clearItems,
            Action<string, Bitmap, ICommand, Func<object, object>> addCommand,
            ICallerParameter callerParameter,
            Func<bool> canExecute = null)
        {
            // One instance per menu command, so the dictionaries are built once and reused on
            // every execution.
            var command = new AdressKontaktdatenAufrufen(addCommand, callerParameter);
            // The second delegate is the can-execute check. A missing canExecute counts as true,
            // and ExistKontaktdatenSpalten must also find a contact column for the selection.
            return new DefaultCommand(o =>
            {
                var row = selection(o).GetFocusedRow();
                // Removing the old entries before generating new ones keeps the contact entries of
                // an earlier selection from piling up in the menu.
                clearItems();
                command.GenerateCommands(row);
            }, o => (canExecute?.Invoke() ?? true) && command.ExistKontaktdatenSpalten(o, selection));
        }

        /// <summary>
        /// Dispatches on the data source type. A DataTable is tested first, any other IEnumerable
        /// (a DataView included) goes to the enumerable check, and every other source yields false.
        /// </summary>
        private bool ExistKontaktdatenSpalten(object dataSource, Func<object, ISelectableRows> selection)
        {
            var selectable = selection(dataSource);
            if (dataSource is DataTable dataTable)
            {
                return ExistKontaktdatenSpaltenInDataTable(dataTable, selectable);
            }
            if (dataSource is IEnumerable enumerable)
            {
                return ExistKontaktdatenSpaltenInEnumerable(enumerable, selectable);
            }
            return false;
        }

        private bool ExistKontaktdatenSpaltenInEnumerable(IEnumerable enumerable, ISelectableRows selection)
        {
            // A DataView is checked against its underlying table, so it follows the same column
            // rules as a DataTable.
            if (enumerable is DataView dataView)
            {
                return ExistKontaktdatenSpaltenInDataTable(dataView.Table, selection);
            }
            // The selection must be an array with at least one element; a null or non-array
            // selection yields false.
            if ((selection.GetSelectedRows() as System.Array)?.Length > 0)
            {
                var type = TypeFinder.GetGenericTypeFrom(enumerable);
                // Only checks whether the element type has one of the five properties, not what
                // value it holds; the first match returns true.
                foreach (var columnName in columnNameTyp.Keys)
                {
                    var prop = type.GetProperty(columnName);
                    if (prop != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool ExistKontaktdatenSpaltenInDataTable(DataTable dataTable, ISelectableRows selection)
        {
            var rows = selection.GetSelectedRows();
            if (rows.Length > 0)
            {
                // Only the first selected row is examined.
                var row = RowSelection.GetDataRow(rows[0]);
                foreach (var columnName in columnNameTyp.Keys)
                {
                    // The cell value must be a string, so a DBNull cell does not count even when
                    // the column exists.
                    if (dataTable.Columns.Contains(columnName) && row[columnName] is string)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// For sources with an "#Adresse" column. The contact data come from the stored
        /// communication records of that address, not from the row's own columns.
        /// </summary>
        public static ICommand CreateCommand(
            Func<object, ISelectableRows> selection,
            Action clearItems,
            Action<string, Bitmap, ICommand, Func<object, object>> addCommand,
            ICallerParameter callerParameter,
            Func<bool> canExecute = null)
        {
            var command = new AdressKontaktdatenAufrufen(addCommand, callerParameter);
            return new DefaultCommand(o =>
            {
                // Because id is an int, the call below binds to the async GenerateCommands(int)
                // overload, not the row-based one.
                var id = RowSelection.GetFocusedValue<int>(o, selection, "#Adresse");
                clearItems();
                command.GenerateCommands(id);
            },
            o => (canExecute?.Invoke() ?? true) && command.ExistAdressId(selection, o));
        }

        private bool ExistAdressId(Func<object, ISelectableRows> selection, object dataSource)
        {
            // rows?.Length guards against a null selection; a null or empty selection yields
            // false.
            var rows = selection(dataSource).GetSelectedRows();
            if (rows?.Length > 0)
            {
                if (dataSource is DataTable dataTable)
                {
                    return ExistAdressIdInDataTable(dataTable, rows);
                }
                // DataView is tested before IEnumerable because a DataView is itself enumerable
                // and would otherwise take the reflection path.
                if (dataSource is DataView dataView)
                {
                    return ExistAdressIdInDataTable(dataView.Table, rows);
                }
                if (dataSource is IEnumerable enumerable)
                {
                    return ExistAdressIdIn(enumerable, rows);
                }
            }
            return false;
        }

        private bool ExistAdressIdInDataTable(DataTable dataTable, object[] rows)
        {
            // Only the first selected row counts, and its "#Adresse" value must be a boxed int;
            // DBNull fails the test.
            return dataTable.Columns.Contains("#Adresse") && RowSelection.GetDataRow(rows[0])["#Adresse"] is int;
        }

        private bool ExistAdressIdIn(IEnumerable enumerable, object[] rows)
        {
            // Reads "#Adresse" from the first selected row only; it counts as present when the
            // result has a value.
            return DataSourceManager.GetValue(rows[0], "#Adresse").HasValue;
        }

        /// <summary>
        /// Builds all three lookup tables before any command can be generated.
        /// </summary>
        public AdressKontaktdatenAufrufen(Action<string, Bitmap, ICommand, Func<object, object>> addCommand, ICallerParameter callerParameter)
        {
            this.callerParameter = callerParameter;
            this.addCommand = addCommand;
            CreateCommandDict();
            CreateImageDict();
            CreateColumnNameDict();
        }

        private void CreateCommandDict()
        {
            // Telefon and Handy share the same call command and differ only in the icon from
            // imageDict.
            commandDict = new Dictionary<Kommunikationstyp, Func<string, ICommand>>
            {
                [Kommunikationstyp.Email] = mailAdresse => EmailErzeugen.CreateCommand(mailAdresse),
                [Kommunikationstyp.Fax] = nummer => FaxVersenden.CreateCommand(nummer),
                [Kommunikationstyp.Handy] = nummer => TelefonAnrufen.CreateCommand(nummer, callerParameter),
                [Kommunikationstyp.Telefon] = nummer => TelefonAnrufen.CreateCommand(nummer, callerParameter),
                [Kommunikationstyp.URL] = url => UrlAufrufen.CreateCommand(url)
            };
        }

        private void CreateImageDict()
        {
            imageDict = new Dictionary<Kommunikationstyp, Bitmap>
            {
                [Kommunikationstyp.Email] = EmailErzeugen.Icon,
                [Kommunikationstyp.Fax] = FaxVersenden.Icon,
                [Kommunikationstyp.Handy] = TelefonAnrufen.IconMobile,
                [Kommunikationstyp.Telefon] = TelefonAnrufen.Icon,
                [Kommunikationstyp.URL] = UrlAufrufen.Icon
            };
        }

        private void CreateColumnNameDict()
        {
            columnNameTyp = new Dictionary<string, Kommunikationstyp>
            {
                ["Telefon"] = Kommunikationstyp.Telefon,
                ["Fax"] = Kommunikationstyp.Fax,
                ["EMail"] = Kommunikationstyp.Email,
                ["Handy"] = Kommunikationstyp.Handy,
                ["Web"] = Kommunikationstyp.URL
            };
        }

        private void GenerateCommands(object rowObject)
        {
            // A row that RowSelection resolves to a DataRow is read column by column; any other
            // object is read through its public properties.
            var dataRow = RowSelection.GetDataRow(rowObject);
            if (dataRow != null)
            {
                GenerateCommandsForDataRow(dataRow);
            }
            else
            {
                GenerateCommandsFor(rowObject);
            }
        }

        private void GenerateCommandsFor(object row)
        {
            var type = row.GetType();
            foreach (var columnName in columnNameTyp.Keys)
            {
                var prop = type.GetProperty(columnName);
                // Only non-empty string properties yield an entry; a property of another type or
                // with a null value is skipped.
                if (prop != null && prop.GetValue(row) is string nummer && !string.IsNullOrEmpty(nummer))
                {
                    var hintColumn = "_" + columnName + "Hinweis";
                    string name = null;
                    var nameProp = type.GetProperty(hintColumn);
                    if (nameProp != null)
                    {
                        // A hint property that is not a string leaves name null, so the entry gets
                        // no suffix in parentheses.
                        name = nameProp.GetValue(row) as string;
                    }
                    AddCommand(name, nummer, columnNameTyp[columnName]);
                }
            }
        }

        private void GenerateCommandsForDataRow(DataRow row)
        {
            foreach (var columnName in columnNameTyp.Keys)
            {
                if (row.Table.Columns.Contains(columnName) && row[columnName] is string nummer && !string.IsNullOrEmpty(nummer))
                {
                    var hintColumn = "_" + columnName + "Hinweis";
                    string hint = null;
                    if (row.Table.Columns.Contains(hintColumn))
                    {
                        // ToString turns a DBNull hint into an empty string, which AddCommand then
                        // leaves out of the caption.
                        hint = row[hintColumn].ToString();
                    }
                    AddCommand(hint, nummer, columnNameTyp[columnName]);
                }
            }
        }

        /// <summary>
        /// async void: the entries are added after the menu has been built, and an exception from
        /// the query is caught here and leaves the menu without these entries.
        /// </summary>
        private async void GenerateCommands(int adressId)
        {
            try
            {
                var result = await new AdresseKommunikation().GetAsyncBy(adressId);
                foreach (GBAdresseKommunikation gBAdresseKommunikationRow in result)
                {
                    // Records with a null Wert are skipped. Name serves as the hint, and Typ is
                    // cast directly to Kommunikationstyp.
                    if (gBAdresseKommunikationRow.Wert != null)
                    {
                        AddCommand(gBAdresseKommunikationRow.Name, gBAdresseKommunikationRow.Wert, (Kommunikationstyp)gBAdresseKommunikationRow.Typ);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void AddCommand(string name, string wert, Kommunikationstyp typ)
        {
            // The command is created here and bound to this one value. For example, a Fax entry
            // for "0711 4711" gets a FaxVersenden command for that number.
            var commandFunc = commandDict[typ];
            var text = wert;
            if (!string.IsNullOrEmpty(name))
            {
                // Example: wert "0711 4711" with name "Zentrale" gives the caption "0711 4711
                // (Zentrale)"; a null or empty name leaves just "0711 4711".
                text += " (" + name + ")";
            }
            // The last delegate ignores its argument and always returns the raw value, without the
            // hint suffix.
            addCommand.Invoke(text, imageDict[typ], commandFunc.Invoke(wert), o => wert);
        }
    }
}
