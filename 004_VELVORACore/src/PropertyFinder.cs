/*
 * Finds a property on an object's runtime type by name, ignoring case, among the public properties
 * GetProperties returns; null or DBNull input, or no match, gives null, and the first
 * case-insensitive match wins.
 */
using System;
using System.Reflection;

namespace VELVORA.Core
{
    public class PropertyFinder
    {
        public static PropertyInfo GetPropertyInfo(object objekt, string propertyName)
        {
            if (objekt == null)
                return null;

            if (objekt == DBNull.Value)
                return null;

            // A null propertyName throws here.
            propertyName = propertyName.ToLower();
            return GetPropertyInfo(objekt.GetType().GetProperties(), propertyName);
        }

        private static PropertyInfo GetPropertyInfo(PropertyInfo[] propertyInfos, string propertyName)
        {
            PropertyInfo result = null;
            foreach (var propertyInfo in propertyInfos)
            {
                if (propertyInfo.Name.ToLower() == propertyName)
                {
                    result = propertyInfo;
                    break;
                }
            }
            return result;
        }
    }
}
