/*
 * Picks a DevExpress grid editor for the data type name of a row. The name is parsed
 * case-insensitively into ZusätzlicheDatenDatentypEnum; a name that fails becomes Unknown and gets
 * a memo editor. Numeric types get a text editor set up by
 * RepositoryItemTextEditNumericInitializer with a field name that selects their entry in
 * precisionFields: 7 for real, 14 for float, and none for int and money. EmptyRepositoryItem is
 * one plain text editor created with the factory.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Forms
{
    public class RepositoryItemFactory
    {
        /// <summary>
        /// Keyed by the field names GetStandardwertFieldName returns for real and float; the same
        /// dictionary goes to every numeric initializer.
        /// </summary>
        private Dictionary<string, int?> precisionFields;

        public RepositoryItemFactory()
        {
            InitializePrecisionFields();
            EmptyRepositoryItem = new RepositoryItemTextEdit();
        }

        public RepositoryItem EmptyRepositoryItem { get; }


        private void InitializePrecisionFields()
        {
            precisionFields = new Dictionary<string, int?>();
            precisionFields.Add("STANDARDWERT_REAL", 7);
            precisionFields.Add("STANDARDWERT_FLOAT", 14);

        }

        private static ZusätzlicheDatenDatentypEnum ConvertToEnum(string value)
        {
            // Besides member names in any case, Enum.TryParse also accepts numeric text, mapping
            // it to the member with that value.
            if (Enum.TryParse(value, true, out ZusätzlicheDatenDatentypEnum result))
            {
                return result;
            }

            return ZusätzlicheDatenDatentypEnum.Unknown;
        }

        public RepositoryItem GetRepositoryItemByDatentyp(DataRowView item, string datentypString)
        {
            ZusätzlicheDatenDatentypEnum datentyp = ConvertToEnum(datentypString);

            switch (datentyp)
            {
                case ZusätzlicheDatenDatentypEnum.Bit: return GetCheckboxRepositoryItem();
                case ZusätzlicheDatenDatentypEnum.Int: return GetNumericRepositoryItem(typeof(int));
                // DateTime also lets the calendar edit the time; SmallDateTime edits the date
                // only.
                case ZusätzlicheDatenDatentypEnum.DateTime: return GetDateEditRepositoryItem(true);
                case ZusätzlicheDatenDatentypEnum.SmallDateTime: return GetDateEditRepositoryItem(false);
                case ZusätzlicheDatenDatentypEnum.Money: return GetNumericRepositoryItem(typeof(decimal));
                // Real and float both edit a double; the TypeCode only chooses the field name, and
                // with it the precision.
                case ZusätzlicheDatenDatentypEnum.Real: return GetNumericRepositoryItem(typeof(double), TypeCode.Single);
                case ZusätzlicheDatenDatentypEnum.Float: return GetNumericRepositoryItem(typeof(double), TypeCode.Double);
                case ZusätzlicheDatenDatentypEnum.Varchar: return new RepositoryItemTextEdit();
                default: return new RepositoryItemMemoEdit();
            }
        }

        private RepositoryItemCheckEdit GetCheckboxRepositoryItem()
        {
            // The box writes the strings "1" and "0" instead of a bool, and has no third,
            // indeterminate state.
            return new RepositoryItemCheckEdit { ValueChecked = "1", ValueUnchecked = "0", AllowGrayed = false };
        }

        private RepositoryItem GetDateEditRepositoryItem(bool withTime = false)
        {
            var editor = new RepositoryItemDateEdit();
            if (withTime)
                editor.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            return editor;
        }

        private static string StandardwertFieldName { get { return "Standardwert"; } }

        private RepositoryItem GetNumericRepositoryItem(Type type, TypeCode? typeCode = null)
        {
            RepositoryItemTextEdit editor = new RepositoryItemTextEdit();
            new RepositoryItemTextEditNumericInitializer(precisionFields, new string[0])
                .Init(editor, GetStandardwertFieldName(type, typeCode), type);
            return editor;
        }

        private string GetStandardwertFieldName(Type type, TypeCode? typeCode)
        {
            // Int and money pass no TypeCode and get "Standardwert", which has no precision entry;
            // e.g. Real passes Single, which gives STANDARDWERT_REAL and so precision 7.
            if (typeCode == null) { return StandardwertFieldName; }

            if (typeCode is TypeCode typeCode_)
            {
                switch (typeCode_)
                {
                    case TypeCode.Single: return "STANDARDWERT_REAL";
                    case TypeCode.Double: return "STANDARDWERT_FLOAT";
                }
            }
            return StandardwertFieldName;
        }
    }
}
