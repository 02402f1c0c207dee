using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace GardeTro.Dal
{
    /// <summary>
    /// The SQLite database file named by the GardeTro connection string in appsettings.json,
    /// made from the schema-and-seed script GardeTro.sql when the file is missing.
    /// </summary>
    public class SqliteDb
    {
        private readonly string _connectionString;

        public SqliteDb(IConfiguration configuration, IHostEnvironment environment)
        {
            var builder = new SqliteConnectionStringBuilder(configuration.GetConnectionString("GardeTro"));
            builder.DataSource = Path.Combine(environment.ContentRootPath, builder.DataSource);
            _connectionString = builder.ToString();
            if (!File.Exists(builder.DataSource))
            {
                using var script = new StreamReader(typeof(SqliteDb).Assembly.GetManifestResourceStream("GardeTro.Dal.GardeTro.sql")!);
                Execute(script.ReadToEnd());
            }
        }

        /// <summary>Runs the query with the values as parameters @p0, @p1, ... and maps each row.</summary>
        public List<T> Query<T>(string sql, Func<SqliteDataReader, T> map, params object[] values)
        {
            using var connection = new SqliteConnection(_connectionString);
            using var command = CreateCommand(connection, sql, values);
            using var reader = command.ExecuteReader();
            var rows = new List<T>();
            while (reader.Read())
                rows.Add(map(reader));
            return rows;
        }

        /// <summary>Runs the statements with the values as parameters and returns the first column of the first row.</summary>
        public object Execute(string sql, params object[] values)
        {
            using var connection = new SqliteConnection(_connectionString);
            using var command = CreateCommand(connection, sql, values);
            return command.ExecuteScalar();
        }

        private static SqliteCommand CreateCommand(SqliteConnection connection, string sql, object[] values)
        {
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return command;
        }
    }
}
