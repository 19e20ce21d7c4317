/*
 * Builds a DataTable schema once from the public properties of T, and copies an instance's
 * property values into a new row of that table. Nullable property types are reduced to their
 * underlying type for the columns, and null values become DBNull.
 */
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL.EF
{
    public class EfDataTableMapper<T> where T : class
    {
        private DataTable dataTable = new DataTable();

        public EfDataTableMapper()
        {
            var type = typeof(T);
            CreateColumnsFrom(type);
        }

        private void CreateColumnsFrom(Type type)
        {
            foreach (var property in GetPropertiesFrom(type))
            {
                var name = property.Name;
                var propertyType = GetTypeFrom(property);
                dataTable.Columns.Add(name, propertyType);
            }

        }

        private Type GetTypeFrom(System.Reflection.PropertyInfo property)
        {
            Type type = property.PropertyType;
            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType != null)
            {
                type = underlyingType;
            }

            return type;
        }

        private System.Reflection.PropertyInfo[] GetPropertiesFrom(T poco)
        {
            var type = poco.GetType();
            return GetPropertiesFrom(type);
        }

        private System.Reflection.PropertyInfo[] GetPropertiesFrom(Type type)
        {
            return type.GetProperties();
        }

        public DataRow CreateRowFor(T poco)
        {
            var row = dataTable.NewRow();
            // The runtime type can be a subclass with extra properties, so only names that exist
            // as columns are copied. The row is created but not added to the table.
            foreach (var property in GetPropertiesFrom(poco))
            {
                var name = property.Name;
                if (dataTable.Columns.Contains(name))
                {
                    row[name] = property.GetValue(poco) ?? DBNull.Value;
                }
            }

            return row;
        }
    }
}
