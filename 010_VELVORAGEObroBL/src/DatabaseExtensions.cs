using System;
using System.Data;
using System.Data.Entity;
using System.Globalization;

namespace VELVORA.GEObüro
{
    /// <summary>
    /// Plain SQL on the connection of an Entity Framework context, inside its transaction.
    /// </summary>
    public static class DatabaseExtensions
    {
        public static int ExecuteNonQuery(this Database database, string sql)
        {
            return database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// The first value of the result as T; no row or NULL gives default(T).
        /// </summary>
        public static T ExecuteScalarAs<T>(this Database database, string sql)
        {
            var value = database.ExecuteScalar(sql);
            if (value == null || value is DBNull) return default;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first column of the first row; parameters are DbParameters of the connection's kind.
        /// </summary>
        public static object ExecuteScalar(this Database database, string sql, params object[] parameters)
        {
            var connection = database.Connection;
            var opened = connection.State == ConnectionState.Closed;
            if (opened) connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Transaction = database.CurrentTransaction?.UnderlyingTransaction;
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }
                    return command.ExecuteScalar();
                }
            }
            finally
            {
                if (opened) connection.Close();
            }
        }
    }
}
