/*
 * Adds a filter-criteria function "Distinct" that lets through only the first occurrence of each
 * value. One static instance keeps the values seen so far and is registered with CriteriaOperator.
 * Evaluate returns true for an unseen value and false for a repeat, so A, B, A yields true, true,
 * false. The set is cleared only when ResultType is called.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;

namespace VELVORA.GEObüro.Suche.Initializers
{
    internal class Distinct : ICustomFunctionOperatorBrowsable
    {
        #region ICustomFunctionOperatorBrowsable Member

        public DevExpress.Data.Filtering.FunctionCategory Category
        {
            get { return DevExpress.Data.Filtering.FunctionCategory.Math; }
        }

        #endregion


        public static void Register()
        {
            CriteriaOperator.RegisterCustomFunction(instance);
        }

        public static bool Unregister()
        {
            return CriteriaOperator.UnregisterCustomFunction(instance);
        }

        private static readonly Distinct instance = new Distinct();
        
        /// <summary>
        /// Shared by every use of the registered instance. Values are compared by their Equals and
        /// GetHashCode.
        /// </summary>
        private HashSet<object> distinctValues=new HashSet<object>();

        #region ICustomFunctionOperator Member

        public string Name
        {
            get { return "Distinct"; }
        }

        public string Description
        {
            get { return "Lässt nur eindeutige Werte einer Spalte zu"; }
        }

        /// <summary>
        /// Accepts only the single operand at index 0, and only when its type is object.
        /// </summary>
        public bool IsValidOperandType(int operandIndex, int operandCount, Type type)
        {
            return operandIndex == 0 && type == typeof(object);
        }

        public int MaxOperandCount
        {
            get { return 1; }
        }

        public int MinOperandCount
        {
            get { return 1; }
        }

        public bool IsValidOperandCount(int count)
        {
            return count == 1;
        }

        public object Evaluate(params object[] operands)
        {
            var operand = operands[0];

            if (distinctValues.Contains(operand))
                return false;

            distinctValues.Add(operand);
            return true;
        }

        #endregion
        #region ICustomFunctionOperator Member

        /// <summary>
        /// Resets the remembered values on each call. Filtering with fresh results therefore
        /// depends on ResultType being queried before the values are evaluated.
        /// </summary>
        public Type ResultType(params Type[] operands)
        {
            distinctValues.Clear();
            return typeof(bool);
        }

        #endregion
    }
}
