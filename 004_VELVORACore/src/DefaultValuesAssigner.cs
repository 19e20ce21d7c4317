/*
 * Copies each dictionary entry onto the public property of value that has the same name, using
 * reflection. Keys that match no property are removed from the caller's dictionary. A null or
 * empty dictionary returns before value is touched.
 */
using System.Collections.Generic;

namespace VELVORA.Core
{
    public class DefaultValuesAssigner
    {
        public static void Set(Dictionary<string, object> defaultValues, object value)
        {
            if (defaultValues == null)
            {
                return;
            }
            if (defaultValues.Count == 0)
            {
                return;
            }
            var valueType = value.GetType();
            // The keys are copied to a list because removing them while enumerating Keys would
            // throw.
            foreach (var key in new List<string>(defaultValues.Keys))
            {
                var propertyInfo = valueType.GetProperty(key);
                if (propertyInfo == null)
                {
                    defaultValues.Remove(key);
                }
                else
                {
                    propertyInfo.SetValue(value, defaultValues[key]);
                }
            }
        }
    }
}
