/*
 * Test helper that puts one account row and its tax_year_balance row into PostgreSQL through
 * Npgsql when constructed. Dispose deletes account rows by ID number. The connection string comes
 * from the environment variable that NHibernateDaoProvider names, or from its default when that
 * variable is unset or empty. Each statement opens and closes its own connection.
 */
using System;
using Npgsql;
using Prinotra.Ixmedor.Data.Providers.NHibernate;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    /// <summary>
    /// An account with one tax-year balance in the NRWS database, removed again on Dispose.
    /// </summary>
    internal sealed class StoredAccount : IDisposable
    {
        private readonly string _IdNumber;

        public StoredAccount(string idNumber, string idType, string taxYear, decimal balance)
        {
            _IdNumber = idNumber;
            // Rows left over with the same ID number are deleted first, so the insert starts from
            // a known state.
            Dispose();
            // The CTE inserts the account and passes its new account_id to the balance insert, all
            // in one statement.
            Execute("WITH a AS (INSERT INTO account (id_number, id_type) VALUES (@id, @type) RETURNING account_id) " +
                    "INSERT INTO tax_year_balance (account_id, tax_year, balance) SELECT account_id, @year, @balance FROM a",
                command =>
                {
                    command.Parameters.AddWithValue("type", idType);
                    command.Parameters.AddWithValue("year", taxYear);
                    command.Parameters.AddWithValue("balance", balance);
                });
        }

        public void Dispose()
        {
            // Only @id is needed here, so the callback adds nothing.
            Execute("DELETE FROM account WHERE id_number = @id", command => { });
        }

        private void Execute(string sql, Action<NpgsqlCommand> parameters)
        {
            string connectionString = Environment.GetEnvironmentVariable(NHibernateDaoProvider.CONNECTION_STRING_SETTING);
            using (NpgsqlConnection connection = new NpgsqlConnection(
                String.IsNullOrEmpty(connectionString) ? NHibernateDaoProvider.DEFAULT_CONNECTION_STRING : connectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // Every statement gets @id, and the callback then adds any other parameters.
                command.Parameters.AddWithValue("id", _IdNumber);
                parameters(command);
                command.ExecuteNonQuery();
            }
        }
    }
}
