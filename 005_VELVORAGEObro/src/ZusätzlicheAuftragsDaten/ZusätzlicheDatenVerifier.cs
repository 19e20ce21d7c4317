/*
 * Checks the extra-data definitions before saving and stops the save when any row fails. Verify
 * walks every row of the repository's DataTable, clears its old errors and checks only added or
 * modified rows. The type must be set, a text type may not have an apostrophe in its default,
 * varchar needs a positive length no shorter than the default, and a non-nullable field needs a
 * default. Messages are stored as each row's RowError, and afterwards a table with any error
 * raises CancelException.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal;
using System;
using System.Data;
using System.Text;
using VELVORA.Core.Exceptions;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten
{
    public class ZusätzlicheDatenVerifier : IVerifier
    {
        private readonly ZusätzlicheDatenRepository repository;
        private DatentypConverter datentypConverter = new DatentypConverter();

        public ZusätzlicheDatenVerifier(ZusätzlicheDatenRepository repository)
        {
            this.repository = repository;
        }

        public void Verify()
        {
            foreach (DataRow row in repository.DataTable.Rows)
            {
                // Clearing every row, unchanged ones included, removes messages from an earlier
                // run.
                ClearErrors(row);
                if (IsNewOrChanged(row))
                {
                    ZusätzlicheDatenItem item = CreateItem(row);

                    // The && short-circuits: with no type the text checks are skipped and only the
                    // empty-type error is set.
                    if (VerifyIsDatentypNotEmpty(item) && DatentypConverter.IsVarcharOrText(item.Datentyp))
                    {
                        VerifyText(item);
                    }

                    VerifyIsNullableAndStandardwert(item);
                }
            }
            if (repository.DataTable.HasErrors)
            {
                throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
            }
        }

        private bool VerifyIsDatentypNotEmpty(ZusätzlicheDatenItem item)
        {
            // Only null fails; an empty string passes.
            bool result = item.Datentyp != null;
            if (!result) { SetRowErrorForItem(item, "Der Datentyp darf nicht leer sein."); }
            return result;
        }


        private void ClearErrors(DataRow row)
        {
            row.ClearErrors();
        }

        private bool IsNewOrChanged(DataRow row)
        {
            return row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified;
        }

        private ZusätzlicheDatenItem CreateItem(DataRow row)
        {
            return new ZusätzlicheDatenItem(row, datentypConverter);
        }

        private void VerifyIsNullableAndStandardwert(ZusätzlicheDatenItem item)
        {
            // Only "True" (any case) counts as nullable, as in StatementGenerator.
            if (string.Equals(item.IsNullable, "True", StringComparison.OrdinalIgnoreCase)) { return; }
            if (item.Standardwert != null) { return; }

            const string errorText = "\r\nWenn 'Leeres Feld zulassen' deaktiviert ist, darf der Standardwert nicht leer sein.“";
            SetRowErrorForItem(item, errorText);
        }

        private void VerifyText(ZusätzlicheDatenItem item)
        {
            var sb = new System.Text.StringBuilder();

            if (!VerifyStandartwertAufUngültigesZeichen(item))
            {
                AddErrorMessageUngültigesZeichen(sb);
            }

            if (IsDatentypVarchar(item))
            {
                var varcharError = VerifyVarchar(item);
                AddErrorToMessage(sb, varcharError);
            }
            // Both text messages, each ending in a line break, are joined; an empty builder sets
            // nothing.
            SetRowErrorForItem(item, sb.ToString());
        }

        private void AddErrorMessageUngültigesZeichen(StringBuilder errorMessageBuilder)
        {
            AddErrorToMessage(errorMessageBuilder, "Der Standardwert von Text enthält ein ungültiges Zeichen: ' .");
        }

        private void AddErrorToMessage(StringBuilder errorMessageBuilder, string varcharError)
        {
            if (string.IsNullOrEmpty(varcharError)) { return; }
            errorMessageBuilder.AppendLine(varcharError);
        }

        private bool IsDatentypVarchar(ZusätzlicheDatenItem item)
        {
            return DatentypConverter.IsVarchar(item.Datentyp);
        }

        private string VerifyVarchar(ZusätzlicheDatenItem item)
        {
            int textLength = GetTextLänge(item);
            if (!IsTextLängeBiggerThanZero(textLength))
            {
                return "Die Länge von Text(begrenzt) muss eine positive ganze Zahl sein.";
            }

            // Example: Länge 5 and default "abcdef" (6 characters) fails; a null default compares
            // as false and passes.
            if (IsStandardwertBiggerThanLänge(textLength, item.Standardwert?.ToString()))
            {
                return "Der Standardwert darf nicht größer als die Länge von Text(begrenzt).";
            }
            return string.Empty;
        }

        private bool IsStandardwertBiggerThanLänge(int length, string standardwert)
        {
            return standardwert?.Length > length;
        }

        private int GetTextLänge(ZusätzlicheDatenItem item)
        {
            // Empty or non-numeric Länge becomes 0 and so fails the positive-length check.
            if (int.TryParse(item.Länge, out var result)) { return result; }
            return 0;
        }

        private bool IsTextLängeBiggerThanZero(int length)
        {
            return length > 0;
        }

        private bool VerifyStandartwertAufUngültigesZeichen(ZusätzlicheDatenItem item)
        {
            if (item.Standardwert == null) { return true; }
            // A default containing an apostrophe, such as it's, fails.
            return item.Standardwert?.ToString().Contains("'") != true;
        }

        private void SetRowErrorForItem(ZusätzlicheDatenItem item, string errorText)
        {
            if (string.IsNullOrEmpty(errorText)) { return; }
            // Assignment replaces any earlier message, so when both the text and the nullable
            // checks fail, only the nullable message stays on the row.
            item.Row.RowError = errorText;
        }
    }
}
