/*
 * Turns an object graph into indented text by reflection. Dump starts a recursive Write at depth
 * 0. Write prints scalars on one line. For any other object it prints a type header and then its
 * list items or readable public members, each one level deeper. Indent is two spaces per level,
 * and a cycle is cut only by the depth limit.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VELVORA.Core.Reflection
{
    /// <summary>
    /// Writes an object as readable text: one "Name = value" line per public field and property,
    /// nested objects and list entries indented below their owner, down to a fixed depth.
    /// </summary>
    public static class ObjectDumper
    {
        /// <summary>
        /// At depth 5 (ten spaces of indent) an object is printed with Convert.ToString instead of
        /// being expanded.
        /// </summary>
        private const int MaxDepth = 5;

        public static string Dump(object value)
        {
            var text = new StringBuilder();
            Write(text, null, value, 0);
            return text.ToString();
        }

        private static void Write(StringBuilder text, string name, object value, int depth)
        {
            string indent = new string(' ', depth * 2);
            // Only the top-level value has no name, so it gets no " = ".
            string prefix = name == null ? indent : indent + name + " = ";
            // Strings count as scalars even though they are IEnumerable, so they are not listed
            // char by char.
            if (value == null || value is string || value is ValueType || depth >= MaxDepth)
            {
                text.AppendLine(prefix + (value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture)));
                return;
            }
            text.AppendLine(prefix + "{" + value.GetType().Name + "}");
            // Lists print only their items, e.g. "[0] = 1", and not their own properties such as
            // Count.
            if (value is IEnumerable list)
            {
                int index = 0;
                foreach (object item in list)
                    Write(text, "[" + index++ + "]", item, depth + 1);
                return;
            }
            foreach (MemberInfo member in value.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m is FieldInfo || m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0))
            {
                object memberValue;
                try
                {
                    memberValue = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value, null);
                }
                catch (Exception e)
                {
                    // A getter that throws does not stop the dump. Its innermost exception message
                    // is printed as the value.
                    memberValue = e.GetBaseException().Message;
                }
                Write(text, member.Name, memberValue, depth + 1);
            }
        }
    }
}
