/*
 * Collects SQL condition fragments and joins them with AND or OR into one parenthesized
 * expression. The constructor's condition gets its own parentheses, while AddBedingung adds
 * fragments as given. So constructor "A=1" plus "B=2 OR C=3" gives "((A=1) AND B=2 OR C=3)" when
 * joined with AND.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    public class ConditionBuilder
    {
        private const string and = " AND ";
        private const string or = " OR ";
        private List<string> bedingungen = new List<string>();

        public ConditionBuilder(string whereCondition = null) 
        {
            if (!String.IsNullOrEmpty(whereCondition))
            {
                bedingungen.Add(String.Format("({0})", whereCondition));
            }
        }

        public string ToConditionWithOR(bool conditionsConnectedWithAND = true)
        {
            return ToCondition(false);
        }

        public string ToConditionWithAND()
        {
            return ToCondition(true);
        }

        private string ToCondition(bool conditionsConnectedWithAND = true)
        {
            StringBuilder result = new StringBuilder();
            foreach (string item in bedingungen)
            {
                // Null and empty fragments are skipped, so they add no stray connector.
                if (!String.IsNullOrEmpty(item))
                {
                    result.Append(item);
                    result.Append(conditionsConnectedWithAND ? and : or);
                }
            }

            // With no non-empty fragment the result is an empty string rather than "()"; otherwise
            // the final connector is cut off before the outer parentheses are added.
            if (result.Length > 0)
            {
                result.Length -= conditionsConnectedWithAND ? and.Length : or.Length;
                result.Insert(0, "(").Append(")");
            }
            return result.ToString();
        }

        public void AddBedingung(string toAppend)
        {
            bedingungen.Add(toAppend);
        }
    }
}
