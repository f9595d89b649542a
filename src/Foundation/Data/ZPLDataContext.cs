/*
 * Holds the SQLite connection that the data services share: the constructor opens DorvoZo.db
 * beside the program and runs Schema.sql, and CreateCommand builds parameterised commands on that
 * connection for the services to run and dispose.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace DorvoZo.Foundation.Data
{
    /// <summary>
    /// The program's SQLite database, DorvoZo.db beside the program. Its tables are created from
    /// Schema.sql when they are missing.
    /// </summary>
    public class ZPLDataContext : IDisposable
    {
        public SqliteConnection Connection { get; }

        public ZPLDataContext()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "DorvoZo.db"));
            Connection.Open();
            // Schema.sql runs on every construction, so its statements must do no harm when the
            // tables already exist.
            using (var command = CreateCommand(File.ReadAllText(Path.Combine(folder, "Schema.sql"))))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The caller owns the returned command and disposes it; each tuple becomes one named
        /// parameter.
        /// </summary>
        public SqliteCommand CreateCommand(string sql, params (string Name, object Value)[] parameters)
        {
            var command = Connection.CreateCommand();
            command.CommandText = sql;
            foreach (var (name, value) in parameters)
            {
                // A null value becomes DBNull.Value, so it binds as SQL NULL.
                command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            }
            return command;
        }

        public void Dispose() => Connection.Dispose();
    }
}
