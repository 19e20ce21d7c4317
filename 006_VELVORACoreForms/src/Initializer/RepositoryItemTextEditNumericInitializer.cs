/*
 * Chooses a numeric editing setup for a text editor from the field's type. Excluded fields and
 * non-numeric types are left unchanged. Single, Double and Decimal go to dedicated initializers
 * with a precision looked up per field, and other numeric types get a plain numeric mask.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.Helpers;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Initialzer für RepositoryItemTextEdit, der eine numerische Datetype abbildet
    /// </summary>
    public class RepositoryItemTextEditNumericInitializer : IRepositoryItemTextEditInitializer
    {
        private readonly Dictionary<string, int?> precisionFields;
        private readonly IEnumerable<string> excludedFields;

        private readonly int defaultDoublePrecision = 2;

        public RepositoryItemTextEditNumericInitializer(Dictionary<string,int?> precisionFields, IEnumerable<string> excludedFields)
        {
            this.excludedFields = excludedFields;
            this.precisionFields = precisionFields;
        }

        public void Init(RepositoryItemTextEdit edit, string fieldName, Type dataType)
        {
            // Exclusion is checked first, so a listed field keeps its editor settings even if its
            // type is numeric.
            if (this.excludedFields.Contains(fieldName))
            {
                return;
            }

            if (dataType.IsNumeric())
            {
                this.InitByType(edit, dataType, fieldName);
            }
        }

        /// <summary>
        /// The initializer objects are not stored; each one is created for its effect on the
        /// editor. A missing precision stays null for Single and Decimal, while Double falls back
        /// to 2. For example, an unlisted double field gets precision 2, but an unlisted decimal
        /// field gets null.
        /// </summary>
        private void InitByType(RepositoryItemTextEdit edit, Type dataType, string fieldName)
        {
            var typeCode = dataType.GetUnderlyingTypeCode();

            if (typeCode == TypeCode.Single)
            {
                var precision = this.GetPrecision(fieldName);
                new TextEditAsFloatInitializer(edit, null, precision);
            }
            else if (typeCode == TypeCode.Double)
            {
                var precision = this.GetPrecision(fieldName) ?? this.defaultDoublePrecision;
                new TextEditAsDoubleInitializer(edit, precision);
            }
            else if (typeCode == TypeCode.Decimal)
            {
                var precision = this.GetPrecision(fieldName);
                new TextEditAsDecimalInitializer(edit, precision);
            }
            else
            {
                this.SetDefaultMask(edit, typeCode);
            }
        }

        /// <summary>
        /// The field name is upper-cased before the lookup, so with the default comparer the keys
        /// must be stored in upper case; for example, 'Amount' is looked up as 'AMOUNT'. A missing
        /// key leaves the precision null.
        /// </summary>
        private int? GetPrecision(string fieldName)
        {
            var key = fieldName.ToUpper();
            this.precisionFields.TryGetValue(key, out int? precision);  //returns null if not found
            return precision;
        }

        private void SetDefaultMask(RepositoryItemTextEdit edit, TypeCode typeCode)
        {
            edit.Mask.MaskType = MaskType.Numeric;
            edit.Mask.EditMask = this.GetMask(typeCode);
            edit.Mask.UseMaskAsDisplayFormat = true;
        }

        /// <summary>
        /// 'c2' formats as currency with two decimals; 'd' formats whole numbers, which is what the
        /// integer types receive.
        /// </summary>
        private string GetMask(TypeCode typeCode)
        {
            string mask;

            if (typeCode == TypeCode.Decimal)
            {
                mask = "c2"; // currency with 2 precision
            }
            else
            {
                mask = "d"; // digit without trailing zeros
            }

            return mask;
        }
    }
}
