/*
 * Builds SQL statement text that changes one extra-data column of a table to match a
 * ZusätzlicheDatenItem. GetAddAlterOrDelete chooses by the item's row state. A new item yields ADD
 * COLUMN with type, length, NULL or NOT NULL and DEFAULT. A deleted one drops all constraints of
 * the column and then the column. A modified one drops the default, fills NULLs with the new
 * default, re-adds the default and alters the column. Every default literal comes from
 * DatentypConverter.ConvertFrom for the item's data type, and an unchanged item gives null.
 */
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal;
using VELVORA.Core.Data.Queries;
using System;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten
{
    internal class StatementGenerator
    {

        private ZusätzlicheDatenItem zusätzlicheDatenItem;
        private DatentypConverter datentypConverter;

        public StatementGenerator(ZusätzlicheDatenItem zusätzlicheDatenItem, DatentypConverter datentypConverter)
        {
            this.datentypConverter = datentypConverter;
            this.zusätzlicheDatenItem = zusätzlicheDatenItem;
        }

        private string AddStandardwert(string tableName)
        {
            // Without a Standardwert neither the update nor a default constraint is written.
            if (zusätzlicheDatenItem.Standardwert == null) { return string.Empty; }
            string value = GetSqlDefaultValue();
            string statement0 = UpdateNullValuesToDefaultValue(tableName, value);
            string statement1 = AddDefaultConstraint(tableName, value);

            return $"{statement0}\r\n{statement1}\r\n";
        }

        private string UpdateNullValuesToDefaultValue(string tableName, string value)
        {
            // An empty literal skips the update, and only the constraint is emitted.
            if (string.IsNullOrEmpty(value)) { return string.Empty; }
            string updateDefaultValueNotNull = $@"
UPDATE [{tableName}]
SET [{zusätzlicheDatenItem.Name}]={value}
WHERE [{zusätzlicheDatenItem.Name}] is NULL
;";
            return updateDefaultValueNotNull;
        }

        private string AddDefaultConstraint(string tableName, string defaultValue)
        {
            return Table.AddDefault(tableName, zusätzlicheDatenItem.Name, defaultValue);
        }

        private string DropDefaultConstraint(string tableName)
        {
            return Constraint.Drop(Constraint.ConstraintType.DEFAULT, tableName, zusätzlicheDatenItem.Name, false);
        }

        private string GetDeleteColumnQuery(string tableName)
        {
            return
$@"/*ZusätzlicheDatenItem.GetDeleteColumnQuery*/
{Constraint.DropAllConstraints(tableName, zusätzlicheDatenItem.Name)}
{Table.DropColumn(tableName, zusätzlicheDatenItem.Name)}
";
        }

        private string CreateAddColumnQuery(string tableName)
        {

            var lenStatement = GetLengthPart();
            var nullable = GetNullablePart();
            var defaultValue = GetDefaultPart();
            return $@" /*ZusätzlicheDatenItem.CreateAddColumnQuery*/
{Table.AddColumn(tableName, zusätzlicheDatenItem.Name, zusätzlicheDatenItem.Datentyp + lenStatement + $" {nullable} {defaultValue}")}
";
        }

        private string GetLengthPart()
        {
            // Exact, case-sensitive match: only "varchar" gets a length, e.g. Länge 50 gives
            // varchar(50).
            if (zusätzlicheDatenItem.Datentyp != "varchar") { return string.Empty; }
            else { return $"({zusätzlicheDatenItem.Länge})"; }
        }

        private string GetNullablePart()
        {
            if (!IsNullableActive())
            { return "NOT NULL"; }
            else { return "NULL"; }
        }

        private bool IsNullableActive()
        {
            // IsNullable is text; null or anything other than "true" in any case gives NOT NULL.
            return zusätzlicheDatenItem.IsNullable?.Equals("true", StringComparison.OrdinalIgnoreCase) ?? false;
        }

        public string GetAddAlterOrDelete(string tableName)
        {

            return DecidePerRowStatus(
                   () => CreateAddColumnQuery(tableName),
                   () => GetDeleteColumnQuery(tableName),
                   () => CreateAlterColumnQuery(tableName));
        }

        private string DecidePerRowStatus(Func<string> onNew, Func<string> onDeleted, Func<string> onModified)
        {
            // New is tested before deleted and modified, so the first matching state decides.
            if (zusätzlicheDatenItem.IsNew()) { return onNew.Invoke(); }
            if (zusätzlicheDatenItem.IsDeleted()) { return onDeleted.Invoke(); }
            if (zusätzlicheDatenItem.IsModified()) { return onModified.Invoke(); }
            return null;
        }

        public string CreateAlterColumnQuery(string tableName)
        {
            string statement0 = DropDefaultConstraint(tableName);
            // NULL rows are filled before AlterTable runs, so an ALTER to NOT NULL finds no NULLs
            // left. E.g. varchar, Länge 20, not nullable, Standardwert x gives: drop default,
            // UPDATE ... SET [Name]='x' WHERE NULL, add default 'x', then ALTER COLUMN varchar(20)
            // NOT NULL.
            string statement1 = AddStandardwert(tableName);

            string statement2 = AlterTable(tableName);
            return $"{statement0}\r\n{statement1}\r\n{statement2}";
        }

        private string AlterTable(string tableName)
        {
            var lenStatement = GetLengthPart();
            var nullable = GetNullablePart();
            // No DEFAULT here; the default is set by the separate constraint statement.
            return $"\r\n{Table.AlterColumn(tableName, zusätzlicheDatenItem.Name, zusätzlicheDatenItem.Datentyp + lenStatement + $" {nullable}")}\r\n";
        }

        private string GetDefaultPart()
        {
            if (zusätzlicheDatenItem.Standardwert == null) { return string.Empty; }
            var defaultValue = GetSqlDefaultValue();
            return $"DEFAULT {defaultValue}";
        }

        private string GetSqlDefaultValue()
        {
            return datentypConverter.ConvertFrom(zusätzlicheDatenItem.Datentyp, zusätzlicheDatenItem.Standardwert);
        }
    }
}
