using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace RECON_DAL
{
    /// <summary>
    /// Data access over the RECON connection string (PostgreSQL). Every value travels as a
    /// parameter named after the property of the object that holds it, and every row is read into
    /// the properties of T whose names match its columns, ignoring case.
    /// </summary>
    public class database_RECON_DAL
    {
        public List<T> query<T>(string sql, object parameters = null) where T : new()
        {
            var rows = new List<T>();
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["RECON"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                if (parameters != null)
                    foreach (var property in parameters.GetType().GetProperties())
                        command.Parameters.AddWithValue(property.Name, property.GetValue(parameters) ?? DBNull.Value);

                using (var reader = command.ExecuteReader())
                {
                    // The property of each column, looked up once for the whole result.
                    var properties = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                        .ToArray();
                    while (reader.Read())
                    {
                        var row = new T();
                        for (int i = 0; i < properties.Length; i++)
                            if (properties[i] != null && !reader.IsDBNull(i)) properties[i].SetValue(row, reader.GetValue(i));
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        /// <summary>Inserts every property of values as a column of table and gives the row as stored.</summary>
        public T insert<T>(string table, object values) where T : new()
        {
            var columns = values.GetType().GetProperties().Select(property => property.Name).ToList();
            return query<T>(string.Format("INSERT INTO {0} ({1}) VALUES ({2}) RETURNING *",
                table, string.Join(", ", columns), string.Join(", ", columns.Select(column => "@" + column))), values).Single();
        }

        /// <summary>Sets every property of values but id on the row with that id; null when there is none.</summary>
        public T update<T>(string table, object values) where T : new()
        {
            var columns = values.GetType().GetProperties().Select(property => property.Name).Where(column => column != "id");
            return query<T>(string.Format("UPDATE {0} SET {1} WHERE id = @id RETURNING *",
                table, string.Join(", ", columns.Select(column => column + " = @" + column))), values).SingleOrDefault();
        }
    }
}
